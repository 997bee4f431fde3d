/*
 * Battle info window with two tabs, team crystal and resource scores and a kill ranking, plus a
 * round countdown. Incoming messages are stored in the static infoMsg and killRank fields.
 * FixedUpdate applies each one and sets it to null, so labels change only when a new message
 * arrives. Show must run first: it finds the widgets, blanks the labels, reads the round and
 * seconds left from TradeManager, and starts the countdown when the seconds are positive. ShowRank
 * and ShowInfo switch tabs and move the check marker.
 */
using UnityEngine;
using System.Text;

public class UIBattle_TInfo : UIWindow
{
    bool bInit = false;
    public static MSGS2C_CRYSTAL_KILLRANKLIST killRank = null;
    public static MSGS2C_CRYSTAL_SYNC_TEAMSTATUS infoMsg = null;
    Transform tranCheck;

    GameObject objInfo;
    UILabel labRound;
    UILabel labOccNum;
    UILabel labScore;

    GameObject objRank;
    UILabel labRank;
    UILabel labName;
    UILabel labKillNum;
    UILabel labMyRank;
    UILabel labMyName;
    UILabel labMyKillNum;

    string strBaseKill = "";
    UILabel labTimeRound;
    UILabel labLastTime;
    /// <summary>
    /// Seconds left, filled through the out parameter and lowered once a second.
    /// </summary>
    int ActiveLastTime;
    string strTimeBase;
    bool bTimeGo = false;
    /// <summary>
    /// Seconds left until the next countdown step.
    /// </summary>
    float useTime = 1;
    
    public UIBattle_TInfo()
    {

    }

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        tranCheck = transform.FindChild("check");
        objInfo = transform.FindChild("ObjBattleInfo").gameObject;
        labRound = objInfo.transform.FindChild("Label_Round").GetComponent<UILabel>();
        labOccNum = objInfo.transform.FindChild("Label_FlagNum").GetComponent<UILabel>();
        labScore = objInfo.transform.FindChild("Label_Score").GetComponent<UILabel>();

        objRank = transform.FindChild("ObjKillRank").gameObject;
        labRank = objRank.transform.FindChild("Label_Rank").GetComponent<UILabel>();
        labName = objRank.transform.FindChild("Label_Name").GetComponent<UILabel>();
        labKillNum = objRank.transform.FindChild("Label_KillNum").GetComponent<UILabel>();
        labMyRank = objRank.transform.FindChild("Label_MyRank").GetComponent<UILabel>();
        labMyName = objRank.transform.FindChild("Label_MyName").GetComponent<UILabel>();
        labMyKillNum = objRank.transform.FindChild("Label_MyKillNum").GetComponent<UILabel>();

        labTimeRound = transform.FindChild("Times/Label_Round").GetComponent<UILabel>();
        labLastTime = transform.FindChild("Times/Label_LastTime").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        InitComponent();
        // Info and rank labels start empty and are filled only when a static message arrives;
        // SetTimeData then fills both round labels.
        setInfoEmpty();
        setRankEmpty();
        SetTimeData();
        ShowInfo();
    }

    public void ShowRank()
    {
        // The check marker moves between x = 220 for the rank tab and x = 72 for the info tab.
        tranCheck.localPosition = new Vector3(220, 160);
        objRank.SetActive(true);
        objInfo.SetActive(false);
    }

    public void ShowInfo()
    {
        tranCheck.localPosition = new Vector3(72, 160);
        objRank.SetActive(false);
        objInfo.SetActive(true);
    }

    void setInfoEmpty()
    {
        labRound.text = string.Empty;
        labOccNum.text = string.Empty;
        labScore.text = string.Empty;
    }

    void SetInfo()
    {
        if (infoMsg == null)
            return;
        // Shown as red:blue, so 3 red and 2 blue crystals give "3:2".
        labOccNum.text = infoMsg.redCrystalNum + ":" + infoMsg.blueCrystalNum;
        labScore.text = infoMsg.redResourceNum + ":" + infoMsg.blueResourceNum;
        infoMsg = null;
    }

    void setRankEmpty()
    {
        labRank.text = string.Empty;
        labName.text = string.Empty;
        labKillNum.text = string.Empty;

        labMyRank.text = string.Empty;
        labMyName.text = string.Empty;
        labMyKillNum.text = string.Empty;
    }

    void SetRankData()
    {
        if (killRank == null)
            return;
        strBaseKill = UnitySingleton<DataManager>.Instance.GetString(502102);

        labName.text = string.Empty;
        labKillNum.text = string.Empty;
        labRank.text = string.Empty;

        // Each entry gets its own line in three columns, with ranks numbered from 1 in array
        // order. Two entries give "1\n2".
        if (killRank.twrInfo != null)
        {
            for (int i = 0; i < killRank.twrInfo.Length; i++)
            {
                if (i > 0)
                {
                    labName.text += "\n";
                    labKillNum.text += "\n";
                    labRank.text += "\n";
                }
                labName.text += killRank.twrInfo[i].rolename;
                labKillNum.text += string.Format(strBaseKill, killRank.twrInfo[i].killnum);
                labRank.text += (i + 1).ToString();
            }   
        }

        labMyName.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
        labMyKillNum.text = string.Format(strBaseKill,killRank.selfkillnum);
        // A selfrank of zero or below leaves the rank label blank.
        labMyRank.text = killRank.selfrank <= 0 ? string.Empty : killRank.selfrank.ToString();
        killRank = null;
    }

    void SetTimeData()
    {
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(502100);
        int round = UnitySingleton<TradeManager>.Instance.GetTradeWarRound(out ActiveLastTime);
        labLastTime.text = string.Format(strTimeBase, ActiveLastTime);

        labTimeRound.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502101), round);
        // The same round text fills the timer label and the info tab.
        labRound.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502101), round);

        if (ActiveLastTime > 0)
        {
            useTime = 1;
            bTimeGo = true;
        }
    }

    void UpdateTimeShow()
    {
        if (bTimeGo)
        {
            // Lowered each fixed step. After about one second it lowers the seconds, shows the new
            // value, and stops after showing 0.
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.001f)
            {
                useTime = 1;
                ActiveLastTime--;
                labLastTime.text = string.Format(strTimeBase, ActiveLastTime);
                if (ActiveLastTime <= 0)
                {
                    bTimeGo = false;
                }
            }
        }
    }

    void FixedUpdate()
    {

        // Labels are not looked up until Show runs, so nothing updates before then.
        if (!bInit)
            return;
        UpdateTimeShow();
        if (infoMsg != null)
        {
            SetInfo();
        }
        if (killRank != null)
        {
            SetRankData();
        }
    }
}
