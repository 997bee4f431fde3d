/*
 * Shows one of the player's mercenaries, looked up by hero ID, with icon, level, race and
 * position, and a background colored by quality. Clicking it copies the icon and hero ID into the
 * team slot at UIMercenaryTeam.WantArenaMerNum and sets bSelectOver. A slot must therefore have
 * been picked through Item_ArenaMer first.
 */
using UnityEngine;

public class Item_PlayerMer : MonoBehaviour {
    bool bInit;
    HeroInfo TheHeroInfo;

    UISprite SprIcon;
    UILabel LabLv;
    UILabel LabName;
    UILabel LabState;
    UISprite Bg_Quality;

    void Init()
    {
        if (bInit) { return; }
        bInit = true;
       
        SprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        LabLv = transform.FindChild("LabLv").GetComponent<UILabel>();
        LabName = transform.FindChild("LabName").GetComponent<UILabel>();
        LabState = transform.FindChild("LabState").GetComponent<UILabel>();
        Bg_Quality = transform.FindChild("Bg_Quality").GetComponent<UISprite>();
    }

    public void SetData(int HeroID,int lv)
    {
        Init();

        TheHeroInfo = UnitySingleton<DataManager>.Instance.GetYBByID(HeroID);

        SprIcon.spriteName = TheHeroInfo.HeroIcon;
        LabLv.text = "lv:" + lv;
        LabName.text = UnitySingleton<DataManager>.Instance.GetString(TheHeroInfo.nameIndex);
        // The state label combines race and position in the form race(position).
        LabState.text = UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_Race[TheHeroInfo.type]) + "(" + UnitySingleton<DataManager>.Instance.GetString(UIArena_Mercenary.Mer_Position[TheHeroInfo.Position]) + ")";
        Bg_Quality.color = GetColorByQuality(TheHeroInfo.quality);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Quality 1 to 5 maps to blue, purple, orange, red and magenta; any other value logs an error
    /// and returns white.
    /// </summary>
    Color GetColorByQuality(int Quality)
    {
        switch (Quality)
        {
            case 1:
                return Color.blue;
            case 2:
                return new Color(0.5f, 0, 1);
            case 3:
                return new Color(1f, 0.5f, 0);
            case 4:
                return Color.red;
            case 5:
                return new Color(1, 0, 1);
            default:
                Debug.LogError("没有找到对应品质");
                return Color.white;
        }
    }

    void OnClick()
    {
        // Uses the sprite name already on SprIcon, which SetData took from the hero's icon.
        UIMercenaryTeam.Item_ArenaMers[UIMercenaryTeam.WantArenaMerNum].SetData(SprIcon.spriteName, TheHeroInfo.heroID);
        UIMercenaryTeam.bSelectOver = true;

    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    
}
