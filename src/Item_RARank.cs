/*
 * Fills one leaderboard row from a MyRECRankI: it makes the row visible, then writes rank, name
 * and value into its child labels LabRank, LabName and LabNum, and Hide turns it off again.
 */
using UnityEngine;

/// <summary>One row of the live leaderboard: rank, name and amount.</summary>
public class Item_RARank : MonoBehaviour
{
    public void SetData(MyRECRankI info)
    {
        gameObject.SetActive(true);
        transform.FindChild("LabRank").GetComponent<UILabel>().text = info.rank.ToString();
        transform.FindChild("LabName").GetComponent<UILabel>().text = info.szName;
        transform.FindChild("LabNum").GetComponent<UILabel>().text = info.nValue.ToString();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
