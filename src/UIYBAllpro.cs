/*
 * Shows three totals summed over every hero in the main player's dicYBHeros, each hero taken at
 * its current level. Show runs Init and recomputes the totals. It then stops the spring, zeroes
 * the clip offset and resets the scroll view, so the panel opens from its start. The three
 * Item_YBExPro rows receive hp, attack and defence in that order.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIYBAllpro : MonoBehaviour {

    UIPanel myPanel;
    UIScrollView myScrollView;
    SpringPanel sprPanel;
    UILabel labExplain;
    Dictionary<int, YBHeroClientData> dic;
    bool bInit = false;
    Item_YBExPro[] items = new Item_YBExPro[3];
    int hp = 0;
    int atk = 0;
    int defence = 0;

    public void Show()
    {
        Init();
        SetData();
        sprPanel.enabled = false;
        myPanel.clipOffset = Vector2.zero;
        myScrollView.ResetPosition();
        gameObject.SetActive(true);
    }

    void Init()
    {
        if (bInit)return;
        bInit = true;
        myPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        myScrollView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        sprPanel = transform.FindChild("Panel").GetComponent<SpringPanel>();
        for (int i = 0; i < 3; i++)
        {
            items[i] = transform.FindChild("Panel/Grid/Item_pro" + (i + 1)).GetComponent<Item_YBExPro>();
        }
        labExplain = transform.FindChild("Panel/Grid/labExpl").GetComponent<UILabel>();
    }


    void SetData()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // The totals are fields that the loop adds into, so they must be zeroed on every call or
        // repeated opens would keep growing.
        hp = 0;
        atk = 0;
        defence = 0;
        /***设置英将 全主属性数值***/
        dic = player.myPlayerYBSystem.dicYBHeros;
        // With no heroes, every row shows 0 instead of running the loop.
        if(dic.Count==0)
        {
            for (int i = 0; i < 3;i ++ )
            {
                items[i].SetShowAllPro(0);
            }
        }
        else
        {
            foreach(int heroId in dic.Keys)
            {
                int lv = player.GetPlayerYBLevelByHeroID(heroId);
                // A hero at level 0 is counted with its level-1 values.
                if (lv == 0)lv++;
                // heroLevelPorps is read by position: index 0 adds to hp, attack takes the larger
                // of indexes 1 and 2, and defence takes the larger of 3 and 4. For example, values
                // 10 and 14 at indexes 1 and 2 add 14 to atk.
                HeroLevelInfo info = UnitySingleton<DataManager>.Instance.GetYBByID(heroId).GetHeroLevelInfoByLv(lv);
				//hp
                hp += info.heroLevelPorps[0].PorpValue;
				//atk
				atk += (info.heroLevelPorps[1].PorpValue<=info.heroLevelPorps[2].PorpValue ?info.heroLevelPorps[2].PorpValue :info.heroLevelPorps[1].PorpValue);
				//def
				defence += (info.heroLevelPorps[3].PorpValue<=info.heroLevelPorps[4].PorpValue ? info.heroLevelPorps[4].PorpValue : info.heroLevelPorps[3].PorpValue);
            }
            items[0].SetShowAllPro(hp);
            items[1].SetShowAllPro(atk);
            items[2].SetShowAllPro(defence);
        }
        labExplain.text = UnitySingleton<DataManager>.Instance.GetString(5500550);

        player = null;
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }


}
