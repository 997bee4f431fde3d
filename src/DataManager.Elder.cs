/// <summary>The elders a room result can unlock (data/config/XMLElder.xml).</summary>
public partial class DataManager
{
    [ConfigFile("XMLElder.xml")] public XMLElderConfig elderConfig;

    /// <summary>The elder of this id, or null.</summary>
    public ElderInfo GetElderByEID(uint elderID)
    {
        return elderConfig.elders.Find(e => e.ElderID == elderID);
    }
}
