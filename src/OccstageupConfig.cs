/*
 * Maps the occupation stage-up XML into a root with upgrade cost attributes, a per-stage list, a
 * four-stage block, per-stage model lists and a five-stage block. GetMyModel and GetAfterName pick
 * entries by the main player's byOccupation from PlayerManager. The four-stage helpers turn
 * configured IDs into display text through DataManager.GetString. GetUpLab builds a coloured
 * requirement line that compares the player's held goods and current exp with a constellation's
 * costs. GetNowAwakeStepInfo, GetMyModel and GetFSInfo return null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRootAttribute("Root")]
public class XMLOccstageup : ScriptableObject
{
    /// <summary>
    /// 升级阶段所消耗的类型
    /// </summary>
    [XmlAttributeAttribute("UpCostType")]
    public int UpCostType;
    /// <summary>
    /// 升级阶段所需所的数量
    /// </summary>
    [XmlAttributeAttribute("UpCostVal")]
    public int UpCostVal;

    [XmlAttributeAttribute("firstSkillDes")]
    public int firstSkillDes;

    [XmlElementAttribute("OccStage")]
    public List<OccstageupStageInfo> occstageupStageList = new List<OccstageupStageInfo>();

    [XmlElementAttribute("FourStage")]
    public OccFourStageInfo FourStageInfo = new OccFourStageInfo();

    [XmlElementAttribute("modelList")]
    public List<OccstageupStageModelList> StageModelList = new List<OccstageupStageModelList>();

    [XmlElementAttribute("FiveStage")]
    public OccFiveStageInfo FiveStageInfo = new OccFiveStageInfo();

    /// <summary>
    /// 取得当前升级信息
    /// </summary>
    /// <param name="CurrStep"></param>
    /// <returns></returns>
    public OccstageupStageInfo GetNowAwakeStepInfo(int CurrStep)
    {
        //当step等于最后一级时，过滤
        if (CurrStep == occstageupStageList.Count)
        {
            // A step equal to the list count is clamped to the last entry before any Stage match,
            // so with five stages CurrStep 5 returns the fifth entry whatever its Stage field
            // holds. On an empty list, CurrStep 0 reaches this branch and throws.
            return occstageupStageList[occstageupStageList.Count - 1];
        }
        for (int i = 0; i < occstageupStageList.Count; i++)
        {

            // Otherwise the first entry whose Stage equals CurrStep wins; a miss logs when
            // LOG.LogError is on and returns null.
            if (CurrStep == occstageupStageList[i].Stage)
            {
                return occstageupStageList[i];
            }
        }

        if (LOG.LogError) { Debug.LogError("转职信息不对：" + CurrStep); }
        return null;
    }

    /// <summary>
    /// 取得第一个职业转职等级
    /// </summary>
    /// <returns></returns>
    public int GetFirstOccLv()
    {
        // Reads the first stage entry's LevelLimit, so it depends on the first OccStage element
        // being the earliest stage; an empty list throws.
        return occstageupStageList[0].LevelLimit;
    }

    public OccstageupStageModel GetMyModel(int stage)
    {
        for (int i = 0; i < StageModelList.Count; i++)
        {
            if (StageModelList[i].stage == stage)
            {
                for (int j = 0; j < StageModelList[i].StageModelList.Count; j++)
                {
                    // If no occupation matches in this group, the outer loop goes on, so later
                    // groups with the same stage are still searched before null is returned.
                    if (StageModelList[i].StageModelList[j].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                    {
                        return StageModelList[i].StageModelList[j];
                    }
                }
            }
        }

        return null;
    }
}


[System.Serializable]
[XmlRootAttribute("FourStage")]
public class OccFourStageInfo
{
    /// <summary>
    ///  解锁等级
    /// </summary>
    [XmlAttributeAttribute("LevelLimit")]
    public int LevelLimit;
    /// <summary>
    /// 目标等级
    /// </summary>
    [XmlAttributeAttribute("TargetLv")]
    public int TargetLv;

    [XmlElementAttribute("DesLabOcc")]
    public List<OccFourStageDesLabOcc> OccFourStageDesLabOccList = new List<OccFourStageDesLabOcc>();

    [XmlElementAttribute("Labtip")]
    public List<OccFourStageLabtip> LabtipList = new List<OccFourStageLabtip>();

    [XmlElementAttribute("Property")]
    public List<OccFourStageProperty> PropertyList = new List<OccFourStageProperty>();

    [XmlElementAttribute("Constellation")]
    public List<OccFourStageConstellation> ConstellationList = new List<OccFourStageConstellation>();
    /// <summary>
    /// 取得巫师的称号
    /// </summary>
    /// <returns></returns>
    public string GetAfterName
    {
        get
        {
            // Without a main player the title is an empty string rather than an exception.
            // Otherwise the lab of the entry matching byOccupation is resolved through
            // DataManager.GetString, and no match also gives an empty string.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < OccFourStageDesLabOccList.Count; i++)
            {
                if (OccFourStageDesLabOccList[i].occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    return UnitySingleton<DataManager>.Instance.GetString(OccFourStageDesLabOccList[i].lab);
                }
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 取得一个占星的部分的配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public OccFourStageConstellation GetFSInfo(int id)
    {
        for (int i = 0; i < ConstellationList.Count; i++)
        {
            if (ConstellationList[i].ID == id)
            {
                return ConstellationList[i];
            }
        }
        return null;
    }

    public string GetAddTypeName()
    {
        string AddTypeName = string.Empty;
        for (int i = 0; i < PropertyList.Count; i++)
        {
            // A newline goes in only after something has been written, so names come out one per
            // line in PropertyList order, with no leading break.
            if (!string.IsNullOrEmpty(AddTypeName))
            {
                AddTypeName += "\n";
            }
            AddTypeName += UnitySingleton<DataManager>.Instance.GetAddtionProName(PropertyList[i].Type);
        }
        return AddTypeName;
    }

    public string GetAddTypeValue(int count = 1)
    {
        string AddTypeName = string.Empty;
        for (int i = 0; i < PropertyList.Count; i++)
        {
            if (!string.IsNullOrEmpty(AddTypeName))
            {
                AddTypeName += "\n";
            }
            // Each value is scaled by count and prefixed with a plus sign. With Values 5 and 8 and
            // count 3, the result is +15 and +24 on separate lines, in the same order as
            // GetAddTypeName.
            AddTypeName += string.Format("+{0}", count * PropertyList[i].Value);
        }
        return AddTypeName;
    }

    public string GetFSLabName(int id)
    {
        for (int i = 0; i < ConstellationList.Count; i++)
        {
            if (ConstellationList[i].ID == id)
            {
                // Resolves lab2 rather than lab. An unknown id gives an empty string rather than
                // null, unlike GetFSInfo.
                return UnitySingleton<DataManager>.Instance.GetString(ConstellationList[i].lab2);
            }
        }
        return string.Empty;
    }


}

[System.Serializable]
[XmlRootAttribute("DesLabOcc")]
public class OccFourStageDesLabOcc
{
    /// <summary>
    /// 需求 职业
    /// </summary>
    [XmlAttributeAttribute("occ")]
    public int occ;
    /// <summary>
    /// 需求 标签
    /// </summary>
    [XmlAttributeAttribute("lab")]
    public int lab;

}

[System.Serializable]
[XmlRootAttribute("Labtip")]
public class OccFourStageLabtip
{
    [XmlAttributeAttribute("lab")]
    public int lab;
}

[System.Serializable]
[XmlRootAttribute("Property")]
public class OccFourStageProperty
{
    /// <summary>
    /// 属性加成类型
    /// </summary>
    [XmlAttributeAttribute("Type")]
    public int Type;

    /// <summary>
    /// 属性加成数值
    /// </summary>
    [XmlAttributeAttribute("Value")]
    public int Value;
    /// <summary>
    /// 名字
    /// </summary>
    [XmlAttributeAttribute("Name")]
    public string Name = string.Empty;



}

[System.Serializable]
[XmlRootAttribute("Constellation")]
public class OccFourStageConstellation
{
    /// <summary>
    /// 占星ID
    /// </summary>
    [XmlAttributeAttribute("ID")]
    public int ID;
    /// <summary>
    /// 升级所需道具
    /// </summary>
    [XmlAttributeAttribute("UpCostGoodsIndex")]
    public int UpCostGoodsIndex;
    /// <summary>
    /// 升级所需数量
    /// </summary>
    [XmlAttributeAttribute("UpCostGoodsCount")]
    public int UpCostGoodsCount;

    /// <summary>
    /// 升级所需自身属性
    /// </summary>
    [XmlAttributeAttribute("UpCostExp")]
    public ulong UpCostExp;

	/// <summary>
	/// 本名
	/// </summary>
    [XmlAttributeAttribute("lab")]
    public int lab;

	/// <summary>
	/// 显示名称
	/// </summary>
	[XmlAttributeAttribute("lab2")]
	public int lab2;

	/// <summary>
	/// 贴图名称
	/// </summary>
    [XmlAttributeAttribute("TextureName")]
    public string TextureName = string.Empty;

    public string GetUpLab()
    {
        string strNeedItem = string.Empty;
        // Item part: the goods' name text followed by held count over required count, so 3 held of
        // 5 needed shows (3/5).
        strNeedItem = string.Format("{0}({1}/{2})", UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<GoodsManager>.Instance.GetGoods(UpCostGoodsIndex).TextName),
            UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UpCostGoodsIndex).ToString(), UpCostGoodsCount);

        // Red when the player holds fewer than UpCostGoodsCount and green otherwise, so exactly
        // enough counts as met.
        strNeedItem = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UpCostGoodsIndex) < UpCostGoodsCount ? MyColor.GetColor(strNeedItem, EMyColor.Red) : MyColor.GetColor(strNeedItem, EMyColor.Green);
        string strNeedValue = string.Empty;

        // Exp part: string 530842 serves as a format template, filled with the player's current
        // exp and UpCostExp, each passed through Helper.GetNumShowString.
        strNeedValue = string.Format(UnitySingleton<DataManager>.Instance.GetString(530842),
            Helper.GetNumShowString(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurExp(), 1), Helper.GetNumShowString(UpCostExp, 1));

        // Same red/green rule as the item part, comparing current exp with UpCostExp.
        strNeedValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurExp() < UpCostExp ? MyColor.GetColor(strNeedValue, EMyColor.Red) : MyColor.GetColor(strNeedValue, EMyColor.Green);

        string strRes = string.Empty;
        // Both coloured parts go into template string 530834, item first, then exp. The method
        // needs MainPlayer to be set and a goods entry for UpCostGoodsIndex, whose TextName is
        // read.
        strRes = string.Format(UnitySingleton<DataManager>.Instance.GetString(530834), strNeedItem, strNeedValue);

        return strRes;
    }
}
