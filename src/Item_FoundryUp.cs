using UnityEngine;

/// <summary>
/// A place of the foundry for an equipment piece: locked past the recipe's count, empty, or holding a
/// piece (its quality and step). A click on an empty place offers the bag's fitting pieces
/// (UIEquFouPut); on a filled one it takes the piece out.
/// </summary>
public class Item_FoundryUp : MonoBehaviour
{
    public int GoodQuality;
    public int GoodStepLv;
    int pos;
    bool locked;
    Goods goods;

    Item_Good Cell
    {
        get { return transform.Find("Item_Good").GetComponent<Item_Good>(); }
    }

    public void IntPos(int p)
    {
        pos = p;
    }

    public void ShowLock()
    {
        Clear();
        locked = true;
        transform.Find("Lock").gameObject.SetActive(true);
    }

    public void ShowEmpty()
    {
        Clear();
        transform.Find("Lock").gameObject.SetActive(false);
    }

    void Clear()
    {
        goods = null;
        locked = false;
        GoodQuality = 0;
        GoodStepLv = 0;
        Cell.Init(GoodsPosType.OtherDefault, false);
        Cell.ShowEmpty();
    }

    public void SetGoods(Goods gs)
    {
        goods = gs;
        GoodQuality = gs.Data.Quality;
        GoodStepLv = gs.Data.StepLv;
        Cell.Init(GoodsPosType.OtherDefault, false);
        Cell.SetData(gs);
    }

    void OnClick()
    {
        if (locked)
            return;
        if (goods != null)
        {
            UIEquFoundry.DelUpGood(goods.ID);
            ShowEmpty();
            return;
        }
        UIEquFoundry.ShowPutList(PlayerManager.Instance.MainPlayer.GetEqueFoundryList(UIEquFoundry.UpGoodList, UIEquFoundry.CurrChildSetInfo), pos);
    }
}
