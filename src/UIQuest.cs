/// <summary>The quest window (its prefab and page code are not in the project): the page it is asked to open on.</summary>
public class UIQuest : UIWindow
{
    public static int wantOpenUI = 0;

    public enum wantOpenUIState
    {
        Quest = 0,
        Activity = 1,
    }
}
