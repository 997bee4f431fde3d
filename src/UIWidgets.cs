using System.Collections.Generic;
using UnityEngine;

/// <summary>A goods cell's drag to page (true up, false down).</summary>
public delegate void _Event_PageChage(bool bPageUp);

/// <summary>A goods cell's click, in place of its default tip.</summary>
public delegate void _Event_OnClick(Item_Good item);

/// <summary>
/// The game's wrap content: InitThis lays the item children out one itemSize apart (down a vertical
/// list, across a horizontal one) and MyUpdate hands each its real index (0, -1, -2 ... down the
/// list) through onInitializeItem, hiding those outside minIndex..maxIndex.
/// </summary>
public class UIMyWrapContent : UIWrapContent
{
    bool bInit;

    public void InitThis()
    {
        bInit = true;
        SortBasedOnScrollMovement();
    }

    public void MyUpdate()
    {
        if (!bInit)
            InitThis();
        WrapContent();
    }

    /// <summary>Lays the items out again and hands each its real index.</summary>
    public void WrapContentForce()
    {
        InitThis();
        WrapContent();
    }
}

/// <summary>The game's scroll panel helper: back to the top.</summary>
public class UIMyPanel
{
    readonly UIPanel panel;
    readonly Vector3 startPosition;
    readonly Vector2 startOffset;

    UIMyPanel(UIPanel panel)
    {
        this.panel = panel;
        startPosition = panel.transform.localPosition;
        startOffset = panel.clipOffset;
    }

    public static UIMyPanel Create(UIPanel panel)
    {
        return new UIMyPanel(panel);
    }

    public void ResetPosition()
    {
        SpringPanel sp = panel.GetComponent<SpringPanel>();
        if (sp != null)
            sp.enabled = false;
        panel.transform.localPosition = startPosition;
        panel.clipOffset = startOffset;
    }
}

/// <summary>
/// Floating text (the HUD Text add-on as the game uses it): each Add puts a line up in a label child
/// for its stay time (1.5 s when 0 is given) and drops it after.
/// </summary>
public class HUDText : MonoBehaviour
{
    public const float DefaultStay = 1.5f;

    class Entry
    {
        public UILabel label;
        public float until;
    }

    readonly List<Entry> entries = new List<Entry>();
    int count;

    /// <summary>The lines showing now, oldest first.</summary>
    public List<string> Lines
    {
        get
        {
            var list = new List<string>();
            foreach (Entry e in entries)
                list.Add(e.label.text);
            return list;
        }
    }

    public void Add(object text, EMyColor color, float stayDuration, ShowHUDType type = ShowHUDType.CENTER, int fontSize = 20, UIWidget target = null, UIWidget.Pivot pivot = UIWidget.Pivot.Center)
    {
        GameObject go = new GameObject("hud" + (count++));
        go.transform.SetParent(transform, false);
        UILabel label = go.AddComponent<UILabel>();
        label.text = text == null ? string.Empty : text.ToString();
        label.color = MyColor.GetUnityColor(color);
        label.fontSize = fontSize;
        label.pivot = pivot;
        entries.Add(new Entry { label = label, until = Time.time + (stayDuration > 0f ? stayDuration : DefaultStay) });
    }

    public void ClearAll()
    {
        foreach (Entry e in entries)
            if (e.label != null)
                Destroy(e.label.gameObject);
        entries.Clear();
    }

    void Update()
    {
        for (int i = entries.Count - 1; i >= 0; i--)
        {
            if (Time.time < entries[i].until)
                continue;
            if (entries[i].label != null)
                Destroy(entries[i].label.gameObject);
            entries.RemoveAt(i);
        }
    }
}
