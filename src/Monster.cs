/// <summary>A monster or NPC on the map; GraphicsID is its model.</summary>
public class Monster : Role
{
    public int GraphicsID;
}
