// Stand-in for the Unity engine, written for this project (it is not Unity's code). Prefabs, scenes
// and art do not exist, so: Transform.Find/FindChild of a missing path makes the empty child the prefab
// would have held; GetComponent of a missing concrete component adds it; Resources.Load gives an empty
// placeholder named after the asset, carrying the MonoBehaviour whose class has that name (found by
// reflection over the loaded assemblies) where one exists; textures, sounds, models and effects are
// blank placeholders; NavMesh paths are straight lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool asset;
        /// <summary>
        /// Any string is accepted as a tag and any number as a layer here; Unity throws when a tag
        /// is set that is not defined in the project's tag list, and keeps layer within 0 to 31.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;

        internal GameObject(string name, bool unused)
        {
            this.name = name ?? "New Game Object";
            transform = new Transform();
            transform.Init(this);
            components.Add(transform);
            Engine.objects.Add(this);
        }
        public GameObject() : this("New Game Object", false) { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (var t in types) AddComponent(t);
        }

        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var g = t.gameObject;
                    if (g.destroyed || !g.activeSelfField || g.asset) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed) return;
            activeSelfField = value;
            Engine.Activate(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && Find(req) == null && !req.IsAbstract) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Init(this);
            components.Add(c);
            if (activeInHierarchy) Engine.Refresh(c);
            return c;
        }

        internal Component Find(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        static bool Addable(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && !t.ContainsGenericParameters;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            if (destroyed) return null;
            var c = Find(type);
            if (c == null && Addable(type)) c = AddComponent(type);
            return c;
        }
        public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        public Component[] GetComponents(Type type)
        {
            var res = new List<Component>();
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) res.Add(c);
            return res.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => result.AddRange(GetComponentsInChildren<T>(includeInactive));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var res = new List<Component>();
            Collect(this, type, includeInactive, res);
            return res.ToArray();
        }
        static void Collect(GameObject g, Type type, bool inactive, List<Component> res)
        {
            if (g.destroyed || (!inactive && !g.activeInHierarchy)) return;
            foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) res.Add(c);
            foreach (var ch in g.transform.children.ToArray()) Collect(ch.gameObject, type, inactive, res);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        /// <summary>
        /// Every ancestor is searched, inactive ones included; Unity's GetComponentInParent without
        /// includeInactive skips components on inactive game objects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.Find(type);
                if (c != null) return c;
            }
            return null;
        }
        /// <summary>
        /// includeInactive is ignored, so components on inactive ancestors are always returned;
        /// Unity leaves them out unless it is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var res = new List<T>();
            for (var t = transform; t != null; t = t.parent) res.AddRange(t.gameObject.GetComponents<T>());
            return res.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (var t = transform; t != null; t = t.parent) any |= Engine.Send(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (var t in GetComponentsInChildren<Transform>(false))
                any |= Engine.Send(t.gameObject, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (var r in Engine.Roots)
            {
                if (!r.activeInHierarchy) continue;
                if (slash >= 0)
                {
                    // A path whose first part names an active root always yields an object,
                    // because Transform.Find builds any missing rest and an inactive target is
                    // returned as well; Unity gives null for a missing or inactive target.
                    if (r.name == path.Substring(0, slash)) return r.transform.Find(path.Substring(slash + 1)).gameObject;
                }
                else
                {
                    var hit = FindActive(r.transform, path);
                    if (hit != null) return hit;
                }
            }
            return null;
        }
        static GameObject FindActive(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t.gameObject;
            foreach (var c in t.children.ToArray())
            {
                var hit = FindActive(c, name);
                if (hit != null) return hit;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// An unknown tag just gives an empty array here; Unity throws a UnityException when the
        /// tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var res = new List<GameObject>();
            foreach (var g in Engine.objects.ToArray()) if (g.tag == tag && g.activeInHierarchy) res.Add(g);
            return res.ToArray();
        }

        internal void RemoveComponent(Component c)
        {
            Engine.Kill(c);
            components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (var c in components.ToArray()) if (!(c is Transform)) Engine.Kill(c);
            foreach (var ch in transform.children.ToArray()) ch.gameObject.DestroyTree();
            destroyed = true;
            transform.destroyed = true;
            transform.SetParentRaw(null);
            Engine.objects.Remove(this);
        }
    }
}
