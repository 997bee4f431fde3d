/*
 * Top bar of an arena match, showing names, scores, levels, class icons and HP bars for the main
 * player and one opponent, plus a match timer and a start countdown. Show opens the bottom arena
 * panel, closes the common windows and fills the bar, and Hide closes that panel again.
 * FixedUpdate runs the countdown while the static bstartCountdown is set. When the countdown ends,
 * it enables the player's skills and movement, sends the begin message and sets bstartGame, after
 * which the HP bars and the timer update each tick. Setting the static bRefreshData makes the next
 * tick reload the data.
 */
using UnityEngine;
using System.Collections;

public class UIArena_Top : UIWindow
{
    bool bInit;
    Player other = new Player();
    UILabel labTime;
    UILabel labName;
    UILabel labName1;
    UILabel labScore;
    UILabel labScore1;
    UILabel labLvl;
    UILabel labLvl1;
    TweenScale ts;
    UISprite sprOcc;
    UISprite sprOcc1;
    UISprite sprLvl;
    UISprite sprLvl1;
    UISprite sprHp;
    UISprite sprHp1;
    UISprite sprCountdown;
    /// <summary>
    /// Counts the countdown steps down from 5, and is reset to 5 when a countdown ends so the next
    /// one starts fresh.
    /// </summary>
    float countdownTime = 5f;
    float gameTime = 0;
    /// <summary>
    /// Seconds left until the next countdown step; updatetime1 does the same job for the match
    /// timer.
    /// </summary>
    float updatetiem = 1;
    float updatetime1 = 1;
    bool bstartGame = false;
    /// <summary>
    /// Static, so it is shared by all instances; this class only clears it, when the countdown
    /// finishes.
    /// </summary>
    public static bool bstartCountdown = false;//开始倒计时

    public static bool bRefreshData = false;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTime = transform.FindChild("LabelTime").GetComponent<UILabel>();
        ts = transform.FindChild("bg_Countdown").GetComponent<TweenScale>();
        sprCountdown = transform.FindChild("bg_Countdown").GetComponent<UISprite>();

        labName = transform.FindChild("Player/LabelName").GetComponent<UILabel>();
        labScore = transform.FindChild("Player/LabScore").GetComponent<UILabel>();
        labLvl = transform.FindChild("Player/LabLvl").GetComponent<UILabel>();
        sprOcc = transform.FindChild("Player/IconOcc").GetComponent<UISprite>();
        sprLvl = transform.FindChild("Player/IconLvl").GetComponent<UISprite>();
        sprHp = transform.FindChild("Player/hp").GetComponent<UISprite>();


