/// <summary>The elders' config and its lookup.</summary>
public partial class DataManager
{
    [ConfigFile("XMLElderConfig.xml")] public XMLElderConfig elderConfig;

    /// <summary>The elder with the id, or null.</summary>
    public ElderInfo GetElderByEID(uint eid)
    {
        return elderConfig == null ? null : elderConfig.elders.Find(e => e.ElderID == eid);
    }
}
