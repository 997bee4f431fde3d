/// <summary>The divine creatures' config (data/config/XMLShenShouConfig.xml) and its lookups.</summary>
public partial class DataManager
{
    [ConfigFile("XMLShenShouConfig.xml")] public XMLShenShouConfig shenShouConfig;

    /// <summary>The property that intensifying the position raises; 0 for a position not there.</summary>
    public int GetShenShouProTypeBypos(int pos)
    {
        ShenShouEquipPos p = shenShouConfig.equipPos.Find(x => x.Pos == pos);
        return p == null ? 0 : p.ProType;
    }

    /// <summary>What the position's intensify level adds to its property.</summary>
    public int GetShenShouProValueByLv(int pos, int level)
    {
        ShenShouEquipPos p = shenShouConfig.equipPos.Find(x => x.Pos == pos);
        return p == null ? 0 : p.LevelValue * level;
    }
}
