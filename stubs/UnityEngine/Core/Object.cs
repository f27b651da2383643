// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour, written for this project (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        internal int id = ++_nextId;
        internal bool destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Equality goes by reference alone in this stub, so a destroyed object's Equals(null) is
        /// false, unlike Unity, where Equals treats a destroyed object as equal to null just as the
        /// == operator does.
        /// </summary>
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Cloner.Clone(original, parent, worldPositionStays);

        // Deferred to the end of the current (or next) frame, as in Unity.
        public static void Destroy(GameObject obj)
        {
            // Only GameObjects can be passed here, unlike Unity, whose Destroy takes any Object,
            // so a single component cannot be removed with it.
            if (!IsNull(obj) && !Host.pendingDestroy.Contains(obj)) Host.pendingDestroy.Add(obj);
        }

        /// <summary>
        /// Only components are matched here, so asking for typeof(GameObject) gives null, unlike
        /// Unity, which can return a GameObject.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.ActiveObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Host.ActiveObjects())
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _activeSelf = true;
        internal Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Host.roots.Add(this); }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            _transform = (Transform)Host.Create(rect ? typeof(RectTransform) : typeof(Transform), this);
            components.Add(_transform);
        }

        public Transform transform => _transform;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !destroyed && _activeSelf && ((object)_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value || destroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return MakeRectTransform();
            if (Host.NeedsRectTransform(type)) MakeRectTransform();
            Component c = Host.Create(type, this);
            components.Add(c);
            Host.Register(c);
            c.OnAdded();
            if (c is MonoBehaviour mb && activeInHierarchy) Host.Enable(mb);
            return c;
        }

        // Turns this object's Transform into a RectTransform (children, parent and local values kept).
        internal RectTransform MakeRectTransform()
        {
            if (_transform is RectTransform r) return r;
            Transform old = _transform;
            if (components.Exists(c => c is MonoBehaviour mb && mb.awoken)) Debug.LogWarning("'" + name + "' got a RectTransform after other components: references to its old Transform are stale.");
            r = (RectTransform)Host.Create(typeof(RectTransform), this);
            r._lp = old._lp; r._lr = old._lr; r._ls = old._ls;
            r._parent = old._parent;
            if ((object)old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = r;
            r.children.AddRange(old.children);
            foreach (Transform c in r.children) c._parent = r;
            old.children.Clear();
            components[0] = r;
            _transform = r;
            old.destroyed = true;
            return r;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            Component c = GetComponent(typeof(T));
            if (c != null) return (T)(object)c;
            foreach (Transform t in _transform.children)
            {
                T r = t.gameObject.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform t in _transform.children) t.gameObject.Collect(list, includeInactive);
        }

        /// <summary>
        /// The name is compared whole, so a path such as "Parent/Child" finds only an object
        /// literally named that, unlike Unity, which follows a slash-separated path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.ActiveObjects())
                if (go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject => _go;
        public Transform transform => _go._transform;
        public override string name { get { return _go.name; } set { _go.name = value; } }
        internal virtual void OnAdded() { }

        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && _go.activeInHierarchy)
                {
                    if (value) Host.Enable(mb); else Host.Disable(mb);
                }
            }
        }
        public bool isActiveAndEnabled => _enabled && !destroyed && _go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        // Runs the routine at once up to its first yield. Deactivating this object stops it; disabling this behaviour does not.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            routines.Add(co);
            Host.coroutines.Add(co);
            Host.Step(co);
            return co;
        }
    }
}
