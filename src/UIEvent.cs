using System.Collections.Generic;

public delegate void OnUIEventHander();

/// <summary>
/// A window's named refreshes: InitEvent gives each event of a window its handler, UpdateEvent asks for
/// it (once, however often it is asked), and DoEvent, from the window's Update, runs those asked for in
/// the order they were asked.
/// </summary>
public static class UIEvent
{
    static readonly Dictionary<UI_ID_NAME, Dictionary<MyUIEvent, OnUIEventHander>> handlers = new Dictionary<UI_ID_NAME, Dictionary<MyUIEvent, OnUIEventHander>>();
    static readonly Dictionary<UI_ID_NAME, List<MyUIEvent>> pending = new Dictionary<UI_ID_NAME, List<MyUIEvent>>();

    public static void InitEvent(UI_ID_NAME id, MyUIEvent ev, OnUIEventHander handler)
    {
        if (!handlers.ContainsKey(id))
            handlers[id] = new Dictionary<MyUIEvent, OnUIEventHander>();
        handlers[id][ev] = handler;
    }

    public static void UpdateEvent(UI_ID_NAME id, MyUIEvent ev)
    {
        if (!pending.ContainsKey(id))
            pending[id] = new List<MyUIEvent>();
        if (!pending[id].Contains(ev))
            pending[id].Add(ev);
    }

    public static void DoEvent(UI_ID_NAME id)
    {
        List<MyUIEvent> list;
        Dictionary<MyUIEvent, OnUIEventHander> hs;
        if (!pending.TryGetValue(id, out list) || !handlers.TryGetValue(id, out hs))
            return;
        while (list.Count > 0)
        {
            MyUIEvent ev = list[0];
            list.RemoveAt(0);
            OnUIEventHander h;
            if (hs.TryGetValue(ev, out h))
                h();
        }
    }
}
