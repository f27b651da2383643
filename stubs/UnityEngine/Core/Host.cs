// Stand-in for Unity's player loop (the host drives frames), Time, coroutines and yield instructions, written for this project (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 1f / 60f;
        public static event Action onReset;
        public static event Action onLateUpdate;
        public static bool quitRequested;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        static readonly HashSet<long> _touching = new HashSet<long>();
        static GameObject _prefabRoot;
        static bool _inFrame, _endPhase;
        static long _fixedSteps;

        // Inactive root for prefabs: nothing under it ever runs.
        public static Transform prefabRoot
        {
            get
            {
                if (_prefabRoot == null)
                {
                    _prefabRoot = new GameObject("Prefabs");
                    _prefabRoot._activeSelf = false;
                }
                return _prefabRoot.transform;
            }
        }

        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(prefabRoot, false);
            return go;
        }

        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) MarkDestroyed(go);
            roots.Clear(); behaviours.Clear(); colliders.Clear(); cameras.Clear(); coroutines.Clear(); pendingDestroy.Clear(); _touching.Clear();
            _prefabRoot = null;
            Time.Restart();
            _fixedSteps = 0;
            Random.InitState(0);
            Resources.registry.Clear();
            PlayerPrefs.DeleteAll();
            Application.openedUrls.Clear();
            Application.systemLanguage = SystemLanguage.English;
            Input.Clear();
            quitRequested = false;
            onReset?.Invoke();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Seconds(float s) => Frames((int)Math.Ceiling(s / frameTime - 1e-3));

        public static void Frame()
        {
            _inFrame = true;
            try
            {
                Input.BeginFrame();
                Time.frameCount++;
                double now = Time.frameCount * (double)frameTime;
                Time.now = now;
                Time.deltaTime = frameTime;
                StartPass();
                Time.deltaTime = Time.fixedDeltaTime;
                while ((_fixedSteps + 1) * (double)Time.fixedDeltaTime <= now + 1e-9)
                {
                    _fixedSteps++;
                    Time.now = _fixedSteps * (double)Time.fixedDeltaTime;
                    foreach (MonoBehaviour mb in behaviours.ToArray())
                        if (Messages.Of(mb).FixedUpdate != null && mb.started && mb.isActiveAndEnabled) Messages.Call(mb, Messages.Of(mb).FixedUpdate);
                    foreach (Coroutine co in coroutines.ToArray())
                        if (co.kind == Coroutine.Wait.Fixed && !co.done) Step(co);
                    TriggerPass();
                }
                Time.now = now;
                Time.deltaTime = frameTime;
                StartPass();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (Messages.Of(mb).Update != null && mb.started && mb.isActiveAndEnabled) Messages.Call(mb, Messages.Of(mb).Update);
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && co.Ready()) Step(co);
                try { onLateUpdate?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
                _endPhase = true;
                foreach (Coroutine co in coroutines.ToArray())
                    if (co.kind == Coroutine.Wait.EndOfFrame && !co.done && co.frame <= Time.frameCount) Step(co);
                _endPhase = false;
                DestroyPending();
                behaviours.RemoveAll(b => b.destroyed);
                colliders.RemoveAll(c => c.destroyed);
                cameras.RemoveAll(c => c.destroyed);
                Input.EndFrame();
            }
            finally
            {
                _inFrame = false;
                _endPhase = false;
            }
        }

        static void StartPass()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Messages.Call(mb, Messages.Of(mb).Start);
            }
        }

        // Pre-order walk over the active objects of the scene.
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                GameObject go = t.gameObject;
                if (go.destroyed || !go._activeSelf) continue;
                yield return go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static Component Create(Type type, GameObject owner)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c._go = owner;
            return c;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Collider2D col) colliders.Add(col);
            else if (c is Camera cam) cameras.Add(cam);
        }

        internal static bool NeedsRectTransform(Type type)
        {
            return type == typeof(Canvas) || type == typeof(CanvasGroup) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type);
        }

        // ---- lifecycle ----

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb) Enable(mb);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                StopAll(mb);
                Disable(mb);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject._activeSelf) Deactivate(t.gameObject);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, Messages.Of(mb).Awake);
            }
            if (mb._enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Messages.Call(mb, Messages.Of(mb).OnEnable);
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Messages.Call(mb, Messages.Of(mb).OnDisable);
        }

        static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                GameObject[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (GameObject go in list)
                {
                    if (go.destroyed) continue;
                    if (go.activeInHierarchy) Deactivate(go);
                    go.transform.Attach(null);
                    roots.Remove(go);
                    MarkDestroyed(go);
                }
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopAll(mb);
            }
            foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
        }

        // ---- coroutines ----

        internal static void StopAll(MonoBehaviour mb)
        {
            if (mb.routines.Count == 0) return;
            foreach (Coroutine co in mb.routines.ToArray()) Stop(co);
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.routines.Remove(co);
            coroutines.Remove(co);
        }

        // Resumes a coroutine until it waits again or ends.
        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                co.kind = Coroutine.Wait.None;
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Stop(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    Stop(co);
                    foreach (Coroutine w in co.waiters.ToArray())
                        if (!w.done && w.kind == Coroutine.Wait.Nested) Step(w);
                    co.waiters.Clear();
                    return;
                }
                if (Wait(co, co.routine.Current)) return;
            }
        }

        // Sets what the coroutine waits for; false when it goes on at once.
        static bool Wait(Coroutine co, object y)
        {
            co.frame = Time.frameCount + 1;
            switch (y)
            {
                case WaitForSeconds w:
                    co.kind = Coroutine.Wait.Time;
                    co.until = Time.now + w.seconds;
                    return true;
                case WaitForFixedUpdate _:
                    co.kind = Coroutine.Wait.Fixed;
                    return true;
                case WaitForEndOfFrame _:
                    co.kind = Coroutine.Wait.EndOfFrame;
                    if (_inFrame && !_endPhase) co.frame = Time.frameCount;
                    return true;
                case Coroutine nested:
                    if (nested.done) return false;
                    co.kind = Coroutine.Wait.Nested;
                    nested.waiters.Add(co);
                    return true;
                case CustomYieldInstruction custom:
                    co.custom = custom;
                    co.kind = Coroutine.Wait.Custom;
                    return !co.Ready(true);
                case AsyncOperation op:
                    co.op = op;
                    co.kind = Coroutine.Wait.Async;
                    return true; // as in Unity, resumes on a later frame even when already done
                default:
                    co.kind = Coroutine.Wait.Frame;
                    return true;
            }
        }

        // ---- 2D triggers ----

        static void TriggerPass()
        {
            List<Collider2D> live = colliders.FindAll(c => !c.destroyed && c._enabled && c.gameObject.activeInHierarchy);
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Collider2D.Overlap(a, b)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    if (!_touching.Contains(key)) entered.Add(new[] { a, b });
                }
            _touching.Clear();
            _touching.UnionWith(now);
            foreach (Collider2D[] p in entered)
            {
                SendTrigger(p[0], p[1]);
                SendTrigger(p[1], p[0]);
            }
        }

        static void SendTrigger(Collider2D self, Collider2D other)
        {
            if (self.destroyed) return;
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, Messages.Of(mb).OnTriggerEnter2D, other);
        }
    }

    // Finds Unity messages by name on the most derived type (any access level) and calls them; caches per type.
    static class Messages
    {
        internal sealed class Set { internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnTriggerEnter2D; }
        static readonly Dictionary<Type, Set> _cache = new Dictionary<Type, Set>();

        internal static Set Of(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (_cache.TryGetValue(t, out Set s)) return s;
            s = new Set
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"), Update = Find(t, "Update"),
                FixedUpdate = Find(t, "FixedUpdate"), OnDisable = Find(t, "OnDisable"),
                OnTriggerEnter2D = Find(t, "OnTriggerEnter2D", typeof(Collider2D))
            };
            _cache[t] = s;
            return s;
        }

        static MethodInfo Find(Type type, string name, params Type[] args)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, flags, null, args, null);
                if (m != null) return m.IsAbstract || m.ContainsGenericParameters ? null : m;
            }
            return null;
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, params object[] args)
        {
            if (m == null) return;
            try { m.Invoke(mb, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; } = Host.frameTime;
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount { get; internal set; }
        internal static void Restart() { now = 0; frameCount = 0; deltaTime = Host.frameTime; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Time, Fixed, EndOfFrame, Nested, Custom, Async }
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal Wait kind;
        internal int frame;
        internal double until;
        internal CustomYieldInstruction custom;
        internal AsyncOperation op;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        // Whether it may resume now (first: checked at the yield itself, before the frame it waits for).
        internal bool Ready(bool first = false)
        {
            if (!first && Time.frameCount < frame) return false;
            switch (kind)
            {
                case Wait.Frame: return true;
                case Wait.Time: return Time.now >= until - 1e-6;
                case Wait.Custom:
                    try { return !custom.keepWaiting; }
                    catch (Exception e) { Debug.LogException(e); return false; }
                case Wait.Async: return op.isDone;
                default: return false;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Resumes the coroutine once keepWaiting turns false (checked at the yield and then each frame).
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
