/// <summary>The named refreshes of windows (UIEvent).</summary>
public enum MyUIEvent
{
    UIEqu_UpdateType,
    UIEqu_UpdateSubType,
    UIEqu_UpdateGoodsList,
    UIEqu_UpdateOneGoods,
}
