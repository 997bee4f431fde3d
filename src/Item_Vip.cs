using UnityEngine;

/// <summary>One privilege line of a VIP level or card.</summary>
public class Item_Vip : MonoBehaviour
{
    public void Show(string text)
    {
        gameObject.SetActive(true);
        transform.FindChild("Label").GetComponent<UILabel>().text = text;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
