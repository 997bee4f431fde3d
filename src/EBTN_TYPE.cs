/// <summary>The button looks Helper.SetBtnSprite gives.</summary>
public enum EBTN_TYPE
{
    EBTN_GREEN_MID,
    EBTN_GREEN_BIG,
}
