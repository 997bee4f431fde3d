/*
 * Arena reward window with two tabs, a reward list and a score-level chart. Show always opens on
 * the reward tab and fills the ten cached reward rows from config only on its first call. The
 * score icons are loaded the first time the score tab is chosen. Button clicks arrive by name
 * through _OnClick.
 */
using UnityEngine;


using System.Collections.Generic;
public class UIArena_Reward : MonoBehaviour
{
    bool bInit;
    bool bInitScore;
    bool bInitReward;
    GameObject objReward;
    GameObject objScore;
    UISprite[] sprList = new UISprite[7];
    Item_ArenaReward[] List = new Item_ArenaReward[10];

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < 10; ++i)
        {
            // Rows are cached by path, Reward/Item_Reward1 to Item_Reward10, so the reward config
            // is expected to have at most ten entries.
            List[i] = transform.FindChild("Reward/Item_Reward" + (i + 1)).GetComponent<Item_ArenaReward>();
        }
        objReward = transform.FindChild("Reward").gameObject;
        objScore = transform.FindChild("Score").gameObject;
    }

    void InitScore()
    {
        if (bInitScore)
        {
            return;
        }
        bInitScore = true;
        for (int i = 0; i < 7; ++i)
        {
            sprList[i] = transform.FindChild("Score/Icon" + (i + 1)).GetComponent<UISprite>();
        }
        int count = UnitySingleton<DataManager>.Instance.arenaConfig.arenaLevel.arenaLevelList.Count;
        // Icons are set only when the config has exactly seven levels, and in reverse order: entry
        // 0 goes to Icon7 and entry 6 to Icon1.
        if (7 == count)
        {
            for (int i = 0; i < count; ++i)
            {
                sprList[6 - i].spriteName = UnitySingleton<DataManager>.Instance.arenaConfig.arenaLevel.arenaLevelList[i].icon;
            }
        }
    }

    public void Show()
    {
        Init();
        gameObject.SetActive(true);
        objReward.SetActive(true);
        objScore.SetActive(false);
        if (!bInitReward)
        {
            ArenaRewardSet data = UnitySingleton<DataManager>.Instance.arenaConfig.arenaReward;
            int count = data.arenaRewardList.Count;
            for (int i = 0; i < count; ++i)
            {
                List[i].SetData(data.arenaRewardList[i]);
            }
            bInitReward = true;
        }
    }

    void ShowScore()
    {
        objScore.SetActive(true);
        InitScore();
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Reward":
                objReward.SetActive(true);
                objScore.SetActive(false);
                break;
            case "Btn_Score":
                objReward.SetActive(false);
                ShowScore();
                break;
            case "Btn_Close":
                // Resetting the toggle to the reward button keeps the tab buttons in step with
                // Show, which reopens on the reward tab.
                UIToggle toggle = transform.FindChild("Btn_Reward").GetComponent<UIToggle>();
                toggle.Set(true);
                gameObject.SetActive(false);
                break;
        }
    }
}
