using UnityEngine;

/// <summary>The game's GameObject helpers.</summary>
public static class GameObjectExtension
{
    /// <summary>The component of type T, added when the object has none.</summary>
    public static T TryGetComponent<T>(this GameObject go) where T : Component
    {
        return Helper.TryGetComponent<T>(go);
    }
}
