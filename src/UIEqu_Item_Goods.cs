/// <summary>A recipe row of the foundry.</summary>
public class UIEqu_Item_Goods : UIEqu_Item_Base
{
    protected override string ClickHandler
    {
        get { return "_OnClickGoods"; }
    }
}
