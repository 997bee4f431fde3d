/// <summary>The guide's talk bubble: the least height of its text.</summary>
public static class UIGuideTalk
{
    public static int height = 40;
}
