/*
 * A selectable goods cell for the decompose screen: it draws one goods and a choice mark, but the
 * selection itself lives in UIMoyinFJ's static list, keyed by goods ID. A click toggles that ID in
 * or out of the list and sets UIMoyinFJ.IsRefreshCurrency, so the panel redraws its currency total
 * on its next FixedUpdate.
 */
using UnityEngine;

public class Item_myMoyinFJ : MonoBehaviour
{
    private uint CurID = 0;
    private bool bInit = false;
    Item_Good goods = new Item_Good();
    GameObject objChose;
    private Goods curgds;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        goods = transform.FindChild("Item_goods").GetComponent<Item_Good>();
        objChose = transform.FindChild("Choice").gameObject;
        objChose.SetActive(false);
    }

    public void Init(GoodsPosType iType, int EquipPos, bool bClick = false)
    {
        InitComponent();
        goods.Init(iType, EquipPos, bClick);
    }

    public void SetData(Goods gds)
    {
        InitComponent();
        curgds = gds;
        CurID = gds.ID;

        goods.SetData(gds);
        UpdateChoiceState();
        gameObject.SetActive(true);
    }

    public void UpdateChoiceState()
    {
        InitComponent();
        // Reads the shared list again, so the mark follows any rebuild of the selection by
        // UIMoyinFJ.
        objChose.SetActive(UIMoyinFJ.HaveThisGoodID(CurID));
    }

    public void ShowEmpty()
    {
        InitComponent();
        // ID 0 marks the cell as empty; OnClick ignores empty cells.
        CurID = 0;
        objChose.SetActive(UIMoyinFJ.HaveThisGoodID(CurID));
        goods.ShowEmpty();
    }


    public void OnClick()
    {
        InitComponent();

        if (CurID != 0)
        {
            if (UIMoyinFJ.HaveThisGoodID(CurID))
            {
                UIMoyinFJ.DeleteThisGoods(CurID, curgds);
            }
            else
            {
                UIMoyinFJ.AddThisGoods(CurID, curgds);
            }


            objChose.SetActive(UIMoyinFJ.HaveThisGoodID(CurID));

            UIMoyinFJ.IsRefreshCurrency = true;
        }
    }
}
