using System.Collections.Generic;
using UnityEngine;

/// <summary>The bounty window's quest lookups: the way to a quest's target and the reward goods of a money type.</summary>
public partial class QuestManager
{
    /// <summary>The monster (the string id of its name) each bounty quest hunts, as its detail names it.</summary>
    static readonly Dictionary<long, int> bountyMonsters = new Dictionary<long, int>();

    public static void SetBountyMonster(MSGS2C_QUERYREWARDQUESTDETAIL msg)
    {
        bountyMonsters[Key(msg.nQuestID, msg.nGroupID)] = msg.nMonsterID;
    }

    /// <summary>The monster of this map that the quest hunts (the template of that name), or null.</summary>
    public static MonsterInfo QuestTarget(int groupID, int questID)
    {
        int nameID;
        if (!bountyMonsters.TryGetValue(Key(questID, groupID), out nameID) || SceneManager.CurSceneInfo.Monster_Info == null)
            return null;
        foreach (MonsterInfo m in SceneManager.CurSceneInfo.Monster_Info.Values)
        {
            MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(m.OrgName);
            if (mb != null && mb.NameID == nameID)
                return m;
        }
        return null;
    }

    /// <summary>The main player walks to the quest's monster (the find-way mark's target) and fights it.</summary>
    public static void QuestFindWay(int groupID, int questID, ref int ticket, EQuestState state, object data)
    {
        MonsterInfo target = QuestTarget(groupID, questID);
        if (target == null)
        {
            Debug.Log("quest: no way to quest " + groupID + "/" + questID + " on this map");
            return;
        }
        UIEffect.OrgName = target.OrgName;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(SceneManager.CurSceneInfo.GetRealVec(target.X, target.Z), true);
    }

    /// <summary>The goods index that shows a reward of a money type (2 gold).</summary>
    public static int GetRewardIndex(int type)
    {
        return GameCurrency.GetCurrencyGoodsIndex(type == 2 ? 51 : type);
    }
}
