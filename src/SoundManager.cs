using UnityEngine;

/// <summary>Plays the game's sounds by id (the sounds are blank placeholders here: it keeps the last one).</summary>
public class SoundManager : UnitySingleton<SoundManager>
{
    public int LastSound;

    public void PlaySound(int id, bool loop)
    {
        LastSound = id;
    }
}

public static class PublicEnum
{
    public enum AudioSoundID
    {
        Open_Reward = 1017,
    }
}
