// Stand-in for the NGUI library, written for this project (not NGUI's code): event delegates, buttons,
// toggles, inputs, progress bars and the camera's click delivery ("OnClick" sent to the object).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly MonoBehaviour mTarget;
    readonly string mMethodName;
    readonly Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call) => mCallback = call;
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool isValid => mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName));

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        for (var t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            // Only methods with no parameters are found, searching the target's class and then
            // each base class; NGUI's EventDelegate can also call methods that take parameters.
            var m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mTarget, null); return true; }
        }
        return false;
    }

    public override bool Equals(object obj) => obj is EventDelegate d
        ? (mCallback != null ? mCallback.Equals(d.mCallback) : d.mCallback == null && mTarget == d.mTarget && mMethodName == d.mMethodName)
        : obj is Callback c && c.Equals(mCallback);
    public override int GetHashCode() => mCallback?.GetHashCode() ?? (mMethodName?.GetHashCode() ?? 0);

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            var d = list[i];
            if (d == null) { i++; continue; }
            d.Execute();
            if (i >= list.Count || list[i] != d) continue;
            if (d.oneShot) list.RemoveAt(i); else i++;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null) foreach (var d in list) if (d != null && d.isValid) return true;
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        var d = new EventDelegate(callback);
        Set(list, d);
        return d;
    }
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (var d in list) if (d != null && d.Equals(callback)) return d;
        var nd = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(nd);
        return nd;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev.oneShot);
    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || list.Contains(ev)) return;
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        int i = list.FindIndex(d => d != null && d.Equals(callback));
        if (i >= 0) list.RemoveAt(i);
        return i >= 0;
    }
    public static bool Remove(List<EventDelegate> list, EventDelegate ev) => list != null && list.Remove(ev);
}

public class UIWidgetContainer : MonoBehaviour { }

/// <summary>
/// Empty in this stub, so a button's colour does not change on hover, press or disable, unlike
/// NGUI's UIButtonColor, which tints its target widget for those states.
/// </summary>
public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>
    /// As in NGUI, a button is turned off through its collider (the setter finds the prefab's
    /// BoxCollider, the engine stand-in adding it). A button with no collider at all counts as on,
    /// since the prefabs' colliders are not here.
    /// </summary>
    public bool isEnabled
    {
        get => enabled && System.Array.TrueForAll(GetComponents<Collider>(), c => c.enabled);
        set => GetComponent<BoxCollider>().enabled = value;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); } finally { current = null; }
    }
}

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;
    static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mValue;

    public bool value { get => mValue; set => Set(value); }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() => list.Remove(this);

    void OnClick()
    {
        if (!enabled || (group != 0 && mValue)) return;
        value = !value;
    }

    /// <summary>
    /// Only the stored value changes and onChange runs; NGUI's toggle also shows or hides its
    /// active sprite and plays its activation animation or tween.
    /// </summary>
    public void Set(bool state)
    {
        if (mValue == state) return;
        if (state && group != 0)
            foreach (var t in list.ToArray())
                if (t != this && t.group == group && t.mValue) t.Set(false);
        mValue = state;
        var prev = current;
        current = this;
        try { EventDelegate.Execute(onChange); } finally { current = prev; }
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [SerializeField] string mValue = "";

    public string value
    {
        get => mValue;
        set
        {
            value ??= "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            var prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = prev; }
        }
    }

    public void Submit()
    {
        var prev = current;
        current = this;
        try { EventDelegate.Execute(onSubmit); } finally { current = prev; }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            // The value is only clamped to 0..1; NGUI's progress bar also rounds it to its number
            // of steps and redraws its foreground, and neither exists here.
            value = Mathf.Clamp01(value);
            if (mValue == value) return;
            mValue = value;
            var prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = prev; }
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (current != null) return;
        current = this;
        try { EventDelegate.Execute(onClick); } finally { current = null; }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick() => onClick?.Invoke(gameObject);

    /// <summary>
    /// Only looks the listener up; NGUI's UIEventListener.Get adds one to the object when it has
    /// none.
    /// </summary>
    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>();
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos, delta;
        public GameObject current, pressed;
        public int clickNotification = 2;
    }

    public static MouseOrTouch currentTouch;
    public static GameObject selectedObject, hoveredObject;
    public static int currentTouchID = -1;

    public static void Click(GameObject go)
    {
        if (!go || !go.activeInHierarchy) { Debug.LogWarning("UICamera.Click: " + (go ? go.name + " is not active" : "no object")); return; }
        currentTouch = new MouseOrTouch { current = go, pressed = go };
        currentTouchID = -1;
        selectedObject = hoveredObject = go;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
    }
}
