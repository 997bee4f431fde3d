using UnityEngine;

/// <summary>Plays the game's sounds; there are none here (the engine stand-in has no audio).</summary>
public class SoundManager : UnitySingleton<SoundManager>
{
    public void PlaySound(int soundID, bool loop)
    {
    }
}
