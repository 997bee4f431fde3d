// Stand-in for the NGUI library, written for this project (not NGUI's code). Nothing animates: a tween
// that is played reaches its target on the next frame and then runs its onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    bool mForward = true;

    public float tweenFactor { get => mFactor; set { mFactor = Mathf.Clamp01(value); Sample(mFactor); } }

    protected abstract void Sample(float factor);
    protected virtual void Awake() { }

    void Update()
    {
        mFactor = mForward ? 1f : 0f;
        Sample(mFactor);
        enabled = false;
        if (style != Style.Once) return;
        var prev = current;
        current = this;
        try { EventDelegate.Execute(onFinished); } finally { current = prev; }
    }

    public void Play(bool forward) { mForward = forward; enabled = true; }
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void ResetToBeginning() { mFactor = mForward ? 0f : 1f; Sample(mFactor); }

    public void SetOnFinished(EventDelegate.Callback del) => EventDelegate.Set(onFinished, del);
    public void SetOnFinished(EventDelegate del) => EventDelegate.Set(onFinished, del);
    public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);
    public void AddOnFinished(EventDelegate del) => EventDelegate.Add(onFinished, del);
    public void RemoveOnFinished(EventDelegate del) => EventDelegate.Remove(onFinished, del);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // Looks the tween up without adding one; NGUI's Begin adds the component when the object
        // lacks it.
        var t = go.GetComponent<T>();
        t.style = Style.Once;
        t.duration = duration;
        t.mForward = true;
        t.mFactor = 0f;
        t.onFinished.Clear();
        t.enabled = true;
        return t;
    }

    protected static T Started<T>(T t, float duration) where T : UITweener
    {
        if (duration <= 0f) t.Update();
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Awake() { if (from == Vector3.zero && to == Vector3.zero) from = to = transform.localPosition; }
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void Sample(float f) => value = Vector3.LerpUnclamped(from, to, f);

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var t = Begin<TweenPosition>(go, duration);
        t.from = t.value;
        t.to = pos;
        return Started(t, duration);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Awake() { if (from == Vector3.one && to == Vector3.one) from = to = transform.localScale; }
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void Sample(float f) => value = Vector3.LerpUnclamped(from, to, f);

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var t = Begin<TweenScale>(go, duration);
        t.from = t.value;
        t.to = scale;
        return Started(t, duration);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Awake() { if (from == Vector3.zero && to == Vector3.zero) from = to = transform.localEulerAngles; }
    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }
    protected override void Sample(float f) => value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, f));

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var t = Begin<TweenRotation>(go, duration);
        t.from = t.value.eulerAngles;
        t.to = rot.eulerAngles;
        return Started(t, duration);
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;
    public bool resetOnPlay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public void Play(bool forward)
    {
        var go = tweenTarget ? tweenTarget : gameObject;
        var tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (var t in tweens)
        {
            if (t.tweenGroup != tweenGroup) continue;
            if (!go.activeSelf) go.SetActive(true);
            if (resetOnPlay) { t.Play(forward); t.ResetToBeginning(); }
            t.Play(forward);
            // The callback is attached to every matching tween, so onFinished runs once per
            // finished tween; NGUI's UIPlayTween counts its tweens and runs onFinished once, after
            // the last one finishes.
            if (onFinished.Count > 0) EventDelegate.Add(t.onFinished, OnTweenFinished, true);
        }
    }

    void OnTweenFinished() => EventDelegate.Execute(onFinished);
}

/// <summary>NGUI's example spinner: turns its object by rotationsPerSecond (degrees x360) while enabled.</summary>
public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

    void Update()
    {
        transform.Rotate(rotationsPerSecond * (Time.deltaTime * 360f));
    }
}
