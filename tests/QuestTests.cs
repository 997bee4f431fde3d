using System.Linq;
using Xunit;

/// <summary>A quest read from its data: tracked while in progress, an elder quest handed in when ready.</summary>
public class QuestTests
{
    static byte[] QuestData(int id, EQuestType type, EQuestState state)
    {
        BinarySerializer bin = new BinarySerializer();
        bin.WriteInt(id).WriteInt(30).WriteInt(0).WriteInt(1).WriteInt(1);                // id, level, country, occupation, double reward
        bin.WriteInt(0).WriteInt(0).WriteInt(0).WriteInt(0).WriteInt(0).WriteInt(0);      // name, dest, four dialogue dists
        bin.WriteInt((int)type).WriteInt((int)state).WriteInt(0).WriteInt(0);             // type, state, next path
        bin.WriteInt(0).WriteInt(0).WriteInt(0).WriteInt(0).WriteInt(10);                 // four talks, min level
        bin.WriteByte(0).WriteULong(0).WriteULong(60).WriteByte(1).WriteByte(0);          // auto hand-in, start, remain, disband, find way
        bin.WriteInt(1).WriteInt(1).WriteInt(99);                                         // one previous quest
        bin.WriteByte(1);                                                                 // a reward block:
        bin.WriteInt(2).WriteInt(3).WriteLong(500).WriteInt(1).WriteLong(100);            // rewards (type 3: 500, type 1: 100)
        bin.WriteInt(1).WriteString("HealingPotion").WriteInt(2).WriteInt(-1).WriteInt(0); // goods
        bin.WriteInt(1).WriteString("kills").WriteInt(4);                                 // variables
        return bin.ToArray();
    }

    [Fact]
    public void AnElderQuestReadyToHandInIsHandedIn()
    {
        using (Game game = new Game())
        {
            Quest doing = new Quest(2);
            doing.SetData(new BinarySerializer(QuestData(7, EQuestType.QUESTTYPE_MAIN, EQuestState.QUEST_STATE_DOING)));
            Assert.Equal(7, doing.m_nQuestID);
            Assert.Equal(60ul, doing.m_nTimeRemain);
            Assert.Equal(99, doing.m_vPreQuests.Single().questID);
            Assert.Equal(4, doing.m_mQuestVariable["kills"].m_nValue);
            Assert.Equal("HealingPotion", doing.m_pQuestPay.mGoods.Single().strGoodsName);
            doing.SortReward();
            Assert.Equal(new[] { 1, 3 }, doing.m_pQuestPay.questReward.Select(r => r.type));
            Assert.Contains(doing, UnitySingleton<QuestManager>.Instance.NowQuestList);

            Quest elder = new Quest(3);
            elder.SetData(new BinarySerializer(QuestData(8, EQuestType.QUESTTYPE_ELDER, EQuestState.QUEST_STATE_CANDILIVER)));
            MSGC2S_SHELLOUTQUEST handIn = game.Sent<MSGC2S_SHELLOUTQUEST>();
            Assert.Equal(3u, handIn.groupID);
            Assert.Equal(8u, handIn.questID);
        }
    }
}
