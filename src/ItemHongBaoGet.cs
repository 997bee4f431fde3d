using UnityEngine;

/// <summary>A line of an opened packet: who got how much, the most of it marked.</summary>
public class ItemHongBaoGet : MonoBehaviour
{
    public void SetData(HongBaoGetInfo info)
    {
        gameObject.SetActive(true);
        transform.FindChild("labName").GetComponent<UILabel>().text = info.szName;
        transform.FindChild("labValue").GetComponent<UILabel>().text = info.value.ToString();
        transform.FindChild("best").gameObject.SetActive(info.IsBest);
    }
}
