/*
 * Fills one row of a ranking list from a TradeLeagueSkillRank entry. Show binds the child widgets
 * once through Init, then writes the rank, player name, family name and kill count into them.
 * Ranks 1 to 3 are drawn as a sprite and other ranks as text, while Hide only deactivates the row.
 */
using UnityEngine;

public class Item_LkftRank : MonoBehaviour {
    UILabel labNum;
    UILabel labRank;
    UILabel labName;
    UISprite iconNum;
    UILabel labTrade;
    /// <summary>
    /// Keeps the child lookups in Init to the first Show; later calls return at once.
    /// </summary>
    bool bInit = false;
    //------------------------------------------------------------
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        iconNum = transform.FindChild("IconNum").GetComponent<UISprite>();
        labRank = transform.FindChild("LabRank").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labTrade = transform.FindChild("LabTrade").GetComponent<UILabel>();
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
    }
    //------------------------------------------------------------
    public void Show(TradeLeagueSkillRank li)
    {
        Init();
        gameObject.SetActive(true);
        // Both rank displays are reset first because a row can be shown again with another entry,
        // and an earlier sprite or number would otherwise stay visible.
        labRank.text = "";
        iconNum.gameObject.SetActive(false);

        switch (li.nRank)
        {
            // Rank 0 shows a localized string instead of a number or sprite.
            case 0:
                labRank.text = UnitySingleton<DataManager>.Instance.GetString(532411);
                break;
            case 1:
                // Ranks 1, 2 and 3 each switch on the shared sprite with their own sprite name and
                // leave the text empty.
                iconNum.spriteName = "fst_font";
                iconNum.gameObject.SetActive(true);
                break;
            case 2:
                iconNum.spriteName = "snd_font";
                iconNum.gameObject.SetActive(true);
                break;
            case 3:
                iconNum.spriteName = "tth_font";
                iconNum.gameObject.SetActive(true);
                break;
            // Any other rank is printed as plain text, so rank 7 shows "7".
            default:
                labRank.text = li.nRank.ToString();
                break;
        }
        labName.text = li.cPlayerName;
        labTrade.text = li.cFamilyName;
        labNum.text = li.nKillNum.ToString();
    }
    //------------------------------------------------------------
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    //------------------------------------------------------------
}
