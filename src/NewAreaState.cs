/// <summary>A day of the opening gift: not open yet, open to claim, claimed.</summary>
public enum NewAreaState
{
    NEWAREA_NOT_OPEN = 0,
    NEWAREA_OPEN = 1,
    NEWAREA_FINISH = 2,
}
