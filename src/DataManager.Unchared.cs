/// <summary>The hidden areas (data/config/XMLMiJing.xml).</summary>
public partial class DataManager
{
    [ConfigFile("XMLMiJing.xml")] public XMLMiJing miJingConfig;

    public MiJingInfo GetMijingInfo(uint mapID)
    {
        return miJingConfig.list.Find(m => m.mapID == mapID);
    }

    /// <summary>The name of a map that has one in the hidden areas' config; empty otherwise.</summary>
    public string GetMapNameByID(int mapID)
    {
        MiJingInfo info = GetMijingInfo((uint)mapID);
        return info == null ? string.Empty : GetString(info.mapNameID);
    }
}
