using UnityEngine;

/// <summary>A pet skill cell: its icon and name, greyed with the level that opens it until that level is reached.</summary>
public class Item_GenieSkill : MonoBehaviour
{
    /// <summary>A skill of the pet, against the pet's level.</summary>
    public void SetData(GenieSkill skill)
    {
        Show(skill, PlayerManager.Instance.MainPlayer.GenieLevel);
    }

    /// <summary>A skill of a form, against the form's level.</summary>
    public void SetData(uint evoLv, GenieSkill skill, int evoNameIndex)
    {
        Show(skill, evoLv);
    }

    void Show(GenieSkill skill, uint level)
    {
        gameObject.SetActive(true);
        transform.Find("SprIcon").GetComponent<UISprite>().spriteName = skill.Icon;
        transform.Find("LabName").GetComponent<UILabel>().text = DataManager.Instance.GetString(skill.NameIndex);
        bool locked = level < skill.NeedLevel;
        transform.Find("Lock").gameObject.SetActive(locked);
        transform.Find("Lock/LabNeed").GetComponent<UILabel>().text = locked ? DataManager.Instance.Format(9170030, skill.NeedLevel) : string.Empty;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
