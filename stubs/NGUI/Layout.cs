// Stand-in for the NGUI library, written for this project (not NGUI's code): grids and tables lay out
// their active children in cells, scroll views and spring panels move the panel, and the wrap content
// hands each child its index through onInitializeItem. Nothing is drawn or clipped.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public bool sorted;
    public bool repositionNow;
    public System.Comparison<Transform> onCustomSort;

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic || sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
        return list;
    }

    /// <summary>Puts the children in cells, left to right then down (or top to bottom then right).</summary>
    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Vertical
                ? new Vector3(cellWidth * y, -cellHeight * x, depth)
                : new Vector3(cellWidth * x, -cellHeight * y, depth);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }

    void Start() => Reposition();

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }
    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;
    public bool sorting;
    public float cellHeight = 100f;

    public virtual void Reposition()
    {
        repositionNow = false;
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform t = transform.GetChild(c);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            int col = columns > 0 ? i % columns : i;
            int row = columns > 0 ? i / columns : 0;
            t.localPosition = new Vector3(col * (100f + padding.x * 2f), (direction == Direction.Down ? -1f : 1f) * row * (cellHeight + padding.y * 2f), t.localPosition.z);
            i++;
        }
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public Movement movement = Movement.Vertical;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits;
    public Vector2 scrollWheelFactor = Vector2.zero;
    public UIPanel panel => GetComponent<UIPanel>();

    Vector3 startPosition;
    Vector2 startOffset;
    bool started;

    void Awake()
    {
        startPosition = transform.localPosition;
        startOffset = panel.clipOffset;
        started = true;
    }

    /// <summary>Back to the top: the panel's position and clip offset as they were at the start.</summary>
    public void ResetPosition()
    {
        if (!started) return;
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        transform.localPosition = startPosition;
        panel.clipOffset = startOffset;
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
    public void UpdatePosition() { }
    public void UpdateScrollbars() { }
    public void RestrictWithinBounds(bool instant) { }
    public void InvalidateBounds() { }
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        panel.clipOffset = co;
    }
}

/// <summary>Moves a panel to its target on the next frame, keeping the clip offset in step.</summary>
public class SpringPanel : MonoBehaviour
{
    public static SpringPanel current;
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public delegate void OnFinished();
    public OnFinished onFinished;

    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 delta = target - transform.localPosition;
        transform.localPosition = target;
        Vector2 co = panel.clipOffset;
        co.x -= delta.x;
        co.y -= delta.y;
        panel.clipOffset = co;
        enabled = false;
        current = this;
        try { onFinished?.Invoke(); } finally { current = null; }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>
/// Hands each child its index: child i, placed i cells along the list, has real index -i for a
/// vertical list (i for a horizontal one). A child whose index is outside minIndex..maxIndex (when
/// they differ) is hidden.
/// </summary>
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
        mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < mChildren.Count; i++)
            mChildren[i].localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
    }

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

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }
    public void CenterOn(Transform target) => centeredObject = target != null ? target.gameObject : null;
    public void Recenter() { }
}
