// Stand-in for UnityEngine's Object: names, Instantiate/Destroy and Unity's "destroyed equals null" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool destroyPending;
        string _name;

        public virtual string name { get => _name ?? ""; set => _name = value; }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = (object)x == null, yn = (object)y == null;
            if (xn && yn) return true;
            if (yn) return x.destroyed;
            if (xn) return y.destroyed;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Clone.Of(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone.Of(original, position, rotation);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            // Called off the main thread, Destroy and DestroyImmediate do nothing here, while
            // Unity throws when they are called from another thread.
            if (IsNull(obj) || EngineHost.OffMainThread()) return;
            obj.destroyPending = true;
            EngineHost.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyObject(Object obj) => Destroy(obj, 0f);
        public static void DestroyImmediate(Object obj) { if (!EngineHost.OffMainThread()) EngineHost.DestroyNow(obj); }

        /// <summary>Called (by EngineHost) when the object really goes away.</summary>
        internal virtual void DoDestroy() { destroyed = true; }

        /// <summary>A copy of a non-GameObject object (asset or component data).</summary>
        internal virtual Object ShallowCopy() => (Object)MemberwiseClone();
    }

    /// <summary>Instantiate: copies a GameObject hierarchy and remaps references into it, as the engine does.
    /// Project scripts are made afresh (field initialisers run) and get the original's public fields the engine
    /// would serialise (values, strings, object references, arrays and lists of those); engine components are copied whole.</summary>
    static class Clone
    {
        internal static Object Of(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.destroyed = false; copy.destroyPending = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var kv in map)
                if (kv.Value is Component c && !(c is Transform)) CopyFields((Component)kv.Key, c, map);
            // The copy joins the scene: behaviours wake up as after AddComponent.
            var all = new List<GameObject>();
            Collect(root, all);
            foreach (var go in all) EngineHost.Register(go);
            foreach (var go in all)
                foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) EngineHost.RegisterBehaviour(mb);
            return original is GameObject ? root : map[original];
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src, true);
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                if (c is Transform t)
                {
                    go.transform.localPosition = t.localPosition; go.transform.localRotation = t.localRotation;
                    go.transform.localScale = t.localScale;
                    map[t] = go.transform;
                    continue;
                }
                Component copy;
                if (IsEngineType(c.GetType())) { copy = (Component)c.ShallowCopy(); copy.ResetForCopy(go); }
                else { copy = (Component)Activator.CreateInstance(c.GetType(), true); copy.Attach(go); }
                if (c is Behaviour b) ((Behaviour)copy).enabledRaw = b.enabledRaw;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        static readonly object Skip = new object();

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = IsEngineType(src.GetType());
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engine)
                    {   // already copied whole: point references into the copy, give it its own arrays and lists
                        object v = f.GetValue(dst);
                        if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(dst, n);
                        else if (v is Array a) f.SetValue(dst, ShallowList(a, Array.CreateInstance(a.GetType().GetElementType(), a.Length), map));
                        else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                            f.SetValue(dst, ShallowList(l, (IList)Activator.CreateInstance(v.GetType()), map));
                        continue;
                    }
                    // Only public fields are carried over here, while Unity also copies private
                    // fields marked SerializeField.
                    if (!f.IsPublic || f.IsInitOnly || f.IsNotSerialized) continue;
                    object c = Copy(f.GetValue(src), f.FieldType, map);
                    if (c != Skip) f.SetValue(dst, c);
                }
        }

        static IList ShallowList(IList src, IList dst, Dictionary<Object, Object> map)
        {
            for (int i = 0; i < src.Count; i++)
            {
                object e = src[i] is Object o && map.TryGetValue(o, out var n) ? n : src[i];
                if (dst is Array) dst[i] = e; else dst.Add(e);
            }
            return dst;
        }

        static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (type.IsValueType || type == typeof(string)) return value;
            if (typeof(Object).IsAssignableFrom(type))
                return value is Object o && map.TryGetValue(o, out var n) ? n : value;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                if (value == null) return null;
                Type et = type.GetElementType();
                var src = (Array)value;
                var arr = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e = Copy(src.GetValue(i), et, map);
                    if (e == Skip) return Skip;
                    arr.SetValue(e, i);
                }
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value == null) return null;
                Type et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)value)
                {
                    object c = Copy(e, et, map);
                    if (c == Skip) return Skip;
                    list.Add(c);
                }
                return list;
            }
            // Unity also copies fields holding instances of classes marked Serializable, so such
            // fields can differ from a copy made by the engine.
            return Skip;   // other classes are not serialised: the copy keeps what its initialiser made
        }
    }
}
