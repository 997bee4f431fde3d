using System.Linq;
using System.Collections.Generic;

/// <summary>
/// A quest's reward block, as the quest data carries it: the count of rewards, each a type (int) and
/// a value (long); then the count of reward goods, each a goods name (string), number, occupation
/// (-1 for any) and fix (ints).
/// </summary>
public class CQuestCompletePay
{
    public List<QuestReward> questReward = new List<QuestReward>();
    public List<PayGood> mGoods = new List<PayGood>();

    public static CQuestCompletePay setData(BinarySerializer bin)
    {
        CQuestCompletePay pay = new CQuestCompletePay();
        int rewards = bin.ReadInt();
        for (int i = 0; i < rewards; i++)
        {
            QuestReward reward = new QuestReward();
            reward.type = bin.ReadInt();
            reward.Value = bin.ReadLong();
            pay.questReward.Add(reward);
        }
        int goods = bin.ReadInt();
        for (int i = 0; i < goods; i++)
        {
            PayGood good = new PayGood();
            good.strGoodsName = bin.ReadString();
            good.nNumber = bin.ReadInt();
            good.nOccupation = bin.ReadInt();
            good.nfix = bin.ReadInt();
            pay.mGoods.Add(good);
        }
        return pay;
    }

    /// <summary>Orders the rewards by type (the order kept between equal types).</summary>
    public void SortReward()
    {
        List<QuestReward> sorted = questReward.OrderBy(r => r.type).ToList();
        questReward.Clear();
        questReward.AddRange(sorted);
    }
}

/// <summary>A named value of a quest (a kill count, ...): name (string) and value (int).</summary>
public class QuestVariable
{
    public string m_strVarName = string.Empty;
    public int m_nValue;

    public static QuestVariable SetData(BinarySerializer bin)
    {
        QuestVariable v = new QuestVariable();
        v.m_strVarName = bin.ReadString();
        v.m_nValue = bin.ReadInt();
        return v;
    }
}
