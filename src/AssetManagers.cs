using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A finished asset load: the asset the bundle held (a placeholder of the engine stand-in).</summary>
public class AssetBundleLoadAssetOperation
{
    readonly UnityEngine.Object asset;

    public AssetBundleLoadAssetOperation(UnityEngine.Object asset)
    {
        this.asset = asset;
    }

    public T GetAsset<T>() where T : UnityEngine.Object
    {
        return asset as T;
    }
}

public delegate void LoadedHander(AssetBundleLoadAssetOperation request);

public delegate void LoadedHanderUIEffect(AssetBundleLoadAssetOperation request, int useType);

/// <summary>Loads effects and UI effects from the asset bundles (Resources placeholders here), a frame later.</summary>
public class AssetBundleLoader
{
    public IEnumerator LoadEffect(string name, LoadedHander onLoaded, bool bCache)
    {
        yield return null;
        if (onLoaded != null)
            onLoaded(new AssetBundleLoadAssetOperation(string.IsNullOrEmpty(name) ? null : Resources.Load<GameObject>("Effect/" + name)));
    }

    public IEnumerator LoadUIEffect(string name, int useType, LoadedHanderUIEffect onLoaded)
    {
        yield return null;
        if (onLoaded != null)
            onLoaded(new AssetBundleLoadAssetOperation(string.IsNullOrEmpty(name) ? null : Resources.Load<GameObject>("Effect/" + name)), useType);
    }

    /// <summary>A texture by name (a blank placeholder named after it), a frame later.</summary>
    public IEnumerator LoadTexture(string name, LoadedHander onLoaded)
    {
        yield return null;
        if (onLoaded != null)
            onLoaded(new AssetBundleLoadAssetOperation(string.IsNullOrEmpty(name) ? null : Resources.Load<Texture>("Texture/" + name)));
    }
}

public static class AssetBundleManager
{
    public static AssetBundleLoader loader = new AssetBundleLoader();
}

/// <summary>Effect names by id ("effect_{id}").</summary>
public class EffectManager : UnitySingleton<EffectManager>
{
    public string GetEffectNameByID(int id)
    {
        return id <= 0 ? string.Empty : "effect_" + id;
    }
}

/// <summary>A pool of one model or effect: copies of its asset, handed out and taken back.</summary>
public class Pool
{
    public string name;
    readonly GameObject asset;
    readonly Stack<GameObject> free = new Stack<GameObject>();

    public Pool(string name, GameObject asset)
    {
        this.name = name;
        this.asset = asset;
    }

    public GameObject GetObject()
    {
        while (free.Count > 0)
        {
            GameObject go = free.Pop();
            if (go != null)
                return go;
        }
        GameObject copy = UnityEngine.Object.Instantiate<GameObject>(asset);
        copy.name = name;
        return copy;
    }

    public void Back(GameObject go)
    {
        go.SetActive(false);
        free.Push(go);
    }
}

/// <summary>Pools of models and effects by name.</summary>
public class PoolManager : UnitySingleton<PoolManager>
{
    readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    public void TryGetPoolObjct(string name, AssetType type, Action<Pool> onLoaded, bool bCache = false)
    {
        Pool pool;
        if (!pools.TryGetValue(name, out pool))
        {
            GameObject asset = Resources.Load<GameObject>(type + "/" + name);
            pool = asset == null ? null : new Pool(name, asset);
            if (pool != null)
                pools[name] = pool;
        }
        onLoaded(pool);
    }

    /// <summary>The pool of a plain object (such as "empobj", the empty object a model is built on).</summary>
    public Pool GetPool(string name)
    {
        Pool pool;
        if (!pools.TryGetValue(name, out pool))
            pools[name] = pool = new Pool(name, Resources.Load<GameObject>(name));
        return pool;
    }

    public void BackPool(string name, GameObject go)
    {
        Pool pool;
        if (pools.TryGetValue(name, out pool))
            pool.Back(go);
        else
            UnityEngine.Object.Destroy(go);
    }
}

/// <summary>Keeps a model's render queue above the widget it stands on.</summary>
public class SZUIRenderQueueToWidget : MonoBehaviour
{
    public int renderoffset;

    public void CHangeWIthNew()
    {
    }

    /// <summary>Plays the effect under it again.</summary>
    public void RePlay()
    {
    }
}

/// <summary>Plays a model's idle animation in the UI.</summary>
public class UIAnimator : MonoBehaviour
{
}
