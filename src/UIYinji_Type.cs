/// <summary>The pages of the marks window (UIYinji); a way's SpecialType is cast to it.</summary>
public enum UIYinji_Type
{
    NULL = 0,
    /// <summary>The seal screen (UIMoyinSystem).</summary>
    Moyin = 1,
    Holyyin = 2,
    Godyin = 3,
}
