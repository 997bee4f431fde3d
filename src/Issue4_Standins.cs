// Stand-ins, for issue 4's files, of first-commit classes that later issues bring into the build:
// only the members the main screen and the shared widgets use, with no behaviour of their own. The
// issue that takes a class's file out of its Compile Remove group deletes that class here (the comment
// on each names the file and the issue).
using UnityEngine;

/// <summary>UIGodTree.cs (issue 18).</summary>
public class UIGodTree : UIWindow
{
    public static int m_nStage = 1;
    public static XmlGodTree m_godTreeData;
}
