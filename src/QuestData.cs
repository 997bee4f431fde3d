/*
 * Plain data holders for quest prerequisites, reward goods and typed reward values;
 * QuestCompleteLog has no members.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PreQuestItem
{
    public int groupID;
    public int questID;
    public PreQuestItem() { }
}

public class PreQuestItemGoods
{
    public int groupID;
    public int questID;
    public PreQuestItemGoods() { }
}

public class QuestCompleteLog
{

}

public class PayGood
{
    public string strGoodsName;
    public int nNumber;
    public int nOccupation;
    public int nfix;
    /// <summary>
    /// Defaults: one item, occupation -1, fix 0.
    /// </summary>
    public PayGood()
    {
        nNumber = 1;
        nOccupation = -1;
        nfix = 0;
    }
}

public class QuestReward
{
    public int type;
    public long Value;
};
