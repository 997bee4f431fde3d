using UnityEngine;

/// <summary>Plays the game's sounds by id; sounds are blank here, so it logs what it plays.</summary>
public class SoundManager : UnitySingleton<SoundManager>
{
    /// <summary>Plays a sound even while sounds of its kind are muted.</summary>
    public void PlaySoundForce(int soundID, bool loop)
    {
        Debug.Log("sound: " + soundID);
    }
}
