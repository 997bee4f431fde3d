/*
 * Runs the overlay of the gold island scene: three player counters read through configured script
 * keys, a used/maximum count, a VIP label and a countdown bar. The first UpdateData call only
 * stores baseline values. Later calls, made when the static bRefresh flag is set, compute how much
 * each counter grew and start a one-second count-up that FixedUpdate drives through ShowChange.
 * FixedUpdate also lowers the remaining time by one about once per second, and a button slides the
 * panel sideways with a TweenPosition.
 */
using UnityEngine;

/// <summary>
/// 金银岛场景
/// </summary>
public class UIGoldIsland : UIWindow
{
    #region 数据
    bool bInit = false;

    UILabel labExp;  //修为
    UILabel labGold;  //银币
    UILabel labLiLian;  //历练
    UILabel labExp_;  //增加多少修为
    UILabel labGold_;  //增加多少银币
    UILabel labLiLian_;  //增加多少历练
    UILabel labCount;  //掠夺次数

    UILabel labVip;  //VIP等级

    UILabel labTime;  //倒计时
    UISlider sliTime;  //倒计时滑动条

    Transform sprBtnOut;  //界面向外拉的图片向左
    GameObject btnVIP;  //vip按钮
    bool nowIsOutUI = false;

    TweenPosition tp;

    /// <summary>
    /// Seeded from Global.LifeTime in Show and lowered by one per tick in FixedUpdate.
    /// </summary>
    float roomTime = 0;  //场景剩余时间

    /// <summary>
    /// Accumulator for the one-second tick in FixedUpdate.
    /// </summary>
    float updatetime = 1;  //多少秒做一次更新

    #endregion

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labExp = transform.FindChild("Lab_Exp").GetComponent<UILabel>();
        labGold = transform.FindChild("Lab_Gold").GetComponent<UILabel>();
        labLiLian = transform.FindChild("Lab_LiLian").GetComponent<UILabel>();
        labExp_ = transform.FindChild("Lab_Exp_").GetComponent<UILabel>();
        labGold_ = transform.FindChild("Lab_Gold_").GetComponent<UILabel>();
        labLiLian_ = transform.FindChild("Lab_LiLian_").GetComponent<UILabel>();
        labCount = transform.FindChild("Lab_Count").GetComponent<UILabel>();
        labVip = transform.FindChild("Lab_VIP").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();

        sprBtnOut = transform.FindChild("Btn_Scale/Sprite");
        btnVIP = transform.FindChild("Btn_VIP").gameObject;
        sliTime = transform.FindChild("SliderTime").GetComponent<UISlider>();

        tp = GetComponent<TweenPosition>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        Init();

        roomTime = Global.LifeTime;

