/*
 * Plays a frame-by-frame texture animation on the UITexture attached to the same GameObject. Begin
 * resets to the first frame and starts playback. Update moves forward one frame each time the
 * accumulated time reaches 1/FPS, and wraps to the start when Loop is set. Without Loop it calls
 * End, which parks on the last frame, disables the component and fires the callback registered
 * through SetEndEvent.
 */
using UnityEngine;

public class AnimationFrame : MonoBehaviour
{
    public delegate void OnEndDelegate();

    public int FPS = 20;

    public bool Loop;

    public Texture2D[] textures;

    private UITexture uit;

    private int index = 0;

    /// <summary>
    /// Seconds accumulated since the last frame change; it is reset to zero on each step, so time
    /// beyond 1/FPS is discarded rather than carried over.
    /// </summary>
    private float time = 0;

    private bool start = false;

    private OnEndDelegate onEndEvent = null;

    public bool AutoPlay = false;

    public void Destroy()
    {
        textures = null;
    }

    private void Start()
    {
        if (AutoPlay)
        {
            Begin();
        }
    }

    public void Begin()
    {
        if (uit == null)
        {
            uit = this.GetComponent<UITexture>();
        }

        // End disables the component, so re-enabling here lets Update run again when the animation
        // is restarted.
        if(!enabled)
        {
            enabled = true;
        }

        index = 0;
        time = 0;
        start = true;
        uit.mainTexture = textures[index];
    }

    private void Update()
    {
        if (start)
        {
            time += Time.deltaTime;
            // At FPS 20 the threshold is 0.05 s; with FPS 0 the float division gives infinity and
            // frames never advance.
            if (time >= (1f / FPS))
            {
                time = 0;
                index++;
                if (index >= textures.Length)
                {
                    if (Loop)
                    {
                        index = 0;
                    }
                    else
                    {
                        End();
                    }
                }

                uit.mainTexture = textures[index];
            }
        }
    }

    public void SetEndEvent(OnEndDelegate _event)
    {
        this.onEndEvent = _event;
    }

    public void End()
    {
        // Leaving index on the last frame lets the texture assignment that follows End in Update
        // show the final frame instead of reading past the array.
        index = textures.Length - 1;
        time = 0f;
        start = false;

        enabled = false;

        if (onEndEvent != null)
        {
            onEndEvent();
        }
    }

    
}
