// Stand-ins, for issue 4's files, of first-commit classes that later issues bring into the build:
// only the members the main screen and the shared widgets use, with no behaviour of their own. The
// issue that takes a class's file out of its Compile Remove group deletes that class here (the comment
// on each names the file and the issue).
using UnityEngine;

/// <summary>UIMoyinSystem.cs (issue 7).</summary>
public class UIMoyinSystem : MonoBehaviour
{
    public static bool bRefreshOpenMyQH = false;
}

/// <summary>UIPsychicSystem.cs (issue 8).</summary>
public class UIPsychicSystem : MonoBehaviour
{
    public static DevilSealed[] s_arrDvilSealed = new DevilSealed[0];
}

/// <summary>UIPsychicPackage.cs (issue 8).</summary>
public class UIPsychicPackage : MonoBehaviour
{
    public static bool bCloseUI = false;
}

/// <summary>UIPsychicDecompose.cs (issue 8).</summary>
public class UIPsychicDecompose : MonoBehaviour
{
    public static int GetSelectCurrencyByType(int nType)
    {
        return 0;
    }
}

/// <summary>Item_PsychicCurrency.cs (issue 8).</summary>
public class Item_PsychicCurrency : MonoBehaviour
{
    public void SetData(int nCur, int nAdd, string strIconName)
    {
    }
}

/// <summary>UIBattle_TInfo.cs (issue 12).</summary>
public class UIBattle_TInfo : UIWindow
{
}

/// <summary>UIArena_Top.cs (issue 12).</summary>
public class UIArena_Top : UIWindow
{
}

/// <summary>UIWelfare.cs (issue 13).</summary>
public class UIWelfare : UIWindow
{
    public static bool HaveRedTip
    {
        get { return false; }
    }
}

/// <summary>UIFriendRebate.cs (issue 13).</summary>
public class UIFriendRebate : MonoBehaviour
{
    public static bool HaveRedTip = false;
}

/// <summary>UILottery.cs (issue 15).</summary>
public class UILottery : UIWindow
{
    public static bool RedTip = false;
}

/// <summary>UIAuction.cs (issue 16).</summary>
public class UIAuction : UIWindow
{
    public static bool shortcutSell = false;
}

/// <summary>UIEquFoundry.cs (issue 17).</summary>
public class UIEquFoundry : UIWindow
{
    public static void SetBigType(int _type)
    {
    }
}

/// <summary>UIUnrealColor.cs (issue 17).</summary>
public class UIUnrealColor : UIWindow
{
    public static GoodsData goodsData;

    public static void SetData(uint id, GoodsPosType posType)
    {
    }
}
