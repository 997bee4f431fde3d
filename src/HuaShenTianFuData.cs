using System.Collections.Generic;

/// <summary>The player's transformation talents: level by talent id (present once activated).</summary>
public class HuaShenTianFuData
{
    public Dictionary<int, int> dictPlayerHuaShenTianFuData = new Dictionary<int, int>();
}
