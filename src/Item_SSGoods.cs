using UnityEngine;

/// <summary>
/// A divine creature equipment piece's cell: icon, quality frame and intensify level. Of type 0 it only
/// shows (the tip's own cells); of type 1 a click shows the piece's tip in the creature window.
/// </summary>
public class Item_SSGoods : MonoBehaviour
{
    int goodType;
    uint equipID;

    public void myGoodType(int type)
    {
        goodType = type;
    }

    public void SetData(uint id, int goodIndex, int intensifyLevel)
    {
        equipID = id;
        GoodsData gd = GoodsManager.Instance.GetGoods(goodIndex);
        transform.FindChild("SprIcon").GetComponent<UISprite>().spriteName = gd == null ? string.Empty : gd.IconName;
        Helper.SetGoodQualityName(transform.FindChild("sprQuan").GetComponent<UISprite>(), gd == null ? 0 : gd.Quality);
        transform.FindChild("Lab_Lv").GetComponent<UILabel>().text = intensifyLevel > 0 ? "+" + intensifyLevel : string.Empty;
        gameObject.SetActive(true);
    }

    void OnClick()
    {
        if (goodType == 1)
            UIShenShou.ShowEquipTip(equipID);
    }
}
