// Stand-in for the NGUI library, written for this project (not NGUI's code): grid and table layout of
// the active children, scroll views, wrap content, the spring that moves a panel, and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool hideInactive = true;
    public bool sorted;
    public bool repositionNow;

    void Start() => Reposition();
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public List<Transform> GetChildList()
    {
        var res = new List<Transform>();
        foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) res.Add(t);
        if (sorted || sorting == Sorting.Alphabetic) res.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) res.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) res.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return res;
    }

    public Transform GetChild(int index)
    {
        var l = GetChildList();
        return index < l.Count ? l[index] : null;
    }

    public void Reposition()
    {
        var list = GetChildList();
        int x = 0, y = 0, maxX = 0, maxY = 0;
        var pos = new Vector3[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            pos[i] = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z)
                : new Vector3(cellWidth * y, -cellHeight * x, list[i].localPosition.z);
            maxX = Mathf.Max(maxX, x); maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        var po = PivotOffset(pivot);
        float w = (arrangement == Arrangement.Horizontal ? maxX : maxY) * cellWidth;
        float h = (arrangement == Arrangement.Horizontal ? maxY : maxX) * cellHeight;
        var shift = new Vector3(-w * po.x, h * (1f - po.y), 0f);
        for (int i = 0; i < list.Count; i++) list[i].localPosition = pos[i] + shift;
    }

    internal static Vector2 PivotOffset(UIWidget.Pivot p)
    {
        int i = (int)p;
        return new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f);
    }
}

public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() => Reposition();
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    static Vector2 Size(Transform t)
    {
        // A child's size is the localSize of one widget, on the child or else the first one found
        // below it; NGUI's table measures the combined bounds of all widgets under each child.
        var w = t.GetComponent<UIWidget>() as UIWidget;
        if (w == null) w = t.GetComponentInChildren<UIWidget>();
        return w != null ? w.localSize : Vector2.zero;
    }

    public void Reposition()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int cols = columns > 0 ? columns : 1;
        int rows = (list.Count + cols - 1) / cols;
        var colW = new float[cols];
        var rowH = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            var s = Size(list[i]);
            colW[i % cols] = Mathf.Max(colW[i % cols], s.x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], s.y);
        }
        float y = 0f;
        for (int r = 0; r < rows; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; c++)
            {
                var t = list[r * cols + c];
                t.localPosition = new Vector3(x + padding.x, direction == Direction.Down ? -(y + padding.y) : y + padding.y, t.localPosition.z);
                x += colW[c] + padding.x * 2f;
            }
            y += rowH[r] + padding.y * 2f;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Vertical;
    Vector3 startPos;
    Vector2 startOffset;
    bool recorded;

    public UIPanel panel => GetComponent<UIPanel>();

    void Awake() => Record();
    void Record()
    {
        if (recorded) return;
        recorded = true;
        startPos = transform.localPosition;
        startOffset = panel.clipOffset;
    }

    /// <summary>
    /// Restores the local position and clip offset recorded at Awake; NGUI's ResetPosition instead
    /// places the content from its bounds and content pivot.
    /// </summary>
    public void ResetPosition()
    {
        Record();
        DisableSpring();
        transform.localPosition = startPos;
        panel.clipOffset = startOffset;
    }

    public void DisableSpring()
    {
        var sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex;
    public int maxIndex;
    public bool hideInactive;
    public OnInitializeItem onInitializeItem;

    protected List<Transform> mChildren = new List<Transform>();
    protected bool mHorizontal;

    public virtual void SortBasedOnScrollMovement()
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        mHorizontal = sv != null && sv.movement == UIScrollView.Movement.Horizontal;
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeInHierarchy) continue;
            mChildren.Add(t);
        }
        // Sorted by name here; NGUI sorts these children by their horizontal or vertical position.
        mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < mChildren.Count; i++)
            mChildren[i].localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
    }

    /// <summary>
    /// No child is moved: each is only shown or hidden by the index its current position gives,
    /// while NGUI also moves children that scroll out of view to the other end.
    /// </summary>
    public virtual void WrapContent()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            int realIndex = mHorizontal ? Mathf.RoundToInt(t.localPosition.x / itemSize) : Mathf.RoundToInt(t.localPosition.y / itemSize);
            if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
            {
                t.gameObject.SetActive(true);
                UpdateItem(t, i, realIndex);
            }
            else
                t.gameObject.SetActive(false);
        }
    }

    protected virtual void UpdateItem(Transform item, int index, int realIndex)
    {
        if (onInitializeItem != null)
            onInitializeItem(item.gameObject, index, realIndex);
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;
    bool begun;

    /// <summary>
    /// Jumps to the target in one frame and ignores strength; NGUI's SpringPanel eases toward the
    /// target over several frames.
    /// </summary>
    void Update()
    {
        enabled = false;
        if (!begun) return;
        begun = false;
        var panel = GetComponent<UIPanel>();
        var before = transform.localPosition;
        transform.localPosition = target;
        var offset = target - before;
        panel.clipOffset = new Vector2(panel.clipOffset.x - offset.x, panel.clipOffset.y - offset.y);
        onFinished?.Invoke();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        // Looks the SpringPanel up without adding one; NGUI's Begin adds it when the object has
        // none.
        var sp = go.GetComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.begun = true;
        sp.enabled = true;
        return sp;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject("GameObject");
        Attach(parent, go);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        var t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go) go.SetActive(state);
    }

    public static T FindInParents<T>(GameObject go) where T : Component => go ? go.GetComponentInParent<T>() : null;

    public static void DestroyChildren(this Transform t)
    {
        // Children are not unparented first, as NGUI's DestroyChildren does, so they stay in t's
        // child list until they are actually destroyed.
        foreach (Transform c in t) Object.Destroy(c.gameObject);
    }
}
