/// <summary>Lookups of the hero (YB) config.</summary>
public partial class DataManager
{
    /// <summary>The hero with this id, or null.</summary>
    public HeroInfo GetYBByID(int id)
    {
        return XMLHeroHouseData == null ? null : XMLHeroHouseData.GetYBByid(id);
    }
}
