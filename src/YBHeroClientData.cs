/// <summary>A hero (YB) the player owns, as the server keeps it: its id and level.</summary>
public class YBHeroClientData
{
    [Member(0)]
    public int heroID;
    [Member(1)]
    public int heroLv;
}
