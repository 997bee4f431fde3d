/*
 * Shows one of two timed prompts chosen by the static ShowType: 0 gives a leave-room prompt, 1
 * gives a revive prompt, and any other value hides the window. Show looks up the widgets on every
 * open and calls ShowbyType, which starts a 10-second countdown. FixedUpdate ticks that countdown
 * once per accumulated second. At zero it sends a leave or revive request and hides.
 */
using UnityEngine;

public class UIOutXuwu : UIWindow
{
    /// <summary>
    /// Read at Show and again on every tick, so a change during the countdown switches which
    /// counter runs.
    /// </summary>
    public static int ShowType;
    private UILabel labBtn;
    private UILabel labBtn2;
    private UILabel labstate;
    private GameObject objOut;
    private GameObject objRevive;
    private bool bTimeGo = false;
    private int ClickTime = 0;
    private float useTime = 1f;
    public override void Show()
    {
        base.Show();
        objOut = transform.FindChild("Out").gameObject;
        objRevive = transform.FindChild("Revive").gameObject;
        labBtn = transform.FindChild("Out/btn_Level/Label").GetComponent<UILabel>();
        labBtn2 = transform.FindChild("Revive/btn_Revive/Label").GetComponent<UILabel>();
        labstate = transform.FindChild("Revive/_lab4").GetComponent<UILabel>();
        ShowbyType();
    }

    private void ShowbyType()
    {
        objOut.SetActive(false);
        objRevive.SetActive(false);
        switch (ShowType)
        {
            case 0:
                ClickTime = 10;
                _UpdateClickTime();
                bTimeGo = true;
                objOut.SetActive(true);
                break;
            case 1:
                ClickTime = 10;
                _UpdateClickTime2();
                bTimeGo = true;
                objRevive.SetActive(true);
                // For these map ids the revive panel shows a different state string. On other maps
                // the label keeps its existing text.
                if (SceneManager.CurMapID == 904u)
                {
                    labstate.text = UnitySingleton<DataManager>.Instance.GetString(531258);
                }
                if (SceneManager.CurMapID == 1002u || SceneManager.CurMapID == 1402u)
                {
                    labstate.text = UnitySingleton<DataManager>.Instance.GetString(531261);
                }
                break;
            default:
                Hide();
                break;
        }
    }
    /// <summary>
    /// ShowType is checked again on each tick, so a value other than 0 or 1 hides the window at the
    /// next second.
    /// </summary>
    private void FixedUpdate()
    {
        if (bTimeGo)
        {
            useTime -= Time.deltaTime;

            if (useTime <= 0.01f)
            {
                useTime = 1f;
                if (ShowType == 0)
                {
                    _UpdateClickTime();
                }
                else if (ShowType == 1)
                {
                    _UpdateClickTime2();
                }
                else
                {
                    Hide();
                }
            }
        }
    }

    /// <summary>
    /// With ClickTime at 10, the first call shows "(9)". At zero it leaves the room, and any later
    /// call returns early.
    /// </summary>
    void _UpdateClickTime()
    {
        if (ClickTime <= 0)
        {
            return;
        }
        ClickTime--;
        labBtn.text = UnitySingleton<DataManager>.Instance.GetString(92166);
        if (ClickTime == 0)
        {
            // 发送退出房间消息
            this.SendLevelRoom();
        }
        else
        {
            labBtn.text = labBtn.text + "(" + ClickTime.ToString() + ")";
        }
    }

    /// <summary>
    /// Works the same as _UpdateClickTime, but on the revive button. At zero it sends a revive
    /// request instead of leaving.
    /// </summary>
    void _UpdateClickTime2()
    {
        if (ClickTime <= 0)
        {
            return;
        }
        ClickTime--;
        labBtn2.text = UnitySingleton<DataManager>.Instance.GetString(531259);
        if (ClickTime == 0)
        {
            // 发送复活消息
            this.SendRevive();
        }
        else
        {
            labBtn2.text = labBtn2.text + "(" + ClickTime.ToString() + ")";
        }
    }

    public void SendLevelRoom()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }
    public void SendRevive()
    {
        // This request is serialised and sent through the game connection directly, not through
        // SendMsg.
        MSGC2S_RELIVE_SELECT select = new MSGC2S_RELIVE_SELECT();
        select.type = 2;//原地复活
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(select));
        Hide();
    }
}
