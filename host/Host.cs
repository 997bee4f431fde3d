// The example that does the Unity player's part: it makes the start object with App, runs frames,
// and reads commands on standard input, running frames after each until the network is quiet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host
{
    public static void Main(string[] args)
    {
        GameObject start = new GameObject("App");
        start.AddComponent<App>();
        Settle();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            string rest = words.Length > 1 ? words[1] : string.Empty;
            // What the server sent while the host waited for the line reaches the screens first.
            Settle();
            try
            {
                if (!Run(words[0], rest))
                    break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Settle();
            Console.WriteLine("ok");
        }
    }

    static bool Run(string command, string rest)
    {
        switch (command)
        {
            case "quit":
                return false;
            case "frames":
                for (int i = int.Parse(rest); i > 0; i--)
                    Engine.Step();
                break;
            case "click":
                GameObject clicked = Find(rest);
                if (clicked != null)
                    Click(clicked);
                break;
            case "call":
                string[] call = rest.Split(new[] { ' ' }, 3);
                GameObject called = Find(call[0]);
                if (called != null && !called.activeInHierarchy)
                {
                    Console.WriteLine(call[0] + " is not active: no call");
                    called = null;
                }
                string refused = called != null && call.Length > 2 ? NamedButtonRefused(called, call[1], call[2]) : null;
                if (refused != null)
                {
                    Console.WriteLine(refused);
                    called = null;
                }
                if (called != null && call.Length > 2)
                    called.SendMessage(call[1], Arg(called, call[1], call[2]));
                else if (called != null)
                    called.SendMessage(call[1]);
                break;
            case "type":
                string[] typed = rest.Split(new[] { ' ' }, 2);
                GameObject box = Find(typed[0]);
                UIInput input = box?.GetComponents<UIInput>().FirstOrDefault();
                if (input != null && !box.activeInHierarchy)
                    Console.WriteLine(typed[0] + " is not active: nothing typed");
                else if (input != null)
                    input.value = typed.Length > 1 ? typed[1] : string.Empty;
                else if (box != null)
                    Console.WriteLine("no input at " + typed[0]);
                break;
            case "screen":
                foreach (GameObject root in rest.Length > 0 ? new List<GameObject> { Find(rest) } : Engine.Roots.ToList())
                    if (root != null)
                        Print(root.transform, rest.Length > 0 ? rest : root.name);
                break;
            default:
                Console.WriteLine("commands: frames N, click PATH, call PATH METHOD [ARG], type PATH TEXT, screen [PATH], quit");
                break;
        }
        return true;
    }

    /// <summary>A missing path prints "no object PATH" and gives null.</summary>
    static GameObject Find(string path)
    {
        GameObject go = TryFind(path);
        if (go == null)
            Console.WriteLine("no object " + path);
        return go;
    }

    /// <summary>
    /// The object at a path from a scene root, as Transform.Find takes it, but making nothing (unlike
    /// the engine stand-in's Find); null when it is not there.
    /// </summary>
    public static GameObject TryFind(string path)
    {
        string[] parts = path.Split('/');
        Transform t = Engine.Roots.FirstOrDefault(r => r.name == parts[0])?.transform;
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount && next == null; c++)
                if (t.GetChild(c) != null && t.GetChild(c).name == parts[i])
                    next = t.GetChild(c);
            t = next;
        }
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// Why a call whose method takes a button's name (the HUD's OnClick, a window's _OnClick) cannot
    /// be made: no button of that name under the called object, or none of them shows; null when
    /// one shows or the method takes no name.
    /// </summary>
    public static string NamedButtonRefused(GameObject called, string method, string arg)
    {
        bool takesName = called.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Any(m => m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string)));
        if (!takesName)
            return null;
        Transform[] named = called.GetComponentsInChildren<Transform>(true).Where(t => t.name == arg).ToArray();
        if (named.Length == 0)
            return "no object " + arg;
        if (named.Any(t => ClickRefused(t.gameObject) == null))
            return null;
        return arg + (named.Any(t => t.gameObject.activeInHierarchy) ? " is turned off: no call" : " is not active: no call");
    }

    /// <summary>
    /// Why a click does not reach an object, as under NGUI: it is not active in the hierarchy, its own
    /// collider is turned off, or its UIButton is not enabled; null when it takes the click. Only
    /// what the object holds is read, so a button that never had a collider is not refused.
    /// </summary>
    public static string ClickRefused(GameObject go)
    {
        if (!go.activeInHierarchy)
            return go.name + " is not active: no click";
        if (go.GetComponents<Collider>().Any(c => !c.enabled) || go.GetComponents<UIButton>().Any(b => !b.isEnabled))
            return go.name + " is turned off: no click";
        return null;
    }

    /// <summary>A wired argument as the method takes it: an enum value by its name, a number, true/false, a Vector2 as X,Y, else the text.</summary>
    static object Arg(GameObject go, string method, string text)
    {
        foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
            foreach (MethodInfo m in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = m.Name == method && m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
                if (t != null && t.IsEnum)
                    return Enum.Parse(t, text);
                if (t == typeof(int))
                    return int.Parse(text);
                if (t == typeof(bool))
                    return bool.Parse(text);
                if (t == typeof(Vector2))
                {
                    string[] xy = text.Split(',');
                    return new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        return text;
    }

    /// <summary>
    /// A click as UICamera delivers it; then, unless the object carries a wiring of UIPrefabs, in place
    /// of the prefabs' button wiring, the object (or its name) to the nearest _OnClick above it. An
    /// object that ClickRefused refuses takes no click, as in NGUI.
    /// </summary>
    public static void Click(GameObject go)
    {
        string refused = ClickRefused(go);
        if (refused != null)
        {
            Console.WriteLine(refused);
            return;
        }
        UICamera.Click(go);
        foreach (MonoBehaviour wiring in go.GetComponents<MonoBehaviour>())
            if (wiring.GetType().DeclaringType == typeof(UIPrefabs))
                return;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            foreach (MonoBehaviour behaviour in t.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod("_OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null)
                    continue;
                ParameterInfo[] ps = method.GetParameters();
                object[] arg = ps.Length == 0 ? new object[0] : new object[] { ps[0].ParameterType == typeof(string) ? (object)go.name : go };
                method.Invoke(behaviour, arg);
                return;
            }
        }
    }

    static void Print(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        string shown = Shown(t.gameObject);
        if (shown != null)
            Console.WriteLine(path + " = " + shown);
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }

    static string Shown(GameObject go)
    {
        var parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Behaviour b && !b.enabled) continue;
            if (c is UILabel label) parts.Add("\"" + label.text + "\"");
            else if (c is UISprite sprite && (!string.IsNullOrEmpty(sprite.spriteName) || sprite.fillAmount < 1))
                parts.Add(("sprite " + sprite.spriteName).Trim() + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount : ""));
            else if (c is UITexture texture && texture.mainTexture != null) parts.Add("texture " + texture.mainTexture.name);
            else if (c is UIInput input) parts.Add("input \"" + input.value + "\"");
            else if (c is UIProgressBar bar) parts.Add("value " + bar.value);
        }
        // An object with nothing shown on it and under it stands for art that is not here (a red dot, a mark, a button).
        if (parts.Count == 0 && go.transform.childCount == 0 && go.GetComponents<UIWidget>().All(w => w.enabled))
            parts.Add("shown");
        return parts.Count > 0 ? string.Join(", ", parts) : null;
    }

    /// <summary>Runs frames until no message is pending and nothing has gone out or come in for half a second.</summary>
    static void Settle()
    {
        GameNet net = UnitySingleton<NetManager>.Instance.GetGameNet();
        for (int i = 0; i < 2000; i++)
        {
            Engine.Step();
            if (i >= 5 && !net.Busy && DateTime.Now - net.LastActivity > TimeSpan.FromMilliseconds(500))
                break;
            Thread.Sleep(5);
        }
    }
}
