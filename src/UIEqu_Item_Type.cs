/// <summary>A compose type row of the foundry.</summary>
public class UIEqu_Item_Type : UIEqu_Item_Base
{
}
