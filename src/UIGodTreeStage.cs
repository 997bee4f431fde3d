/*
 * Drives the stage tab of the god tree panel. It looks up the current and next stage entries in
 * the stage table, then fills the cost slots, attribute rows, star bar, experience bar and red
 * dot, and sends a stage-up request when the player holds enough material. Show or UpdateStageData
 * must run first, because both call InitComponent and InitData, which cache child widgets and
 * table data once. The static m_stageInfo, m_stageInfoNext and s_nMaxStage are shared with the
 * static red-dot check, which overwrites m_stageInfo with the player's current stage. OnStageUp
 * redraws everything, and auto mode retries TryStageUp on a FixedUpdate timer until a check fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGodTreeStage : MonoBehaviour
{
    private UILabel m_labStage;
    private UILabel m_labExp;
    private UILabel m_labProTip;
    private Item_Good m_itemGoodsStuff;
    private UISprite m_sprExpValue;
    private UISprite m_spriteRank;

    private UIMyWrapContent m_uiWrapAttribute;

    UISprite m_sprRedTip;
    private GameObject m_goUpRank;
    private GameObject m_goUpStage;
    private GameObject m_goAutoUpButton;
    private GameObject m_goStopAutoUpButton;
    private GameObject m_goBG1;
    private GameObject m_goBG2;

    /// <summary>
    /// InitComponent replaces this with whatever StageUpCost components sit under ItemCosts, so the
    /// slot count comes from the hierarchy rather than this size of 3; the code indexes slots 0 and
    /// 1 directly.
    /// </summary>
    private StageUpCost[] m_arrStageUpCost = new StageUpCost[3];
    private Transform m_tfExpEfffect;
    private UIRewardPreview m_rewardPreview;

    /// <summary>
    /// Background threshold: when UIGodTree.m_nLevel is 30 or more, bg2 is shown instead of bg1.
    /// </summary>
    private int m_nLevelChangeBG = 30;

    private string[] m_arrAttributeInfo;
    /// <summary>
    /// Full width of the star sprite, read once in InitData before SetStar starts resizing it.
    /// </summary>
    private int m_nStarSize;
    private List<GodTreeStageUpGoods> m_listStageUpGoods;
    private static int s_nMaxStage;
    /// <summary>
    /// Static so CheckRedTip can fill it without an instance; a red-dot check therefore replaces
    /// the entry the panel shows with the player's current stage.
    /// </summary>
    private static GodTreeStageInfo m_stageInfo;
    private static GodTreeStageInfo m_stageInfoNext;
    private int m_nCostItemID;
    private bool m_IsInitComponent = false;
    private bool m_IsInitData = false;
    /// <summary>
    /// Index of the selected cost slot on ordinary stages; -1 makes SetStageUpCostInfo select slot
    /// 0.
    /// </summary>
    private int m_nStarUpCostItem = -1;
    public int CostItemID
    {
        get { return m_nCostItemID; }
        set { m_nCostItemID = value; }
    }
    public int StarUpCostItem
    {
        get { return m_nStarUpCostItem; }
        set { m_nStarUpCostItem = value; }
    }

    /// <summary>
    /// Result of the last CheckRedTip run, read through HaveRedTip.
    /// </summary>
    private static bool CanStageUp = false;

    /// <summary>
    /// Guarded to run once per instance; every public entry point calls it first so the cached
    /// widgets exist before use.
    /// </summary>
    private void InitComponent()
    {
        if (m_IsInitComponent) return;
        m_IsInitComponent = true;
        m_labStage = transform.FindChild("_LabStage").GetComponent<UILabel>();
        m_labExp = transform.FindChild("Exp/_LabUpExp").GetComponent<UILabel>();
        m_labProTip = transform.FindChild("Label_ProTip").GetComponent<UILabel>();

        m_sprExpValue = transform.FindChild("Exp/Foreground").GetComponent<UISprite>();

        m_spriteRank = transform.FindChild("RankBG/Rank").GetComponent<UISprite>();

        m_uiWrapAttribute = transform.FindChild("Attribute").GetComponent<UIMyWrapContent>();
        // The red dot lives on the sibling toggle under the parent, not under this panel.
        m_sprRedTip = transform.parent.FindChild("Toggles/ToggleStage/sprRedTip").GetComponent<UISprite>();

        m_arrStageUpCost = transform.FindChild("ItemCosts").GetComponentsInChildren<StageUpCost>(true);

        m_goUpRank = transform.FindChild("Btn_UpRank").gameObject;
        m_goUpStage = transform.FindChild("Btn_UpStage").gameObject;

        m_goAutoUpButton = transform.FindChild("Btn_UpRank/Btn_UpRankAuto").gameObject;
        m_goStopAutoUpButton = transform.FindChild("Btn_UpRank/Btn_UpRankStopAuto").gameObject;

        m_tfExpEfffect = this.transform.FindChild("Exp/thumb");

        m_rewardPreview = transform.FindChild("Panel_RewardList").GetComponent<UIRewardPreview>();

        m_goBG1 = transform.FindChild("Frame/bg1").gameObject;
        m_goBG2 = transform.FindChild("Frame/bg2").gameObject;
    }

    /// <summary>
    /// Also runs once, so the wrap callback, the stage-up goods list and the star width are
    /// captured at first display only; s_nMaxStage takes the lv of the last stage entry.
    /// </summary>
    public void InitData()
    {
        if (m_IsInitData) return;
        m_IsInitData = true;
        m_uiWrapAttribute.onInitializeItem = OnInitAttributeItem;

        m_listStageUpGoods = UIGodTree.m_godTreeData.listStageUpGoods;

        m_nStarSize = m_spriteRank.width;
        s_nMaxStage = UIGodTree.m_godTreeData.listStageInfo[UIGodTree.m_godTreeData.listStageInfo.Count - 1].lv;
    }

    /// <summary>
    /// Sets the shared stage number on UIGodTree and looks up the entries for stage and stage + 1;
    /// at the final stage the next entry is null, which the other methods treat as no further
    /// stage.
    /// </summary>
    public void UpdateStageData(int stage)
    {
        InitComponent();
        InitData();
        UIGodTree.m_nStage = stage;
        m_stageInfo = GetStageInfo(stage);
        m_stageInfoNext = GetStageInfo(stage + 1);
    }

    /// <summary>
    /// Linear search for the first entry whose lv equals stageLevel; returns null when none
    /// matches.
    /// </summary>
    private static GodTreeStageInfo GetStageInfo(int stageLevel)
    {

        for (int i = 0; i < UnitySingleton<DataManager>.Instance.godTreeData.listStageInfo.Count; i++)
        {
            if (UnitySingleton<DataManager>.Instance.godTreeData.listStageInfo[i].lv == stageLevel)
            {
                return UnitySingleton<DataManager>.Instance.godTreeData.listStageInfo[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Seconds between automatic attempts; FixedUpdate reloads m_fAutoUpUseTime from it after each
    /// try.
    /// </summary>
    private float m_fAutoTime = 0.05f;
    bool m_bAutoUp = false;
    float m_fAutoUpUseTime;
    public void Show()
    {
        
        InitComponent();
        InitData();
        // The stage comes from the player's stored data; the panel never advances m_nStage itself.
        SetUIDisplay(UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nStage);
        this.gameObject.SetActive(true);
    }

    private void SetUIDisplay(int stageLevel)
    {
         
        UpdateStageData(stageLevel);

        if (UIGodTree.m_nLevel >= m_nLevelChangeBG)
        {
            m_goBG1.SetActive(false);
            m_goBG2.SetActive(true);
        }
        else
        {
            m_goBG1.SetActive(true);
            m_goBG2.SetActive(false);
        }
        SetAttributeInfo();
        SetStageUpCostInfo();

        SetStar(stageLevel);
        // Deferred by 0.01 s through Invoke by name, so the string must match the SetExpValue
        // method name.
        Invoke("SetExpValue", 0.01f);

        SetRedTip();

        // Runs after SetAttributeInfo has set minIndex, so the row count matches the entries just
        // loaded.
        m_uiWrapAttribute.MyUpdate();
    }

    /// <summary>
    /// Clearing the static entries makes TryStageUp and SetStageUpCostInfo return early until stage
    /// data is loaded again; auto mode is stopped so FixedUpdate stops retrying.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
        m_stageInfo = null;
        m_stageInfoNext = null;

        if (m_bAutoUp)
        {
            StopAutoStageUp();
        }
    }

    public void _OnClick(string strName)
    {
        switch (strName)
        {
            // The step button and the breakthrough button run the same checks and send the same
            // message; SetStageUpCostInfo decides which one is visible.
            case "Btn_UpRank":
                TryStageUp();
                break;
            case "Btn_UpRankAuto":
                AutoStageUp();
                break;
            case "Btn_UpStage":
                TryStageUp();
                break;
            case "Btn_UpRankStopAuto":
                StopAutoStageUp();
                break;
            case "Btn_RewardList":
                ShowRewardList();
                break;
            default:
                break;
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(1000112, CommonItemIndex.CommonItemIndex_BTN_Help, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 设置突破阶需要的材料
    /// </summary>
    private void SetStageUpCostInfo()
    {
        // Nothing to show until UpdateStageData has found an entry for the current stage.
        if (m_stageInfo == null)
        {
            return;
        }

        // At the last stage every slot is emptied and both the selected cost item and the slot
        // index are reset.
        if (UIGodTree.m_nStage == s_nMaxStage)   //满阶
        {
            for (int i = 0; i < m_arrStageUpCost.Length; i++)
            {
                m_arrStageUpCost[i].UnSelect();
                m_arrStageUpCost[i].SetData(0, 0);
            }
            m_nCostItemID = 0;
            m_nStarUpCostItem = -1;
        }
        else if (UIGodTree.m_nStage % 6 == 5)
        {
            // Stages with remainder 5 mod 6 (5, 11, 17…) use the breakthrough cost: only the
            // middle slot shows the stage's own goodsID and goodsCount, the breakthrough button
            // replaces the step button, and auto mode is stopped.
            for (int i = 0; i < m_arrStageUpCost.Length; i++)
            {
                if (i == 1)
                {
                    m_arrStageUpCost[i].SetData(m_stageInfo.goodsID, m_stageInfo.goodsCount);
                }
                else
                {
                    m_arrStageUpCost[i].SetData(0, 0);
                }
            }
            m_arrStageUpCost[1].SelectCostItem();
            m_goUpStage.SetActive(true);
            m_goUpRank.SetActive(false);
            if (m_bAutoUp)
            {
                StopAutoStageUp();
            }
        }
        else
        {
            // Ordinary stage: slots list the shared stage-up materials by ID with count 0, and
            // slots beyond that list are blanked.
            m_goUpStage.SetActive(false);
            m_goUpRank.SetActive(true);
            for (int i = 0; i < m_arrStageUpCost.Length; i++)
            {
                if (i < m_listStageUpGoods.Count)
                {
                    m_arrStageUpCost[i].SetData(m_listStageUpGoods[i].nStuffID, 0);
                }
                else
                {
                    m_arrStageUpCost[i].SetData(0, 0);
                }
            }
            // Restores the slot picked earlier, or slot 0 for -1; the stored index must be below
            // the slot count.
            if (m_nStarUpCostItem == -1)
                m_arrStageUpCost[0].SelectCostItem();
            else
            {
                m_arrStageUpCost[m_nStarUpCostItem].SelectCostItem();
            }
        }
    }

    /// <summary>
    /// Checks run in order: missing data, final stage, material shortage, then sending. Each
    /// failure stops auto mode, so an auto run ends at the first failed attempt.
    /// </summary>
    public void TryStageUp()
    {
        if (m_stageInfo == null)
        {
            StopAutoStageUp();
            return;
        }

        if (m_stageInfo.lv >= s_nMaxStage)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600034));       
            StopAutoStageUp();
        }
        else if (m_stageInfo.goodsID == 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(m_nCostItemID) <= 0
            || m_stageInfo.goodsID != 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(m_stageInfo.goodsID) < m_stageInfo.goodsCount)
        {
            // The condition groups as (A && B) || (C && D): a stage with goodsID 0 needs at least
            // one of the selected cost item, while a stage with its own goodsID needs goodsCount
            // of it. For example, goodsID 7 with count 3 and only 2 held shows this tip.
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(5600030));
            StopAutoStageUp();
        }
        else if (m_stageInfoNext != null)
        {
            // The request goes out only when a next stage entry exists; otherwise nothing happens.
            SendStageUpMsg();
        }
    }

    /// <summary>
    /// Carries only the selected cost item ID, not the stage number.
    /// </summary>
    private void SendStageUpMsg()
    {
        MSGC2S_GODTREE_STAGEUP msg = new MSGC2S_GODTREE_STAGEUP();
        msg.nGoodsID = m_nCostItemID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Plays the effect, then rebuilds the whole panel from the player's stored stage, which also
    /// refreshes costs, stars, experience and the red dot.
    /// </summary>
    public void OnStageUp()
    {
        UIGodTree.PlayUpEffect();
        SetUIDisplay(UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nStage);
          
    }

    /// <summary>
    /// Real indices run from 0 down to minIndex (1 - count), so Mathf.Abs maps them onto property
    /// positions; with 4 properties minIndex is -3 and rows -3..0 map to properties 3..0. Each row
    /// pairs the current and next value at that position, and a row with neither is hidden.
    /// </summary>
    private void OnInitAttributeItem(GameObject item, int wrapIndex, int realIndex)
    {
        GodTreeStageProperty des = null;
        GodTreeStageProperty next = null;
        if (m_stageInfo != null && Mathf.Abs(realIndex) < m_stageInfo.listProperty.Count)
        {
            des = m_stageInfo.listProperty[Mathf.Abs(realIndex)];
        }

        if (m_stageInfoNext != null && Mathf.Abs(realIndex) < m_stageInfoNext.listProperty.Count)
        {
            next = m_stageInfoNext.listProperty[Mathf.Abs(realIndex)];
        }

        if (des == null && next == null)
        {
            item.SetActive(false);
            return;
        }

        item.SetActive(true);

        // Data goes to the wrap container's child at wrapIndex, not to item directly.
        Transform tf = m_uiWrapAttribute.transform.GetChild(wrapIndex);
        tf.GetComponent<StageAttributeItem>().SetData(des, next);

    }

    /// <summary>
    /// 查找随突破阶会发生变化的属性
    /// </summary>
    private void SetNewAttributePreview()
    {
        // Walks the stages after the current one and stops at the first whose properties include a
        // type and name pair missing from the current stage; that stage's lv / 6 goes into the
        // tip. changeInfo keeps the last stage checked even when none differs, which is why
        // bContain is tested too.
        GodTreeStageInfo changeInfo = null;
        bool bContain = false;
        // IndexOf gives -1 for an entry not in this list, which makes the scan start at 0.
        for (int i = UIGodTree.m_godTreeData.listStageInfo.IndexOf(m_stageInfo) + 1; i < UIGodTree.m_godTreeData.listStageInfo.Count; i++)
        {
            changeInfo = UIGodTree.m_godTreeData.listStageInfo[i];
            for (int k = 0; k < changeInfo.listProperty.Count; k++)
            {
                bool bFound = false;
                for (int m = 0; m < m_stageInfo.listProperty.Count; m++)
                {
                    if (IsPropertyEqual(changeInfo.listProperty[k], m_stageInfo.listProperty[m]))
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    bContain = true;
                    break;
                }
            }
            if (bContain)
            {
                break;
            }
        }

        if (bContain && changeInfo != null)
        {
            m_labProTip.gameObject.SetActive(true);
            m_labProTip.text = UnitySingleton<DataManager>.Instance.Format(5600036, changeInfo.lv / 6);
        }
        else
        {
            m_labProTip.gameObject.SetActive(false);
        }

    }

    private void SetAttributeInfo()
    {
        // At the final stage there is no preview tip and the row count follows the current stage's
        // properties; otherwise it follows the next stage's list.
        if (m_stageInfoNext == null)
        {
            m_labProTip.gameObject.SetActive(false);
            if (m_stageInfo != null)
            {
                m_uiWrapAttribute.minIndex = -m_stageInfo.listProperty.Count + 1;
            }
            return;
        }

        SetNewAttributePreview();

        m_uiWrapAttribute.minIndex = -m_stageInfoNext.listProperty.Count + 1;

    }

    private bool IsPropertyEqual(GodTreeStageProperty a, GodTreeStageProperty b)
    {
        // Properties match on type and name only, so a changed value alone does not count as a new
        // attribute.
        if (a != null && b != null && a.type == b.type && a.name == b.name)
        {
            return true;
        }

        return false;
    }

    private void SetStar(int nStage)
    {
        // The remainder mod 6 is the star count and the quotient is the number on the label. With
        // a stored width of 100 and stage 14: label 14 / 6 = 2, stars 14 % 6 = 2, width (100 / 5)
        // * 2 = 40.
        int nCurStar = nStage % 6;
        m_labStage.text = UnitySingleton<DataManager>.Instance.Format(5600014, nStage / 6);
        m_spriteRank.width = (m_nStarSize / 5) * nCurStar;
    }

    private void SetExpValue()
    {
        uint nCurExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.myGodTreeData.nCurStageExp;
        float percent = 0.0f;
        uint nNeedExp = 0;
        // Only a stage below the maximum with a next entry gets a fill; otherwise the bar and the
        // required value show 0.
        if (m_stageInfo != null && m_stageInfoNext != null && UIGodTree.m_nStage < UIGodTreeStage.s_nMaxStage)
        {
            // A zero requirement yields 0 instead of dividing by zero; 30 of 120 gives 0.25.
            percent = m_stageInfo.nNeedExp != 0 ? (float)nCurExp / m_stageInfo.nNeedExp : 0.00f;
            nNeedExp = (uint)m_stageInfo.nNeedExp;
        }

        m_labExp.text = UnitySingleton<DataManager>.Instance.Format(5600023, nCurExp, nNeedExp);
        m_sprExpValue.fillAmount = percent;

        // Moves the thumb along the bar: with width 200 and 0.25 fill it sits 50 units right of
        // the bar's x.
        m_tfExpEfffect.localPosition = new Vector3(m_sprExpValue.transform.localPosition.x + m_sprExpValue.width * percent, 0, 0);

    }

    private void ShowRewardList()
    {
        m_rewardPreview.Show();
    }

    /// <summary>
    /// 红点提示
    /// </summary>
    public void SetRedTip()
    {
        // InitComponent is needed because this can run before the panel is shown; HaveRedTip
        // reruns the check on its own.
        InitComponent();
        CheckRedTip();
        m_sprRedTip.gameObject.SetActive(HaveRedTip);
    }
    /// <summary>
    /// 检测有没有红点提示
    /// </summary>
    public static void CheckRedTip()
    {
        // CanStageUp becomes true when the player is below the maximum stage and either holds
        // goodsCount of the stage's goodsID or, for stages without one, holds at least one of any
        // shared stage-up material. It also recomputes s_nMaxStage and writes m_stageInfo.
        CanStageUp = false;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        XmlGodTree data = UnitySingleton<DataManager>.Instance.godTreeData;
        s_nMaxStage = UnitySingleton<DataManager>.Instance.godTreeData.listStageInfo[UnitySingleton<DataManager>.Instance.godTreeData.listStageInfo.Count - 1].lv;
        // Missing data or a player at or above the maximum leaves CanStageUp false.
        if (player == null || data == null || player.myGodTreeData.nStage >= s_nMaxStage)
        {
            return;
        }
        m_stageInfo = GetStageInfo(player.myGodTreeData.nStage);
        if (m_stageInfo != null)
        {
            if (m_stageInfo.goodsID != 0)
            {
                if (player.GetSameGoodsNum(m_stageInfo.goodsID) >= m_stageInfo.goodsCount)
                {
                    CanStageUp = true;
                }
            }
            else
            {
                for (int i = 0; i < UnitySingleton<DataManager>.Instance.godTreeData.listStageUpGoods.Count; i++)
                {
                    if (player.GetSameGoodsNum(data.listStageUpGoods[i].nStuffID) > 0)
                    {
                        CanStageUp = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes the first attempt at once; FixedUpdate repeats it every m_fAutoTime seconds until
    /// StopAutoStageUp clears m_bAutoUp.
    /// </summary>
    private void AutoStageUp()
    {
        m_goAutoUpButton.SetActive(false);
        m_goStopAutoUpButton.SetActive(true);
        m_bAutoUp = true;
        m_fAutoUpUseTime = m_fAutoTime;
        TryStageUp();
    }

    private void StopAutoStageUp()
    {
        m_goAutoUpButton.SetActive(true);
        m_goStopAutoUpButton.SetActive(false);
        m_bAutoUp = false;
    }

    /// <summary>
    /// With a fixed step of 0.02 s the 0.05 s timer reaches -0.01 after three steps, so an attempt
    /// runs about every third step; the small tolerance absorbs float rounding.
    /// </summary>
    void FixedUpdate()
    {
        if (m_bAutoUp)
        {
            m_fAutoUpUseTime -= Time.fixedDeltaTime;
            if (m_fAutoUpUseTime <= 0.0001f)
            {
                TryStageUp();
                m_fAutoUpUseTime = m_fAutoTime;
            }
        }
    }

    /// <summary>
    /// Each read reruns CheckRedTip, so the value tracks current items but also resets the shared
    /// m_stageInfo.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            CheckRedTip();
            return CanStageUp;
        }
    }
}
