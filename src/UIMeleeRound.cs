/*
 * Shows the result screen between melee rounds. When it opens, it freezes the main player, clears
 * the fight flag, refreshes the top bar's HP and fills the round labels from the round result
 * stored on UIMelee. FixedUpdate then counts the remaining seconds down, and the window hides
 * itself when the count reaches zero. SetData writes to the labels directly, so InitUI must have
 * found them before Show runs.
 */
using UnityEngine;

public class UIMeleeRound : UIWindow
{
    /// <summary>
    /// One label per round row. Each label sits under a RoundN parent, and that parent's active
    /// state shows or hides the row.
    /// </summary>
    private UILabel[] round = new UILabel[3];
    private UILabel labNum;
    private UILabel labResult;
    private UILabel labTime;

    private bool bInit = false;
    private int CountDownTime = 0;

    /// <summary>
    /// Seconds left until the next tick of CountDownTime; it is reset to 1 after each tick.
    /// </summary>
    private float useTime = 1.0f;
    private bool bTimeGo = false;
 

    public override void InitUI()
    {
        if (bInit)
            return;
        bInit = true;

        labNum = transform.FindChild("labNum").GetComponent<UILabel>();
        labResult = transform.FindChild("labResult").GetComponent<UILabel>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            round[i] = transform.FindChild("Round" + (i + 1).ToString() + "/lab").GetComponent<UILabel>();
        }
    }

    public override void Show()
    {
        base.Show();
        SetData();
    }

    private void SetData()
    {

        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanMove();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanSkill();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(false, false);
        // Clearing this stops UIMelee_Top from updating HP and the game clock in its FixedUpdate.
        UIMelee.bFighting = false;

        UIMelee_Top.Instance.UpdateHP();

        MSGS2C_MELEE_ROUNDBATTLE_ROUNDRESULT data = UIMelee.roundResult;

        // With no result or round 0, the labels keep their previous text and no countdown starts.
        if (data == null || data.round == 0)
            return;

        switch (data.round)
        {
            case 1:
                labNum.text = UnitySingleton<DataManager>.Instance.GetString(532039);
                break;
            case 2:
                labNum.text = UnitySingleton<DataManager>.Instance.GetString(532040);
                break;
            case 3:
                labNum.text = UnitySingleton<DataManager>.Instance.GetString(532041);
                break;
        }

        labResult.text = GetResultStr(data.CurrResult);
        round[0].text = GetResultStr(data.roundresult1, 1);
        round[1].text = GetResultStr(data.roundresult2, 1);
        // Phase 3 shows the third round row and phase 2 hides it; any other phase leaves the row
        // as it was.
        if (UIMelee.nCurPhase == 3)
        {
            round[2].transform.parent.gameObject.SetActive(true);
            round[2].text = GetResultStr(data.roundresult3, 1);
        }
        else if (UIMelee.nCurPhase == 2)
        {
            round[2].transform.parent.gameObject.SetActive(false);
        }

        CountDownTime = data.remaintime;
        if (UIMelee.nCurPhase == 2)
        {
            // The alternate format id is chosen when CurrMatchNum equals the phase number, for
            // example phase 2 with match 2. Both formats take the remaining seconds, and any other
            // phase leaves labTime unchanged.
            labTime.text = UnitySingleton<DataManager>.Instance.Format(UIMelee.CurrMatchNum == 2 ? 5600118 : 532052, CountDownTime);
        }
        else if (UIMelee.nCurPhase == 3)
        {
            labTime.text = UnitySingleton<DataManager>.Instance.Format(UIMelee.CurrMatchNum == 3 ? 5600118 : 532052, CountDownTime);
        }
        useTime = 1.0f;
        bTimeGo = true;
    }


    /// <summary>
    /// Maps 1 and 2 to their own strings, coloured green or gray only when needColor is 1. Any
    /// other result yields an empty string, and the current-result label is never coloured.
    /// </summary>
    private string GetResultStr(int result, int needColor = 0)
    {
        string str = string.Empty;
        switch (result)
        {
            case 1:
                str = UnitySingleton<DataManager>.Instance.GetString(532046);

                if (needColor == 1)
                    str = MyColor.GetColor(str, EMyColor.Green);
                break;
            case 2:
                str = UnitySingleton<DataManager>.Instance.GetString(532047);
                if (needColor == 1)
                    str = MyColor.GetColor(str, EMyColor.GRAY);
                break;
        }

        return str;
    }
    void FixedUpdate()
    {
        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;

            // Ticks about once a second: with a 0.02 s fixed step, 50 steps bring useTime from 1.0
            // under the 0.01 threshold. For remaintime 3 the label shows 3, then 2, then 1, and
            // the tick that reaches 0 clears the label and hides the window.
            if (useTime <= 0.01f)
            {
                CountDownTime--;
                useTime = 1.0f;
                if (UIMelee.nCurPhase == 2)
                {
                    labTime.text = UnitySingleton<DataManager>.Instance.Format(UIMelee.CurrMatchNum == 2 ? 5600118 : 532052, CountDownTime);
                }
                else if (UIMelee.nCurPhase == 3)
                {
                    labTime.text = UnitySingleton<DataManager>.Instance.Format(UIMelee.CurrMatchNum == 3 ? 5600118 : 532052, CountDownTime);
                }
                

                if (CountDownTime <= 0)
                {
                    labTime.text = string.Empty;
                    bTimeGo = false;
                    Hide();
                }

            }
        }
    }
}
