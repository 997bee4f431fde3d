// Stand-in for the NGUI library, written for this project (not NGUI's code): tweens reach their target
// on the next frame (Update) and then run their onFinished list; UIPlayTween plays the tweens of its
// object and children the same way.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public static UITweener current;

    public Style style = Style.Once;
    public Method method = Method.Linear;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDirection = 1;

    public float tweenFactor { get => mFactor; set { mFactor = Mathf.Clamp01(value); Sample(mFactor, false); } }
    public float amountPerDelta => duration > 0f ? 1f / duration : 1000f;
    public int direction => mDirection;

    /// <summary>Sets the target to the value at factor (0 is from, 1 is to).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Sample(float factor, bool isFinished) => OnUpdate(Mathf.Clamp01(factor), isFinished);

    void Update()
    {
        mFactor = mDirection > 0 ? 1f : 0f;
        Sample(mFactor, true);
        if (style != Style.Once) return;
        enabled = false;
        var prev = current;
        current = this;
        try { EventDelegate.Execute(onFinished); } finally { current = prev; }
    }

    public void SetOnFinished(EventDelegate.Callback del) => EventDelegate.Set(onFinished, del);
    public void SetOnFinished(EventDelegate del) => EventDelegate.Set(onFinished, del);
    public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);
    public void AddOnFinished(EventDelegate del) => EventDelegate.Add(onFinished, del);
    public void RemoveOnFinished(EventDelegate del) => onFinished.Remove(del);

    public void Play() => Play(true);
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }
    public void Toggle() => Play(mDirection < 0);

    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample(mFactor, false);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public bool worldSpace;
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void OnUpdate(float f, bool fin) => value = from * (1f - f) + to * f;
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = t.value;
        t.to = pos;
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f, bool fin) => value = from * (1f - f) + to * f;
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = t.value;
        t.to = scale;
        return t;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }
    protected override void OnUpdate(float f, bool fin) => value = Quaternion.Euler(from * (1f - f) + to * f);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value
    {
        get { var r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
        set { var r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
    }
    protected override void OnUpdate(float f, bool fin)
    {
        foreach (var r in GetComponents<UIRect>()) r.alpha = Mathf.Lerp(from, to, f);
    }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        t.from = t.value;
        t.to = alpha;
        return t;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float f, bool fin)
    {
        var w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
}

/// <summary>Plays the tweens of its target (its own object when none is set) and of the target's children.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (UITweener t in tweens)
            if (t.tweenGroup == tweenGroup)
                t.Play(forward);
        EventDelegate.Execute(onFinished);
    }
}
