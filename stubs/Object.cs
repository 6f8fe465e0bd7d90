// Plain stand-in of the Unity engine: Object (null semantics, Destroy, Instantiate with its prefab copier, Find), attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>AddComponent adds the required component first when it is missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }

    public class Object
    {
        internal bool destroyed;
        string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => this ? name + " (" + GetType().FullName + ")" : "null";

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the target's hierarchy, so passing a child keeps its whole tree;
            // Unity only honours root objects and warns for any other.
            if (go) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Prefab.Copy(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Prefab.Copy(original, null, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Prefab.Copy(original, parent, null, null);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Found(type).FirstOrDefault();
        static IEnumerable<Object> Found(Type type) =>
            Engine.Objects(false).SelectMany(g => g.components.ToArray()).Where(type.IsInstanceOfType);
    }

    /// <summary>Instantiate: copies a hierarchy with its components' serialized fields, remapping inner references.</summary>
    static class Prefab
    {
        static readonly object Skip = new object();
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static T Copy<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Only GameObjects and components can be copied here; Unity also instantiates other
            // Objects such as ScriptableObjects.
            if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
            var map = new Dictionary<object, object>();
            GameObject root;
            Engine.hold++;
            try
            {
                root = Tree(src, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            }
            finally { Engine.hold--; }
            root.name = src.name + "(Clone)";
            Transform t = root.transform, st = src.transform;
            if (parent != null) t.SetParent(parent, false);
            else { t.localPosition = position ?? st.position; t.localRotation = rotation ?? st.rotation; }
            Engine.Activate(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject Tree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.activeSelf };
            Transform st = s.transform;
            if (st is RectTransform srt) g.AddComponent<RectTransform>().sizeDelta = srt.sizeDelta;
            Transform t = g.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[s] = g; map[st] = t;
            foreach (Component c in s.components)
                if (!(c is Transform)) { var n = (Component)Activator.CreateInstance(c.GetType(), true); g.Attach(n); map[c] = n; }
            foreach (Transform child in st.children) Tree(child.gameObject, map).transform.SetParent(t, false);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object v = Value(f.GetValue(src), map);
                    if (v != Skip) f.SetValue(dst, v);
                }
        }

        static object Value(object v, Dictionary<object, object> map)
        {
            // A null field of a [Serializable] class stays null in the copy, whereas Unity's
            // serializer gives the clone a new instance of that class.
            if (v == null || v is string || v is ValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object c) ? c : o;
            Type t = v.GetType();
            // Nested arrays and lists are copied too, although Unity's serializer does not
            // serialize an array or list whose elements are arrays or lists.
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Item(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Item(e, map));
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map);
                return n;
            }
            return Skip;
        }

        static object Item(object v, Dictionary<object, object> map) { object c = Value(v, map); return c == Skip ? null : c; }
    }
}
