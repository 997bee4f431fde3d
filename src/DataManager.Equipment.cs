using System.Collections.Generic;

/// <summary>The equipment screens' configs and lookups.</summary>
public partial class DataManager
{
    [ConfigFile("XMLEquipSplit.xml")] public XMLEquipSplit equipSplitConfig;

    /// <summary>The goods a split index gives, in the config's order, or null when it has none.</summary>
    public List<SplitShow> GetClientShowBySplitIndex(int split)
    {
        List<SplitShow> list = equipSplitConfig.splits.FindAll(s => s.Index == split);
        return list.Count > 0 ? list : null;
    }

    /// <summary>Rechecks one of the things the player can do now (the reminder list, not in this build).</summary>
    public void CheckOneThingCanDo(int type)
    {
    }

    /// <summary>A foundry compose type, or null.</summary>
    public EquFComposetype GetEuqFComposeBuyType(int type)
    {
        return xmlEquFoundry.equFComposetype.Find(t => t.Type == type);
    }

    /// <summary>A subtype of a foundry compose type, or null.</summary>
    public EquFUISetting GetEuqUISettingInfo(int type, int subtype)
    {
        EquFComposetype t = GetEuqFComposeBuyType(type);
        return t != null ? t.GetUISettingByType(subtype) : null;
    }

    /// <summary>The recipes of a subtype the player's level has reached.</summary>
    public List<int> GetEuqUISettingChildList(int type, int subtype)
    {
        EquFUISetting s = GetEuqUISettingInfo(type, subtype);
        return s != null ? s.curChildType() : null;
    }
}
