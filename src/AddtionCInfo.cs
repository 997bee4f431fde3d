/// <summary>What the game shows of a property type: the string id of its name.</summary>
public class AddtionCInfo
{
    public int NameIndex;
}
