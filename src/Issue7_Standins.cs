// Stand-ins, for issue 7's files, of first-commit classes that a later issue brings into the build:
// only the members the seal screens use. The issue that takes the class's file out of its Compile
// Remove group deletes the class here (the comment names the file and the issue).
using UnityEngine;

/// <summary>UIYinji.cs (issue 17): the window that hosts the seal screen, shown with it.</summary>
public class UIYinji : UIWindow
{
    public static int SpecialID;
    public static bool bRefreshRed = false;

    public override void Show()
    {
        transform.FindChild("UIMoyinSystem").GetComponent<UIMoyinSystem>().Show();
        base.Show();
    }
}
