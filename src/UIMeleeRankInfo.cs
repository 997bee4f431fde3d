/*
 * Side panel for a melee event. It shows either a score ranking or round text with a box
 * countdown, chosen by UIMelee.nCurPhase and the current scene type. Most state is static, so
 * other code can push data while the panel is hidden. s_rankData holds the latest ranking,
 * bRefresh and bRefreshPhaseInfo ask the next FixedUpdate to redraw, and RefreshBoxTime stores a
 * countdown with its receive time. SetRewardTime subtracts the time spent waiting and starts the
 * countdown, which FixedUpdate lowers once a second while bTimeGo is set.
 */
using UnityEngine;
using System.Text;

public class UIMeleeRankInfo : MonoBehaviour
{
    UILabel m_labName;
    UILabel m_labTop;
    UILabel m_labCenter;
    UILabel m_labBottom;
    Transform m_tfState;
    TweenPosition m_tweenPos;
    

    bool m_bInit = false;

    /// <summary>
    /// Latest ranking message; SetRankInfo reads it and shows a placeholder line when it is null or
    /// has no entries.
    /// </summary>
    public static MSGS2C_OCCUPATION_MELEE_RANK s_rankData;

    /// <summary>
    /// Time left until the next countdown tick.
    /// </summary>
    private float m_fTime = 1.0f;
    /// <summary>
    /// Remaining countdown seconds; -1 replaces the countdown with a fixed text and stops ticking.
    /// </summary>
    static int s_nBoxRefreshTime = 0;
    public static bool bRefresh = false;
    public static bool bRefreshPhaseInfo = false;
    /// <summary>
    /// Static, so RefreshBoxTime can turn it on from anywhere; Hide turns it off.
    /// </summary>
    static bool bTimeGo = false;
    /// <summary>
    /// UTC time of the last RefreshBoxTime call. A nonzero value tells SetRewardTime to subtract
    /// the seconds that passed before the panel drew. It is reset to 0 once subtracted or once the
    /// countdown ticks, so no second is taken off twice.
    /// </summary>
    static long s_nLastReceiveTime = 0;
    /// <summary>
    /// 1 and 0 are the two slide positions; CheckState flips between them.
    /// </summary>
    int cur_state = 1;

    void Init()
    {
        if (m_bInit)
        {
            return;
        }

        m_bInit = true;
        m_labName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        m_labTop = transform.FindChild("Lab_Top").GetComponent<UILabel>();
        m_labCenter = transform.FindChild("Lab_Center").GetComponent<UILabel>();
        m_labBottom = transform.FindChild("Lab_Bottom").GetComponent<UILabel>();
        m_tfState = transform.FindChild("Btn_Shou/bg");
        m_tweenPos = transform.GetComponent<TweenPosition>();
    }

    public void Show()
    {
        Init();
        SetData(UIMelee.nCurPhase);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        bTimeGo = false;
    }

