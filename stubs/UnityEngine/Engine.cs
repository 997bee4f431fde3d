// Stand-in for the Unity engine, written for this project (it is not Unity's code). Prefabs, scenes
// and art do not exist, so: Transform.Find/FindChild of a missing path makes the empty child the prefab
// would have held; GetComponent of a missing concrete component adds it; Resources.Load gives an empty
// placeholder named after the asset, carrying the MonoBehaviour whose class has that name (found by
// reflection over the loaded assemblies) where one exists; textures, sounds, models and effects are
// blank placeholders; NavMesh paths are straight lines.
// Engine (not Unity API) is the frame loop the Unity player would run; the host and the tests call it.
// Deterministic and single-threaded; Time is simulated and advanced only by Engine.Step.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Phase { Immediate, Update, EndOfFrame }
        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float time, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Roots
        {
            get
            {
                var res = new List<GameObject>();
                foreach (var g in objects) if (!g.destroyed && !g.asset && g.transform.parent == null) res.Add(g);
                return res;
            }
        }

        public static void Step(float deltaTime = 0.02f)
        {
            Time.Advance(deltaTime);
            var live = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour b) live.Add(b);
            foreach (var b in live)
                if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per Step, before Update, whatever deltaTime and
            // Time.fixedDeltaTime are; Unity runs it zero or more times per frame to keep pace
            // with fixedDeltaTime.
            Each(live, "FixedUpdate");
            Each(live, "Update");
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.time > Time.time + 1e-4f) continue;
                if (!inv.owner) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0f) inv.time += inv.repeat; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
            RunCoroutines(Phase.Update);
            Each(live, "LateUpdate");
            RunCoroutines(Phase.EndOfFrame);
            foreach (var kv in timedDestroy.ToArray())
                if (kv.Value <= Time.time + 1e-4f) { timedDestroy.Remove(kv); Object.Destroy(kv.Key); }
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) Object.DestroyNow(o);
            }
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null) g.DestroyTree();
            objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); timedDestroy.Clear();
            Time.Reset();
            Random.Reset();
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
        }

        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (var b in live) if (b.live && b.started && !b.destroyed) Call(b, message);
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (var c in coroutines.ToArray()) if (c.Ready(phase)) c.Run(phase);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void DestroyLater(Object o, float t) => timedDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        internal static bool Call(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    var pt = ps[0].ParameterType;
                    args = new[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
                }
                var r = m.Invoke(c, args);
                // Any message whose method returns an IEnumerator is started as a coroutine here,
                // including Update, Awake, Invoke targets and SendMessage receivers; Unity does
                // this only for Start and some event messages, and reports an error for an Update
                // written as a coroutine.
                if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static bool Send(GameObject g, string name, object arg)
        {
            bool any = false;
            if (!g.activeInHierarchy) return false;
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) any |= Call(c, name, arg);
            return any;
        }

        internal static void Activate(GameObject root)
        {
            foreach (var c in root.components.ToArray()) if (c is Behaviour b) Refresh(b);
            foreach (var ch in root.transform.children.ToArray()) Activate(ch.gameObject);
        }

        internal static void Refresh(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; if (b is MonoBehaviour) Call(b, "Awake"); }
            if (b.destroyed) return;
            bool should = b.gameObject.activeInHierarchy && b.enabledField;
            if (should && !b.live) { b.live = true; if (b is MonoBehaviour) Call(b, "OnEnable"); }
            else if (!should && b.live) { b.live = false; if (b is MonoBehaviour) Call(b, "OnDisable"); }
        }

        internal static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.live) { b.live = false; if (b is MonoBehaviour) Call(b, "OnDisable"); }
                if (b.awoken && b is MonoBehaviour) Call(b, "OnDestroy");
                coroutines.ForEach(co => { if (co.owner == b) co.done = true; });
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            frameCount++;
            // realtimeSinceStartup grows only by the simulated step, not with the real clock as in
            // Unity, so 50 default Steps of 0.02 give exactly 1 second however long they took.
            unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
