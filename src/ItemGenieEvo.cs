using UnityEngine;

/// <summary>
/// A form row of the evolution screen: its name and level (or locked), marked when the pet shows as it
/// (Use) and when it is the one shown (Check); a click shows it.
/// </summary>
public class ItemGenieEvo : MonoBehaviour
{
    GenieEvo evo;

    public void SetData(GenieEvo data, uint useID, uint showID)
    {
        evo = data;
        gameObject.SetActive(true);
        DataManager dm = DataManager.Instance;
        transform.Find("LabName").GetComponent<UILabel>().text = dm.GetString(evo.NameIndex);
        refreshMe(useID, showID);
    }

    public void refreshMe(uint useID, uint showID)
    {
        if (evo == null)
            return;
        uint lv = PlayerManager.Instance.MainPlayer.GetGenieEvoLv(evo.ID);
        transform.Find("LabLv").GetComponent<UILabel>().text = lv > 0 ? "Lv." + lv : DataManager.Instance.GetString(9170031);
        transform.Find("Use").gameObject.SetActive(evo.ID == useID);
        SetCheckState(showID);
    }

    public void SetCheckState(uint showID)
    {
        transform.Find("Check").gameObject.SetActive(evo != null && evo.ID == showID);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        if (evo != null)
            UIGenieEvolution.WantShowEvoID = evo.ID;
    }
}
