/*
 * Holds a configuration loaded from a Root document, together with the queries run on it.
 * XMLKfBattleField owns the MiscInfo counts, a list of score bands, daily targets and season
 * entries, and it finds a season by exact SeasonTime or SeasonID. Score bands are matched by
 * inclusive MinScore and MaxScore ranges in list order. Two season reward members read live state
 * rather than config: RewardState checks MyKFBattleFieldInfo, and mySeaTGoods filters by the main
 * player's byOccupation from PlayerManager. That state must therefore be set up before either is
 * read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class XMLKfBattleField : ScriptableObject
{
    [System.Xml.Serialization.XmlElementAttribute("MiscInfo")]
    public KfBattleFMiscInfo kfBattleFMiscInfo = new KfBattleFMiscInfo();

    [System.Xml.Serialization.XmlElementAttribute("ScoreDanList")]
    public KfScoreDanList kfScoreDanList = new KfScoreDanList();

    [System.Xml.Serialization.XmlElementAttribute("DayQuestReward")]
    public KfScoreDayQuest kfScoreDayQuest = new KfScoreDayQuest();

    [System.Xml.Serialization.XmlElementAttribute("SeasonList")]
    public List<KFSeasonList> kfSeasonList = new List<KFSeasonList>();

    /// <summary>
    /// Compares day with SeasonTime by equality, not as a range, so a day that falls between two
    /// SeasonTime values returns null.
    /// </summary>
    public KFSeasonList GetSeasonInfoByDay(int day)
    {
        for (int i = 0; i < kfSeasonList.Count; i++)
        {
            if (day == kfSeasonList[i].SeasonTime)
            {
                return kfSeasonList[i];
            }
        }
        return null;
    }

    public KFSeasonList GetSeasonInfoByID(int ID)
    {
        for (int i = 0; i < kfSeasonList.Count; i++)
        {
            if (ID == kfSeasonList[i].SeasonID)
            {
                return kfSeasonList[i];
            }
        }
        return null;
    }
} 

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("MiscInfo")]
public class KfBattleFMiscInfo
{
    [System.Xml.Serialization.XmlAttributeAttribute("InitCount")]
    public int InitCount;

    [System.Xml.Serialization.XmlAttributeAttribute("MaxBuyCount")]
    public int MaxBuyCount;

    [System.Xml.Serialization.XmlAttributeAttribute("BuyCost")]
    public int BuyCost;

    /// <summary>
    /// The empty-string initializers keep these fields non-null when the attributes are absent.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute("shenyuCiSuVar")]
    public string shenyuCiSuVar= string.Empty;

    [System.Xml.Serialization.XmlAttributeAttribute("goumaiCiSuVar")]
    public string goumaiCiSuVar = string.Empty;
} 

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("ScoreDanList")]
public class KfScoreDanList
{
    [System.Xml.Serialization.XmlElementAttribute("ScoreDan")]
    public List<KfScoreDan> kfScoreDan = new List<KfScoreDan>();

    /// <summary>
    /// Both bounds are inclusive, so with bands 0–99 and 100–199 a value of 99 picks the first band
    /// and 100 picks the second. A value in no band returns null, and when bands overlap the
    /// earlier one wins.
    /// </summary>
    public KfScoreDan GetKfScoreDanInfo(int value)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (value >= kfScoreDan[i].MinScore && value <= kfScoreDan[i].MaxScore)
            {
                return kfScoreDan[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the band at the next list position after the matching one, so bands must be listed
    /// in ascending score order for this to mean the next higher band. With bands A, B, C, a value
    /// inside B returns C, a value inside C returns C itself, and a value in no band returns null.
    /// </summary>
    public KfScoreDan GetKfScoreNextDanInfo(int value)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (value >= kfScoreDan[i].MinScore && value <= kfScoreDan[i].MaxScore)
            {
                if (i != kfScoreDan.Count - 1)
                    return kfScoreDan[i + 1];
                else
                    return kfScoreDan[i];
            }
        }
        return null;
    }

    public string GetKfScoreDanIconByID(int id)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (id >= kfScoreDan[i].MinScore && id <= kfScoreDan[i].MaxScore)
            {
                return kfScoreDan[i].IconName;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns string.Empty on a miss. Because IconName defaults to string.Empty, a matched band
    /// with no IconName attribute also gives an empty string, and callers cannot tell the two cases
    /// apart by the result.
    /// </summary>
    public string GetKfScoreDanIconByScore(int value)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (value >= kfScoreDan[i].MinScore && value <= kfScoreDan[i].MaxScore)
            {
                return kfScoreDan[i].IconName;
            }
        }
        return string.Empty;
    }
} 

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("ScoreDan")]
public class KfScoreDan
{
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
    public int ID;

    [System.Xml.Serialization.XmlAttributeAttribute("MinScore")]
    public int MinScore;

    [System.Xml.Serialization.XmlAttributeAttribute("MaxScore")]
    public int MaxScore;

    [System.Xml.Serialization.XmlAttributeAttribute("Desc")]
    public int Desc;

    [System.Xml.Serialization.XmlAttributeAttribute("IconName")]
    public string IconName = string.Empty;
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("DayQuestReward")]
public class KfScoreDayQuest
{
    [System.Xml.Serialization.XmlElementAttribute("DayTarget")]
    public List<KFDayTarget> kfDayTarget = new List<KFDayTarget>();

    public KFDayTarget GetKFDayTargetByID(int id)
    {
        for (int i = 0; i < kfDayTarget.Count; i++)
        {
            if (kfDayTarget[i].ID == id)
            {
                return kfDayTarget[i];
            }
        }
        return null;
    }
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("DayTarget")]
public class KFDayTarget
{
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
    public int ID;

    [System.Xml.Serialization.XmlAttributeAttribute("Lv")]
    public int Lv;

    [System.Xml.Serialization.XmlAttributeAttribute("Type")]
    public int Type;

    [System.Xml.Serialization.XmlAttributeAttribute("NeedValue")]
    public int NeedValue;

    [System.Xml.Serialization.XmlAttributeAttribute("RewardHonor")]
    public int RewardHonor;

    [System.Xml.Serialization.XmlAttributeAttribute("needDes")]
    public int needDes;

    [System.Xml.Serialization.XmlAttributeAttribute("RewardGoodsID")]
    public int RewardGoodsID;
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("SeasonList")]
public class KFSeasonList
{
    [System.Xml.Serialization.XmlAttributeAttribute("SeasonID")]
    public int SeasonID;

    [System.Xml.Serialization.XmlAttributeAttribute("SeasonTime")]
    public int SeasonTime;

    [System.Xml.Serialization.XmlAttributeAttribute("elderID")]
    public int elderID;

    /// <summary>
    /// HonorReward and SeasonTarget are single wrapper elements, pre-created so each season has
    /// non-null holders even when the XML omits them.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("HonorReward")]
    public KFSeaHonorReward kfSeaHonorReward = new KFSeaHonorReward();

    [System.Xml.Serialization.XmlElementAttribute("SeasonTarget")]
    public KFSeaSeasonTarget kfSeaSeasonTarget = new KFSeaSeasonTarget();
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("HonorReward")]
public class KFSeaHonorReward
{
    [System.Xml.Serialization.XmlElementAttribute("HonorTarget")]
    public List<KFSeaHonorTarget> kfSeaHonorTarget= new List<KFSeaHonorTarget>();
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("HonorTarget")]
public class KFSeaHonorTarget
{
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
    public int ID;

    [System.Xml.Serialization.XmlAttributeAttribute("Honor")]
    public int Honor;

    [System.Xml.Serialization.XmlElementAttribute("Goods")]
    public List<KFSeaTGoods> kfSeaTGoods = new List<KFSeaTGoods>();

    //0 荣誉未达到解锁条件, 1 未领取, 2 已领取
    public int RewardState
    {
        // Evaluated on every read against MyKFBattleFieldInfo, so the state follows changes to
        // CurrKFHonour or HonourList without reloading the config. The threshold is inclusive:
        // with Honor 500 and CurrKFHonour 500 the result is 1 or 2, never 0.
        get
        {
            if (MyKFBattleFieldInfo.CurrKFHonour >= Honor)
            {
                return MyKFBattleFieldInfo.HonourList.Contains(ID) ? 2 : 1;
            }
            return 0;
        }
    }
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Goods")]
public class KFSeaTGoods
{
    [System.Xml.Serialization.XmlAttributeAttribute("Index")]
    public int Index;

    [System.Xml.Serialization.XmlAttributeAttribute("Count")]
    public int Count;

    [System.Xml.Serialization.XmlAttributeAttribute("Occ")]
    public int Occ;
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("SeasonTarget")]
public class KFSeaSeasonTarget
{
    [System.Xml.Serialization.XmlAttributeAttribute("NeedParamCount")]
    public int NeedParamCount;

    [System.Xml.Serialization.XmlElementAttribute("Dan")]
    public List<KFSeaDanTarget> kfSeaDanTarget = new List<KFSeaDanTarget>();

    /// <summary>
    /// The mode depends on num. When num is above zero, only Dan entries with both MinRank and
    /// MaxRank nonzero are checked for MinRank &lt;= num &lt;= MaxRank; for example, a 1–3 entry
    /// matches num 2. When num is zero or below, only entries with both ranks zero are checked,
    /// picking the first whose Score is at most value. An entry with exactly one zero rank matches
    /// in neither mode.
    /// </summary>
    public List<KFSeaTGoods> GetGoods(int num, int value)
    {
        if (num > 0)
        {
            for (int i = 0; i < kfSeaDanTarget.Count; i++)
            {
                if (kfSeaDanTarget[i].MinRank != 0 && kfSeaDanTarget[i].MaxRank != 0 && kfSeaDanTarget[i].MinRank <= num && kfSeaDanTarget[i].MaxRank >= num)
                {
                    return kfSeaDanTarget[i].mySeaTGoods;
                }
            }
        }
        else
        {
            for (int i = 0; i < kfSeaDanTarget.Count; i++)
            {
                // The first qualifying entry in list order wins. With Scores 500, 300, 100 and
                // value 350, the 300 entry is returned, while the order 100, 300, 500 would return
                // the 100 entry.
                if (kfSeaDanTarget[i].MinRank == 0 && kfSeaDanTarget[i].MaxRank == 0 && value >= kfSeaDanTarget[i].Score)
                {
                    return kfSeaDanTarget[i].mySeaTGoods;
                }
            }
        }
        // A miss returns a new empty list, never null, so callers can iterate without a check.
        return new List<KFSeaTGoods>();
    }
}

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("Dan")]
public class KFSeaDanTarget
{
    [System.Xml.Serialization.XmlAttributeAttribute("ID")]
    public int ID;

    [System.Xml.Serialization.XmlAttributeAttribute("MinRank")]
    public int MinRank;

    [System.Xml.Serialization.XmlAttributeAttribute("MaxRank")]
    public int MaxRank;

    [System.Xml.Serialization.XmlAttributeAttribute("Score")]
    public int Score;

    [System.Xml.Serialization.XmlAttributeAttribute("Desc")]
    public int Desc;


    [System.Xml.Serialization.XmlElementAttribute("Goods")]
    public List<KFSeaTGoods> kfSeaTGoods = new List<KFSeaTGoods>();

    /// <summary>
    /// Builds a fresh list on each read, keeping goods whose Occ is 0 or equals the main player's
    /// byOccupation. It dereferences PlayerManager's MainPlayer, so reading it while MainPlayer is
    /// null throws a NullReferenceException.
    /// </summary>
    public List<KFSeaTGoods> mySeaTGoods
    {
        get
        {
            List<KFSeaTGoods> seaTGoodList = new List<KFSeaTGoods>();
            for (int i = 0; i < kfSeaTGoods.Count; i++)
            {
                if (kfSeaTGoods[i].Occ == 0 || kfSeaTGoods[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    seaTGoodList.Add(kfSeaTGoods[i]);
                }
            }
            return seaTGoodList;
        }
    }
}
