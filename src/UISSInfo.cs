/// <summary>The creature window's creature panel: only the creature chosen, which the equipment tip reads.</summary>
public class UISSInfo
{
    public static int CurSSid;
}
