using UnityEngine;

/// <summary>A property row of the pet's level screen: its name and value.</summary>
public class ItemGeniePro : MonoBehaviour
{
    public void SetData(string name, string value)
    {
        transform.Find("LabName").GetComponent<UILabel>().text = name;
        transform.Find("LabValue").GetComponent<UILabel>().text = value;
    }

    public void SetData(int nameID, string value)
    {
        SetData(DataManager.Instance.GetString(nameID), value);
    }
}
