using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What a player does on the screens, as the host does it: find an object by its path from a scene
/// root, click it (NGUI's OnClick, then the nearest _OnClick above it, as the prefabs wire buttons),
/// call the method a prefab wired to a button, and read what a widget shows.
/// </summary>
public static class Ui
{
    /// <summary>The object at the path, or null when it is not there (unlike Transform.Find, which makes it).</summary>
    public static GameObject TryFind(string path)
    {
        return Host.TryFind(path);
    }

    public static GameObject Find(string path)
    {
        GameObject go = TryFind(path);
        Assert.True(go != null, "nothing at " + path);
        return go;
    }

    public static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    public static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    public static string Sprite(string path)
    {
        return Get<UISprite>(path).spriteName;
    }

    public static bool Active(string path)
    {
        GameObject go = TryFind(path);
        return go != null && go.activeInHierarchy;
    }

    public static void Click(string path)
    {
        GameObject go = Find(path);
        string refused = Host.ClickRefused(go);
        Assert.True(refused == null, path + ": " + refused);
        Host.Click(go);
    }

    /// <summary>A showing button a prefab wired to a method: SendMessage to the object at path.</summary>
    public static void Call(string path, string method, object arg = null)
    {
        Assert.True(Find(path).activeInHierarchy, path + " is not showing");
        // A button named by the argument (the HUD's OnClick, a window's _OnClick) must be there and show, as the host requires.
        string refused = arg is string ? Host.NamedButtonRefused(Find(path), method, (string)arg) : null;
        Assert.True(refused == null, refused);
        if (arg == null)
            Find(path).SendMessage(method);
        else
            Find(path).SendMessage(method, arg);
    }

    public static void Frames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++)
            Engine.Step(dt);
    }

    public static UIManager UIManager
    {
        get { return UnitySingleton<UIManager>.Instance; }
    }

    public static Player Main
    {
        get { return UnitySingleton<PlayerManager>.Instance.MainPlayer; }
    }
}
