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

    /// <summary>The monster the quest hunts (the template of that name) that a scene of data/scenes holds, by its OrgName; or null.</summary>
    public static string QuestTarget(int groupID, int questID)
    {
        int nameID;
        DataManager data = UnitySingleton<DataManager>.Instance;
        if (!bountyMonsters.TryGetValue(Key(questID, groupID), out nameID) || data.monsterConfig == null)
            return null;
        MonsterBase target = data.monsterConfig.monsters.Find(m => m.NameID == nameID && data.GetMonsterPosInfo(m.OrgName).mapid != 0);
        return target == null ? null : target.OrgName;
    }

    /// <summary>
    /// The way to the quest's monster: the find-way mark, whose move button transfers there; on this
    /// map the main player walks to it and fights it.
    /// </summary>
    public static void QuestFindWay(int groupID, int questID, ref int ticket, EQuestState state, object data)
    {
        string target = QuestTarget(groupID, questID);
        if (target == null)
        {
            Debug.Log("quest: no way to quest " + groupID + "/" + questID);
            return;
        }
        UIEffect.OrgName = target;
        PosItem pos = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(target);
        if (pos.mapid == SceneManager.CurMapID)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(SceneManager.CurSceneInfo.GetRealVec(pos.x, pos.z), true);
            return;
        }
        MainPlayer.ShowFindWay(true);
    }

    /// <summary>The goods index that shows a reward of a money type (2 gold).</summary>
    public static int GetRewardIndex(int type)
    {
        return GameCurrency.GetCurrencyGoodsIndex(type == 2 ? 51 : type);
    }
}
