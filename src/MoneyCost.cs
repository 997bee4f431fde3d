/// <summary>A price: the money kind (EMoneyList) and how much.</summary>
public class MoneyCost
{
    [Member(0)]
    public int costType;
    [Member(1)]
    public int costValue;
}