        labName1 = transform.FindChild("Other/LabelName").GetComponent<UILabel>();
        labScore1 = transform.FindChild("Other/LabScore").GetComponent<UILabel>();
        labLvl1 = transform.FindChild("Other/LabLvl").GetComponent<UILabel>();
        sprOcc1 = transform.FindChild("Other/IconOcc").GetComponent<UISprite>();
        sprLvl1 = transform.FindChild("Other/IconLvl").GetComponent<UISprite>();
        sprHp1 = transform.FindChild("Other/hp").GetComponent<UISprite>();
    }


    public override void Show()
    {
        Init();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArena_Bottom);
        UnitySingleton<UIManager>.Instance.CloseAllCommon(false);
        SetData();
        base.Show();
    }

    public void SetData()
    {
        MSGS2C_NEWARENA_SUFFERINFO suffererInfo = UnitySingleton<DataManager>.Instance.arenaSufferInfo;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // Each refresh restarts the match clock at 300 seconds and clears any countdown sprite.
        gameTime = 300f;
        sprCountdown.spriteName = string.Empty;
        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)gameTime, 2);//竞技场需要显示更多分割位时间
        labName.text = player.DisName;//玩家信息
        labLvl.text = Helper.SupremeLvDaiLv((uint)player.byLevel);
        labScore.text = UnitySingleton<DataManager>.Instance.arenaRankInfo.score.ToString();
        sprHp.fillAmount = 1;
        sprOcc.spriteName = Occupation.GetIcon(player.byOccupation);
        // The rank icon comes from score and rank, taken from arenaRankInfo for the player and
        // from the suffer info for the opponent.
        sprLvl.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(UnitySingleton<DataManager>.Instance.arenaRankInfo.score, UnitySingleton<DataManager>.Instance.arenaRankInfo.rank);
        labName1.text = suffererInfo.name;//敌人信息
        labScore1.text = suffererInfo.score.ToString();
        labLvl1.text = Helper.SupremeLvDaiLv((uint)suffererInfo.lvl);
        sprHp1.fillAmount = 1;
        sprOcc1.spriteName = Occupation.GetIcon(suffererInfo.occ);
        sprLvl1.spriteName = UnitySingleton<DataManager>.Instance.GetArenaLevelIcon(suffererInfo.score, suffererInfo.rank);
        suffererInfo = null;
        player = null;
    }
    public override void Hide()
    {
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArena_Bottom);
        base.Hide();
    }
    private void UpdateHP()
    {
        // other starts as a new Player, which (on no GameObject) counts as null, so the search runs until an opponent is found.
        // If several players exist, the last non-main one in the list wins.
        if (other == null)
        {
            System.Collections.Generic.List<Player> list = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();
            for (int i = 0; i < list.Count; i++)
			{
                if (list[i].ID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    other = list[i];
                }
			}  
        }
        else
        {
            // The opponent's bar is filled only once one has been found, starting from the tick
            // after the search.
            sprHp1.fillAmount = other.curHpBarValue();
        }
        sprHp.fillAmount = UnitySingleton<PlayerManager>.Instance.MainPlayer.curHpBarValue();
    }
    private void UpdateCountdown()
    {
        if (bstartCountdown)
        {
            // updatetiem is exactly 1 only before the first decrement, so with countdownTime at 5
            // this shows the first step and starts the sound once per countdown.
            if (countdownTime >= 5f && updatetiem == 1.0f)
            {
                ShowCountdownTime((int)countdownTime);
                StartCoroutine(PlaySound());
            }
            updatetiem -= Time.deltaTime;
            // Each step waits for updatetiem to drop from 1 to below 0.01, about one second of
            // ticks; five steps take the count from 5 to 0.
            if (updatetiem < 0.01f)
            {
                updatetiem = 1;
                countdownTime--;
                if (countdownTime > 0)
                {
                    ShowCountdownTime((int)countdownTime);
                }
                else
                {
                    sprCountdown.spriteName = string.Empty;
                    bstartCountdown = false;
                    countdownTime = 5f;
                    bstartGame = true;
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_NEWARENA_BEGIN>();
                }
            }
        }
    }
    private void ShowCountdownTime(int time)
    {
        string sprStr = string.Empty;
        // Values 5 to 1 map to the three, two, one, ready and go sprites; any other value leaves
        // the sprite name empty.
        switch (time)
        {
            case 5:
                sprStr = "three_font";
                break;
            case 4:
                sprStr = "two_font";
                break;
            case 3:
                sprStr = "one_font";
                break;
            case 2:
                sprStr = "ready_font";
                break;
            case 1:
                sprStr = "go_font";
                break;
        }
        sprCountdown.spriteName = sprStr;
        sprCountdown.MakePixelPerfect();
        // Replaying the scale tween from its start animates each new step.
        ts.ResetToBeginning();
        ts.enabled = true;
    }
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(2.5f);
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(25, false);
    }

    private void UpdateGameTime()
    {
        // Once gameTime drops below zero, the timer stops changing.
        if (gameTime < 0)
        {
            return;
        }
        updatetime1 -= Time.deltaTime;
        // Decrements once per second of accumulated ticks, e.g. 300 becomes 299 after the first
        // second.
        if (updatetime1 < 0.01f)
        {
            updatetime1 = 1;
            gameTime--;
            labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)gameTime, 2);
        }
    }

	/// <summary>
	/// Runs in FixedUpdate, so Time.deltaTime here is the fixed timestep, and the countdown and
	/// timer advance per physics tick.
	/// </summary>
	void FixedUpdate () {
        UpdateCountdown();
        if (bstartGame)
        {
            UpdateHP();
            UpdateGameTime();
        }
        if (bRefreshData)
        {
            SetData();
            bRefreshData = false;
        }
	}
}
