using System.Collections.Generic;

/// <summary>What the split reads of a piece: its inlaid stones and recasts (no message of this build brings them).</summary>
public partial class Goods
{
    public bool _HasInaly;
    public List<int> RecastList = new List<int>();
}
