/// <summary>
/// The shop window of a screen's own currency. Only what the marks window touches: the shop data the
/// shop was opened with, which closing the marks window clears. Nothing in the build fills it yet.
/// </summary>
public class UIMyOwnShop : UIWindow
{
    public static object ShopData;
}
