/// <summary>A subtype row of the foundry; a click opens or closes its recipes.</summary>
public class UIEqu_Item_SubType : UIEqu_Item_Base
{
    protected override string ClickHandler
    {
        get { return "_OnClickSubType"; }
    }
}
