using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>Where a config entry leads: the window (UI id) to open and the tab or kind inside it.</summary>
public class GoWayInfo
{
    [XmlAttribute("UIID")]
    public UI_ID_NAME UIID;
    [XmlAttribute("SpecialType")]
    public int SpecialType;
    [XmlAttribute("SpecialType2")]
    public int SpecialType2;

    /// <summary>
    /// Opens the window the way leads to, handing this way to its SetGoWayInfo first where it has
    /// one (the tab to show); closing it opens window `from` again (a UI_ID_NAME; 0 none). False when
    /// it leads nowhere.
    /// </summary>
    public bool GoWay(int from)
    {
        if (UIID == UI_ID_NAME.None)
            return false;
        System.Type window = typeof(GoWayInfo).Assembly.GetType(UIManager.PrefabName(UIID));
        System.Reflection.MethodInfo set = window == null ? null : window.GetMethod("SetGoWayInfo", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        if (set != null)
            set.Invoke(null, new object[] { this });
        if (from != (int)UI_ID_NAME.None)
            UIManager.SetUIReOpenData((UI_ID_NAME)from, UIID);
        UnitySingleton<UIManager>.Instance.Open(UIID);
        return true;
    }
}

/// <summary>An id and its text (XMLEquipEffect's image list).</summary>
public class BaseString
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Value")]
    public string Value = string.Empty;
}

/// <summary>One guide of GuideSet: its id and the text it shows.</summary>
public class GuideData
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("TextID")]
    public int TextID;
}

/// <summary>A skill guide of GuideSet: the skill and the level it opens at.</summary>
public class SkillGuideData
{
    [XmlAttribute("SkillID")]
    public int SkillID;
    [XmlAttribute("Level")]
    public int Level;
}

/// <summary>One god rage (shen mo) of ShenMoConfig.</summary>
public class OneShenMo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("NameID")]
    public int NameID;
}

/// <summary>One occupation stage of XMLOccstageup: its number and the level it needs.</summary>
public class OccstageupStageInfo
{
    [XmlAttribute("Stage")]
    public int Stage;
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;
}

/// <summary>The models of one stage, one for each occupation.</summary>
public class OccstageupStageModelList
{
    [XmlAttribute("stage")]
    public int stage;
    [XmlElement("model")]
    public List<OccstageupStageModel> StageModelList = new List<OccstageupStageModel>();
}

public class OccstageupStageModel
{
    [XmlAttribute("Occ")]
    public int Occ;
    [XmlAttribute("ModelID")]
    public int ModelID;
}

/// <summary>The fifth stage of XMLOccstageup: the level it needs.</summary>
public class OccFiveStageInfo
{
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;
}

/// <summary>The first recharge offer of RechargeConfig.</summary>
public class FirstRechargeInfo
{
    [XmlAttribute("DesID")]
    public int DesID;
}

/// <summary>The player's cross-server battlefield honour and the honour rewards taken.</summary>
public static class MyKFBattleFieldInfo
{
    public static int CurrKFHonour;
    public static List<int> HonourList = new List<int>();
}
