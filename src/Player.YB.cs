/// <summary>The player's heroes (YB).</summary>
public partial class Player
{
    public PlayerYBSystem myPlayerYBSystem = new PlayerYBSystem();
}
