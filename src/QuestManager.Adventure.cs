using System.Collections.Generic;

/// <summary>The player's adventures (MSGS2C_ADVENTURE_INFO): each one's progress and the one in progress.</summary>
public partial class QuestManager
{
    public int adventureID;
    public Dictionary<int, AdventureInfo> adventures = new Dictionary<int, AdventureInfo>();

    public AdventureInfo GetAdventureInfo(int id)
    {
        AdventureInfo info;
        return adventures.TryGetValue(id, out info) ? info : null;
    }
}
