// Stand-in for Unity's Instantiate: copies a hierarchy and what Unity would serialize in its components, written for this project (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly Engine = typeof(Object).Assembly;

        // original is a GameObject or one of its components.
        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> pairs = new List<Component>();
            GameObject root = Tree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);
            for (int i = 1; i < pairs.Count; i += 2) Host.Register(pairs[i]);

            Transform rt = root.transform, st = src.transform;
            rt.Attach(parent);
            if ((object)parent == null || worldStays)
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            if (root.activeInHierarchy) Host.Activate(root);
            return map[original];
        }

        static GameObject Tree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            Transform st = src.transform;
            GameObject go = new GameObject(src.name, st is RectTransform);
            go._activeSelf = src._activeSelf;
            Transform t = go.transform;
            t._lp = st._lp; t._lr = st._lr; t._ls = st._ls;
            if (st is RectTransform sr) ((RectTransform)t)._sizeDelta = sr._sizeDelta;
            t._parent = parent;
            if ((object)parent != null) parent.children.Add(t);
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = Host.Create(c.GetType(), go);
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add(c);
                pairs.Add(copy);
            }
            foreach (Transform child in st.children) Tree(child.gameObject, t, map, pairs);
            return go;
        }

        static IEnumerable<Type> Chain(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(RectTransform) && t != typeof(object); t = t.BaseType)
                yield return t;
        }

        // Engine types keep all their data; game types keep what Unity serializes (public or [SerializeField], not readonly).
        static bool Copied(FieldInfo f)
        {
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == Engine) return true;
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections such as int[][] or List<List<int>> pass this check, so the stub
            // copies them, while Unity's serializer does not serialize nested arrays or lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == Engine) return !t.IsInterface;
            if (t.IsAbstract || t.IsInterface || t.Assembly == typeof(object).Assembly || t.Assembly.GetName().Name.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (Type t in Chain(src.GetType()))
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (Copied(f)) f.SetValue(dst, Value(f.GetValue(src), map, depth));
        }

        static object Value(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is Type) return v;
            if (depth > 10) return null;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(Value(e, map, depth + 1));
                return r;
            }
            if (t.IsValueType)
            {
                if (t.Assembly == Engine) return v;
                CopyFields(v, v, map, depth + 1); // v is a fresh box: deep-copy its references in place
                return v;
            }
            if (!Serializable(t)) return v;
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
