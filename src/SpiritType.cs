/// <summary>The kinds of soul material (GoodsData.SpiritType) that Player.HaveSpirit looks for.</summary>
public enum SpiritType
{
    None = 0,
    RideSpirit = 1,
}
