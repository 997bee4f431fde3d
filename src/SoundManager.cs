using UnityEngine;

/// <summary>Plays the game's sounds by id (the sounds are blank placeholders here: it keeps the last one and logs it).</summary>
public class SoundManager : UnitySingleton<SoundManager>
{
    public int LastSound;

    public void PlaySound(int id, bool loop)
    {
        LastSound = id;
        Debug.Log("sound: " + id);
    }

    /// <summary>Stops the sounds that run on (footsteps and the like): none run here.</summary>
    public void StopAllRun()
    {
        Debug.Log("sound: stop all running");
    }

    /// <summary>Plays a sound even while sounds of its kind are muted.</summary>
    public void PlaySoundForce(int soundID, bool loop)
    {
        PlaySound(soundID, loop);
    }
}

public static class PublicEnum
{
    public enum AudioSoundID
    {
        Open_Reward = 1017,
    }
}
