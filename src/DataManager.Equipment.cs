using System.Collections.Generic;

/// <summary>The equipment screens' configs and lookups.</summary>
public partial class DataManager
{
    [ConfigFile("XMLEquipSplit.xml")] public XMLEquipSplit equipSplitConfig;

    /// <summary>The goods a split index gives, in the config's order, or null when it has none.</summary>
    public List<SplitShow> GetClientShowBySplitIndex(int split)
    {
        List<SplitShow> list = equipSplitConfig.splits.FindAll(s => s.Index == split);
        return list.Count > 0 ? list : null;
    }

    /// <summary>Rechecks one of the things the player can do now (the reminder list, not in this build).</summary>
    public void CheckOneThingCanDo(int type)
    {
    }
}
