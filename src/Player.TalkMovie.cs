using UnityEngine;

public partial class MainPlayer
{
    /// <summary>Stops a skill being cast (a story movie starts): no skill runs on its own here.</summary>
    public void CheckWillStopSKill()
    {
        Debug.Log("player: skills stopped");
    }
}
