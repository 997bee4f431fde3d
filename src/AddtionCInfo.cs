/// <summary>What the game shows of a property type: the string id of its name, whether its value is a
/// float kept in hundredths, whether it shows with "%".</summary>
public class AddtionCInfo
{
    public int NameIndex;
    public int isFloatData;
    public int ShowPercent;
}
