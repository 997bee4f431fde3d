/// <summary>
/// Stand-in for the split preview window (UIUnrealColor.cs, issue 17) until that file is in the build:
/// only the static GoodsData.DescString reads, the goods whose split is shown (null: none). Delete
/// this file when UIUnrealColor.cs comes in.
/// </summary>
public class UIUnrealColor
{
    public static GoodsData goodsData;
}
