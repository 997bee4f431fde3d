using UnityEngine;

/// <summary>
/// One component of type T, made on first use on its own object (its Awake already sees Instance), which a scene change keeps.
/// </summary>
public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = Object.FindObjectOfType<T>();
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                Object.DontDestroyOnLoad(go);
                go.SetActive(false);
                instance = go.AddComponent<T>();
                go.SetActive(true);
            }
            return instance;
        }
    }
}
