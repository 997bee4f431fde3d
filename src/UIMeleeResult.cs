/*
 * Shows the melee round result (win or lose) from UIMelee.totalResult and counts down remaintime
 * seconds on the OK button label. Show fills the data and starts the countdown. FixedUpdate ticks
 * it once per second and calls Exit at zero, which leaves the round and hides the window, and Hide
 * resets the countdown state.
 */
using UnityEngine;

public class UIMeleeResult :UIWindow
{
    UILabel labTime;
    GameObject win;
    GameObject lose;
    bool bInit = false;
    int CountDownTime = 0;

    bool bTimeGo = false;
    /// <summary>
    /// Seconds left before the next countdown tick; it is set back to 1 on each tick.
    /// </summary>
    float useTime = 1f;

    public override void InitUI()
    {
        if (bInit)
            return;
        bInit = true;
        labTime = transform.FindChild("Btn_OK/Lab").GetComponent<UILabel>();
        win = transform.FindChild("win").gameObject;
        lose = transform.FindChild("lose").gameObject;
    }

    public override void Show()
    {
        base.Show();
        SetData();
    }

    public override void Hide()
    {
        base.Hide();
        CountDownTime = 0;
        bTimeGo = false;
    }

    private void SetData()
    {
        MSGS2C_MELEE_ROUNDBATTLE_TOTALRESULT result = UIMelee.totalResult;
        if (result == null)
            return;
        win.SetActive(result.result == 1);
        lose.SetActive(result.result == 2);
        UIMelee.bFighting = false;
        UIMelee_Top.Instance.UpdateHP();
        CountDownTime = result.remaintime;
        // A remaintime of 0 or less shows string 92166 at once and starts no countdown, so Exit is
        // not called automatically.
        if (CountDownTime <= 0)
        {
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(92166);
            bTimeGo = false;
        }
        else
        {
            labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531007), CountDownTime);
            useTime = 1f;
            bTimeGo = true;
        }
    }

    private void FixedUpdate()
    {
        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;

            // The 0.01 tolerance lets a tick fire when the fixed steps leave a tiny positive
            // remainder. E.g. remaintime 3 shows 3, then 2 and 1, and at 0 switches to 92166 and
            // calls Exit.
            if (useTime <= 0.01f)
            {
                CountDownTime--;
                useTime = 1f;
                labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531007), CountDownTime);
                if (CountDownTime <= 0)
                {
                    labTime.text = UnitySingleton<DataManager>.Instance.GetString(92166);
                    bTimeGo = false;
                    Exit();
                }
            }
        }
    }

    private void Exit()
    {
        // Only in the melee scene type are skills and movement restored, the leave message sent
        // and the top bar hidden; in every scene the window then hides.
        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE2)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();

            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MELEE_ROUNDBATTLE_LEAVE>();

            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMelee_Top) != null)
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMelee_Top).GetComponent<UIMelee_Top>().Hide();
            }
        }
        Hide();
    }
}