    /// <summary>
    /// Phase 1 shows the ranking and phase 2 shows round text with the countdown. Phase 3 shows the
    /// ranking in the MELEE1 scene and round text otherwise. Any other phase changes nothing.
    /// </summary>
    public void SetData(int nPhase)
    {
        switch (nPhase)
        {
            case 1:                
                SetRankInfo();
                break;              
            case 2:
                SetSecondPhaseInfo();
                SetRewardTime();
                break;
            case 3:              
                if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1)
                     SetRankInfo();
				else {
                    SetThirdPhaseInfo();
                    SetRewardTime();
                }
                break;              
        }
    }

    void SetRewardTime()
    {
        if (s_nBoxRefreshTime == -1)
        {
            m_labBottom.text = DataManager.Instance.GetString(5600256);
            return;
        }
        int nDiffTime = 0;
        // E.g. RefreshBoxTime(60) at UTC 1000 and a redraw at 1004 gives 56. The stored time is
        // then cleared so a second redraw does not subtract again.
        if (s_nLastReceiveTime != 0)
        {
            nDiffTime = (int)(Helper.GetUTCTime() - s_nLastReceiveTime);
            s_nBoxRefreshTime -= nDiffTime;
            s_nLastReceiveTime = 0;
        }

        // A long wait can push the count below zero, so it is clamped to 0.
        if (s_nBoxRefreshTime < 0)
            s_nBoxRefreshTime = 0;

        m_labCenter.text = DataManager.Instance.GetString(5600112);
        m_labBottom.text = DataManager.Instance.Format(5600115, s_nBoxRefreshTime);
        bTimeGo = true;
    }

    void SetPhaseInfo()
    {
        // Skips the cases that show the ranking instead, matching SetData.
        if (UIMelee.nCurPhase == 1 || (UIMelee.nCurPhase == 3 && SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MSERVER_MELEE1))
            return;

        // Round 0 leaves the top label as it was. Rounds 1 to 7 append one line under the phase
        // heading, each with its own numbers or text, while round 8 replaces the heading entirely.
        if (UIMelee.s_nRound != 0)
        {
            m_labTop.text = DataManager.Instance.Format(5600111, UIMelee.nCurPhase) + "\n";
            switch (UIMelee.s_nRound)
            {
                case 1:
                    m_labTop.text += DataManager.Instance.Format(5600135, 8, 4);
                    break;
                case 2:
                    m_labTop.text += DataManager.Instance.Format(5600135, 4, 2);
                    break;
                case 3:
                    m_labTop.text += DataManager.Instance.Format(5600135, 2, 1);
                    break;
                case 4:
                    m_labTop.text += DataManager.Instance.Format(5600135, 6, 2);
                    break;
                case 5:
                    m_labTop.text += DataManager.Instance.GetString(5600251);
                    break;
                case 6:
                    m_labTop.text += DataManager.Instance.GetString(5600251);
                    break;
                case 7:
                    m_labTop.text += DataManager.Instance.GetString(5600252);
                    break;
                case 8:
                    m_labTop.text = DataManager.Instance.GetString(5600253);
                    break;
            }
        }
        // Localized strings carry a literal backslash-n, which this turns into a real line break.
        m_labTop.text = m_labTop.text.Replace("\\n", "\n");
    }

    void SetRankInfo()
    {
        m_labName.text = DataManager.Instance.GetString(5600113);
        if (UIMelee.nCurPhase == 3)
            m_labBottom.text = DataManager.Instance.GetString(5600140);
        else
            m_labBottom.text = DataManager.Instance.GetString(5600110);

        string strSelfScore = string.Empty;
        string strSelfRank = string.Empty;
        m_labTop.text = string.Empty;

        // The first three entries become the top lines, and the array is also searched for the
        // main player's entry.
        if (s_rankData != null && s_rankData.num != 0)
        {
            MeleeRankInfo info = null;
            for (int i = 0; i < s_rankData.data.Length; ++i)
            {
                info = s_rankData.data[i];
                if (i < 3)
                {
                    if (m_labTop.text.Length != 0)
                        m_labTop.text += "\n";
                    m_labTop.text += DataManager.Instance.Format(5600107, i + 1, info.strRoleName, info.nScore).Replace("\\n", "\n");
                }

                // Needs a main player; the match is by player id.
                if (info.nPlayerID == PlayerManager.Instance.MainPlayer.ID)
                {
                    strSelfScore = info.nScore.ToString();
                    strSelfRank = info.nRank.ToString();
                }

                // Stops once the top three are written and the player's own entry is found, e.g.
                // an own entry at index 1 ends the loop at index 3. If it is never found, the loop
                // runs to the end and the rank and score show empty.
                if (i > 2 && !string.IsNullOrEmpty(strSelfScore) && !string.IsNullOrEmpty(strSelfRank))
                    break;
            }
        }
        else
        {
            m_labTop.text = DataManager.Instance.GetString(5600117);
        }

        m_labCenter.text = DataManager.Instance.Format(5600108, strSelfRank) + "\n";
        m_labCenter.text += DataManager.Instance.Format(5600109, strSelfScore).Replace("\\n", "\n");
    }

    void SetSecondPhaseInfo()
    {
        m_labName.text = DataManager.Instance.GetString(5600114);
        SetPhaseInfo();
    }

    void SetThirdPhaseInfo()
    {
        m_labName.text = DataManager.Instance.GetString(5600114);
        SetPhaseInfo();
    }

    public void CheckState()
    {
        // Going to 1 rotates the arrow to -90 degrees and slides the panel to x 145; going to 0
        // rotates it to 90 and slides to x -145.
        if (cur_state == 0)
        {
            cur_state = 1;
            m_tfState.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
            SetTpPos();
        }
        else
        {
            cur_state = 0;
            m_tfState.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            SetTpPos();
        }
    }

    void SetTpPos()
    {
        // The tween starts from the current position, so a toggle during a slide continues from
        // wherever the panel is.
        m_tweenPos.from = gameObject.transform.localPosition;
        m_tweenPos.to = (cur_state == 0) ? new Vector3(-145.0f, 130.0f, 0) : new Vector3(145.0f, 130.0f, 0);
        m_tweenPos.duration = 1.0f;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.PlayForward();
    }

    /// <summary>
    /// Runs each fixed step while bTimeGo is set, subtracting the fixed step and lowering the count
    /// by one each time a full second has passed.
    /// </summary>
    void UpdateTreasureBoxTime()
    {
        if (s_nBoxRefreshTime == -1)
        {
            bTimeGo = false;
            m_labBottom.text = DataManager.Instance.GetString(5600256);
            return;
        }

        m_fTime -= Time.fixedDeltaTime;
        if (m_fTime <= 0.0001f)
        {
            m_fTime = 1.0f;
            // Clearing the receive time keeps SetRewardTime from subtracting seconds the countdown
            // has already counted.
            s_nLastReceiveTime = 0;
            --s_nBoxRefreshTime;

            // At zero the countdown stops and the label shows 0.
            if (s_nBoxRefreshTime <= 0)
            {
                bTimeGo = false;
                s_nBoxRefreshTime = 0;
            }

            m_labBottom.text = DataManager.Instance.Format(5600115, s_nBoxRefreshTime);
        }      
    }

    void FixedUpdate()
    {
        // FixedUpdate runs only while the panel is active, so flags set while it is hidden wait
        // until it is shown. A full refresh comes before the phase text and the countdown tick.
        if (bRefresh)
        {
            bRefresh = false;
            SetData(UIMelee.nCurPhase);
        }

        if (bRefreshPhaseInfo)
        {
            bRefreshPhaseInfo = false;
            SetPhaseInfo();
        }

        if(bTimeGo)
            UpdateTreasureBoxTime();
    }

    /// <summary>
    /// Can be called while the panel is hidden; the next SetRewardTime takes off the seconds that
    /// passed since this call.
    /// </summary>
    public static void RefreshBoxTime(int nTime)
    {
        s_nLastReceiveTime = Helper.GetUTCTime();
        s_nBoxRefreshTime = nTime;
        bTimeGo = true;
    }
}
