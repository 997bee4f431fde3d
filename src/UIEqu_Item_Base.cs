using UnityEngine;

/// <summary>
/// A row of the foundry's lists (type, subtype, recipe): its value, its name from the config entry's
/// Language, hidden when it has no value; a click goes up to the foundry's handler for its list.
/// </summary>
public class UIEqu_Item_Base : MonoBehaviour
{
    public int value;

    protected virtual string ClickHandler
    {
        get { return "_OnClickType"; }
    }

    public void SetData(int value, int index, object data)
    {
        this.value = value;
        name = GetType().Name + "_" + index;
        int language = data is EquFComposetype ? ((EquFComposetype)data).Language : data is EquFUISetting ? ((EquFUISetting)data).Language : data is UISettingChild ? ((UISettingChild)data).Language : 0;
        transform.Find("Label").GetComponent<UILabel>().text = DataManager.Instance.GetString(language);
        gameObject.SetActive(value > 0);
    }

    void OnClick()
    {
        SendMessageUpwards(ClickHandler, this);
    }
}
