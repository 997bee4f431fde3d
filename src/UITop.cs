using UnityEngine;

/// <summary>
/// The top bar of a copy. Entering the hero room after its challenge was sent (bHeroRoomCountDown)
/// counts the fight in as the arena's match header does (three, two, one, ready, go: a step a
/// second); the player's skills stay off (UIManager.bHideHeroRoomSkill) until it ends.
/// </summary>
public class UITop : UIWindow
{
    public static bool bHeroRoomCountDown = false;

    static readonly string[] countdown = { "three_font", "two_font", "one_font", "ready_font", "go_font" };
    UISprite sprCountdown;
    int step = -1;
    float stepTime;

    public override void Show()
    {
        sprCountdown = transform.Find("bg_Countdown").GetComponent<UISprite>();
        if (bHeroRoomCountDown)
        {
            bHeroRoomCountDown = false;
            step = 0;
            stepTime = 1f;
            sprCountdown.spriteName = countdown[0];
        }
        base.Show();
    }

    void FixedUpdate()
    {
        if (step < 0)
            return;
        stepTime -= Time.deltaTime;
        if (stepTime > 0.01f)
            return;
        stepTime = 1f;
        if (++step < countdown.Length)
        {
            sprCountdown.spriteName = countdown[step];
            return;
        }
        step = -1;
        sprCountdown.spriteName = string.Empty;
        UIManager.bHideHeroRoomSkill = false;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
    }
}
