using UnityEngine;

/// <summary>
/// The god tree answers (MSGS2C_GODTREE_* of MsgBattley.cs): each lands in MainPlayer.myGodTreeData
/// and then reaches the panel of the god tree window that shows it.
/// </summary>
public partial class PlayerManager
{
    public void AddGodTreeHandlers(NetManager net)
    {
        net.AddHandler<MSGS2C_GODTREE_LEVELUP>(OnGodTreeLevelUp);
        net.AddHandler<MSGS2C_GODTREE_STAGEUP>(OnGodTreeStageUp);
        net.AddHandler<MSGS2C_GODTREE_CUMU_REWARD>(OnGodTreeRewardCount);
        net.AddHandler<MSGS2C_GODTREE_SPECIAL_TIME>(OnGodTreeSpecialTime);
        net.AddHandler<MSGS2C_GODTREE_GET_REWARD>(OnGodTreeGetReward);
    }

    GodTreeData GodTree
    {
        get { return Main.myGodTreeData ?? (Main.myGodTreeData = new GodTreeData()); }
    }

    /// <summary>The panel, when the god tree window shows it.</summary>
    static T ShownPanel<T>(T panel) where T : MonoBehaviour
    {
        return panel != null && panel.gameObject.activeInHierarchy ? panel : null;
    }

    void OnGodTreeLevelUp(MSGS2C_GODTREE_LEVELUP msg)
    {
        GodTree.nLevel = msg.level;
        if (ShownPanel(UIGodTree.m_uiGodTreeLevel) != null)
            UIGodTree.m_uiGodTreeLevel.OnLevelUp(msg.level);
    }

    void OnGodTreeStageUp(MSGS2C_GODTREE_STAGEUP msg)
    {
        GodTree.nStage = msg.stage;
        GodTree.nCurStageExp = (uint)msg.nCurStageExp;
        if (ShownPanel(UIGodTree.m_uiGodTreeStage) != null)
            UIGodTree.m_uiGodTreeStage.OnStageUp();
    }

    void OnGodTreeRewardCount(MSGS2C_GODTREE_CUMU_REWARD msg)
    {
        GodTree.dictReceiveRewardData.Clear();
        if (msg.data != null)
            foreach (GodTreeRewardData d in msg.data)
                GodTree.dictReceiveRewardData[(int)d.nGoodsID] = d.nCount;
        if (ShownPanel(UIGodTree.m_uiGodTreeLevel) != null)
            UIGodTree.m_uiGodTreeLevel.OnRewardCount(msg);
    }

    void OnGodTreeSpecialTime(MSGS2C_GODTREE_SPECIAL_TIME msg)
    {
        GodTree.nRipeningCount = msg.nCount;
        GodTree.nPreReceiveSpecialRewardTime = (uint)msg.time;
        if (ShownPanel(UIGodTree.m_uiGodTreeLevel) != null)
            UIGodTree.m_uiGodTreeLevel.OnSpecialRewardTime(msg);
    }

    /// <summary>
    /// Type 2, the stored rewards taken: the counts start again from 0. Type 1, the special reward
    /// taken: the next ones are named, and their wait starts now.
    /// </summary>
    void OnGodTreeGetReward(MSGS2C_GODTREE_GET_REWARD msg)
    {
        GodTreeData data = GodTree;
        if (msg.result == 1 && msg.type == 2)
            data.dictReceiveRewardData.Clear();
        if (msg.result == 1 && msg.type == 1)
        {
            data.nSpecialID = msg.nNextID;
            data.nSecondSpecialID = msg.nSecondID;
            data.nPreReceiveSpecialRewardTime = Global.ServerTimeForSecond;
        }
        UIGodTreeLevel level = ShownPanel(UIGodTree.m_uiGodTreeLevel);
        if (level == null)
            return;
        if (msg.type == 1)
            level.OnGetSpecialRewards();
        else
            level.OnGetRewards(msg);
    }
}
