/// <summary>One hero the player owns, as the hero house messages bring it.</summary>
public class YBHeroClientData
{
    public int heroID;
    /// <summary>1 from activation on; a hero not owned has no entry.</summary>
    public int heroLv;
    /// <summary>Experience gathered toward the next level.</summary>
    public long heroExp;
    /// <summary>1 once the hero's sanctuary book is active.</summary>
    public int bookState;
}