        // A real VIP level of 0 gets the plain string; otherwise vipLV is formatted into the other
        // one.
        if (MyVip.VipRealLV == 0)
        {
            labVip.text = UnitySingleton<DataManager>.Instance.GetString(150686);
        }
        else
        {
			labVip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150687), MyVip.vipLV);
        }

        if (!DataManager.AppConfig.FunctionCanUse(18))  //vip系统开放没有
        {
            btnVIP.SetActive(false);
            labVip.text = "";
        }

        // UpdateData runs before SetData so that on the first Show the baselines exist before the
        // labels are written.
        UpdateData();
        SetData();
        UpdateTime();

        base.Show();
    }

    private void UpdateData()
    {
        GoldIslandConfig tempinfo = UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo;
        if (tempinfo == null)
        {
            return;
        }

        Player m_player = UnitySingleton<PlayerManager>.Instance.MainPlayer;

        int nameCount = m_player.GetIntData(tempinfo.scriptCount);
        int totalCount = 0;
        totalCount = tempinfo.MaxCount;

        string tempstr = nameCount + "/" + totalCount;

        // Red once the used count reaches the maximum, as in 3/3; green below it, as in 1/3.
        labCount.text = nameCount >= totalCount ? MyColor.GetColor(tempstr, EMyColor.Red) : MyColor.GetColor(tempstr, EMyColor.Green);


        // The first call only records baselines and returns, so nothing earned before the window
        // opened is shown as a gain.
        if (!InitData)
        {
            preExp = m_player.GetIntData(tempinfo.scriptExp);
            preGold = m_player.GetIntData(tempinfo.scriptGold);
            preLiLian = m_player.GetIntData(tempinfo.scriptLiLian);

            InitData = true;
            return;
        }

        // Each gain is the current value minus the baseline; a counter that did not move keeps its
        // delta, which ShowChange last reset to 0.
        if (preExp != m_player.GetIntData(tempinfo.scriptExp))
        {
            addExp = m_player.GetIntData(tempinfo.scriptExp) - preExp;
        }
        if (preGold != m_player.GetIntData(tempinfo.scriptGold))
        {
            addGold = m_player.GetIntData(tempinfo.scriptGold) - preGold;
        }
        if (preLiLian != m_player.GetIntData(tempinfo.scriptLiLian))
        {
            addLiLian = m_player.GetIntData(tempinfo.scriptLiLian) - preLiLian;
        }

        tempinfo = null;
        m_player = null;

        if (addExp != 0)
        {
            labExp_.text = "+" + addExp;
        }
        if (addGold != 0)
        {
            labGold_.text = "+" + addGold;
        }
        if (addLiLian != 0)
        {
            labLiLian_.text = "+" + addLiLian;
        }

        // Restarts the count-up, with goTime running from 1 down to 0 in FixedUpdate.
        goTime = 1;
        bGo = true;
    }

    float goTime = 1;  //进来的过程时间
    bool InitData = false;
    bool bGo = false;

    int preExp;  //以前的修为
    int preGold;  //以前的银币
    int preLiLian;  //以前的历练

    int addExp;  //增加的修为
    int addGold;  //增加的银币
    int addLiLian;  //增加的历练


    /// <summary>
    /// 显示变化过程
    /// </summary>
    /// <param name="end"></param>
    private void ShowChange(bool end)
    {
        // Labels show the baseline plus the elapsed share of the gain: baseline 100, gain 50 and
        // goTime 0.4 give 100 + (int)(50 * 0.6) = 130.
        if (!end)
        {
            if (addExp != 0)
            {
                labExp.text = (preExp + (int)(addExp * (1 - goTime))).ToString();
            }
            if (addGold != 0)
            {
                labGold.text = (preGold + (int)(addGold * (1 - goTime))).ToString();
            }
            if (addLiLian != 0)
            {
                labLiLian.text = (preLiLian + (int)(addLiLian * (1 - goTime))).ToString();
            }
        }
        else
        {
            // At the end the real value is reread as the new baseline, so rounding in the
            // animation is dropped, and the gain label is cleared.
            if (addExp != 0)
            {
                preExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.scriptExp);
                labExp.text = preExp.ToString();
                labExp_.text = "";
                addExp = 0;
            }
            if (addGold != 0)
            {
                preGold = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.scriptGold);
                labGold.text = preGold.ToString();
                labGold_.text = "";
                addGold = 0;
            }
            if (addLiLian != 0)
            {
                preLiLian = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.scriptLiLian);
                labLiLian.text = preLiLian.ToString();
                labLiLian_.text = "";
                addLiLian = 0;
            }
            bGo = false;
        }
    }

    private void SetData()
    {
        labGold.text = preGold.ToString();
        labExp.text = preExp.ToString();
        labLiLian.text = preLiLian.ToString();
        labGold_.text = "";
        labExp_.text = "";
        labLiLian_.text = "";
    }

    /// <summary>
    /// 显示倒计时
    /// </summary>
    private void UpdateTime()
    {
        // Fraction of the configured total time left; 30 of 120 seconds gives 0.25.
        sliTime.value = roomTime / UnitySingleton<DataManager>.Instance.miscConfig.goldIslandInfo.totalTime;
        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)roomTime, 2);
    }

    /// <summary>
    /// 收缩或展开UI
    /// </summary>
    private void MoveUI()
    {
        // The tween starts from the current position; it goes to x -350 while nowIsOutUI is false
        // and back to 0 when true, with the arrow sprite turned 180 degrees to match.
        tp.from = transform.localPosition;
        if (nowIsOutUI)
        {
            tp.to = new Vector3(0, 0, 0);
            sprBtnOut.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            tp.to = new Vector3(-350, 0, 0);
            sprBtnOut.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
        }
        tp.ResetToBeginning();
        tp.enabled = true;

        nowIsOutUI = !nowIsOutUI;
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Scale":  //收缩UI
                MoveUI();
                break;
            case "Btn_VIP":
                // The requested page is set before Open is called.
                UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                break;
            case "Btn_Help":  //帮助面板
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGoldIslandHelp);
                break;
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so both the
        // one-second tick and the count-up advance in fixed steps.
        updatetime -= Time.deltaTime;
        if (updatetime < 0.01f)
        {
            updatetime = 1;
            roomTime--;

            UpdateTime();
        }

        // Each time bRefresh is found set, it is cleared and one UpdateData runs.
        if (bRefresh)
        {
            bRefresh = false;
            UpdateData();
        }
        if (bGo)
        {
            goTime -= Time.deltaTime;

            // Passes end once goTime falls below 0.01, which finalises the labels and clears bGo.
            ShowChange(goTime < 0.01f);
        }
    }
    public static bool bRefresh = false;
}
