/*
 * Shows one mercenary boss entry with icon, level, name and race, and tracks whether its daily
 * time window is open. SetData fills the labels. For time-limited entries it also compares server
 * UTC time with the window, and inside the window UpdateAwayTime runs every second to show the
 * minutes left and closes the entry when they reach zero. Clicking writes this entry into
 * UIArena_Mercenary's static selection, and SetCheck marks the entry whose room matches that
 * selection.
 */
using UnityEngine;

public class Item_MerBoss : MonoBehaviour
{
    bool bInit;
    HeroRoom TheHeroRoom;

    UISprite SprIcon;
    UILabel LabLv;
    UILabel LabName;
    UILabel LabState;
    UILabel Lab_Appear;
    UILabel Lab_DisAppear;
    GameObject ObjCheck;
    UISprite ObjDeath;

    bool bLimit;
    int AwayMin;

    public bool bOpen;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        SprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        LabLv = transform.FindChild("LabLv").GetComponent<UILabel>();
        LabName = transform.FindChild("LabName").GetComponent<UILabel>();
        LabState = transform.FindChild("LabState").GetComponent<UILabel>();
        Lab_Appear = transform.FindChild("Lab_Appear").GetComponent<UILabel>();
        Lab_DisAppear = transform.FindChild("Lab_DisAppear").GetComponent<UILabel>();
        ObjCheck = transform.FindChild("ObjCheck").gameObject;
        ObjDeath = transform.FindChild("ObjDeath").GetComponent<UISprite>();
    }

    public void SetData(HeroRoom ThatHeroRoom)
    {
        Init();

        TheHeroRoom = ThatHeroRoom;

        SprIcon.spriteName = TheHeroRoom.Icon;
        LabLv.text = "Lv" + TheHeroRoom.Lv;
        LabName.text = UnitySingleton<DataManager>.Instance.GetString(ThatHeroRoom.Name);
        LabState.text = UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_Race[ThatHeroRoom.Type]);
        SetCheck();
        ObjDeath.gameObject.SetActive(false);
        if (ThatHeroRoom.IsTimeLimit == 1)
        {
            System.DateTime currenttime = Helper.GetServerUTCTime();
            // Open means at or after StartHour:StartMin and before EndHour:EndMin, compared by
            // hour first and then by minute; e.g. with a 12:00–14:00 window, 13:05 is open and
            // 14:00 is not.
            if (currenttime.Hour > ThatHeroRoom.StartHour ||
                (currenttime.Hour == ThatHeroRoom.StartHour && currenttime.Minute >= ThatHeroRoom.StartMin))
            {
                if (currenttime.Hour < ThatHeroRoom.EndHour ||
                (currenttime.Hour == ThatHeroRoom.EndHour && currenttime.Minute < ThatHeroRoom.EndMin))
                {
                    bOpen = true;
                    // Starts the per-second countdown at once; Hide cancels it, and it cancels
                    // itself when the gap reaches zero.
                    InvokeRepeating("UpdateAwayTime", 0.0f, 1.0f);
                    Lab_Appear.gameObject.SetActive(false);
                    Lab_DisAppear.gameObject.SetActive(true);
                    gameObject.SetActive(true);
                    return;
                }
            }

            // Outside the window, shows the start time with each part padded to two digits, e.g. 9
            // and 5 become 09 and 05.
            Lab_Appear.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701207), ThatHeroRoom.StartHour.ToString("00"), ThatHeroRoom.StartMin.ToString("00"));
            Lab_Appear.gameObject.SetActive(true);
            Lab_DisAppear.gameObject.SetActive(false);
        }
        else
        {
            Lab_Appear.gameObject.SetActive(false);
            Lab_DisAppear.gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    void UpdateAwayTime()
    {
        Init();

        System.DateTime currenttime = Helper.GetServerUTCTime();
        AwayMin = GetGapMin(currenttime.Hour, currenttime.Minute, TheHeroRoom.EndHour, TheHeroRoom.EndMin);
        Lab_DisAppear.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701208), AwayMin / 60, AwayMin % 60);
        // A gap of zero or less means the end time has been reached or passed, e.g. 10:31 against
        // an end of 10:30 gives -1.
        if (AwayMin <= 0)
        {
            bOpen = false;
            Lab_Appear.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(5701207), TheHeroRoom.StartHour.ToString("00"), TheHeroRoom.StartMin.ToString("00"));
            Lab_Appear.gameObject.SetActive(true);
            Lab_DisAppear.gameObject.SetActive(false);
            CancelInvoke("UpdateAwayTime");
        }
    }

    public int GetGapMin(int Hn, int Mn, int He, int Me)
    {
        // A negative hour gap wraps by 24 hours; e.g. now 22:30 and end 01:15 give GapH 3 and
        // 3*60+15-30 = 165 minutes, shown as 2 hours and 45 minutes.
        int GapH = He - Hn >= 0 ? He - Hn : (He - Hn) + 24;
        return GapH * 60 + Me - Mn;
    }

    public void SetCheck()
    {
        Init();
        ObjCheck.SetActive(TheHeroRoom == UIArena_Mercenary.ShowMerBoss);
    }

    void OnClick()
    {
        UIArena_Mercenary.ShowMerBoss = TheHeroRoom;
        UIArena_Mercenary.ShowMerBossItem = this;
        UIArena_Mercenary.bSelect = true;
    }

    public void Hide()
    {
        CancelInvoke("UpdateAwayTime");
        gameObject.SetActive(false);
    }
}
