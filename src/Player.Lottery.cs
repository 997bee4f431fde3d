/// <summary>What the prize draw reads of the player besides its named numbers.</summary>
public partial class Player
{
    /// <summary>The highest floor of the thousand-floor tower passed (the player's number "ThousandOverLayer").</summary>
    public int m_ThousandOverLayer
    {
        get { return GetIntData("ThousandOverLayer"); }
    }
}
