// Stands in for the Unity engine: Object.Instantiate. A copy of the object's whole hierarchy with
// its components: serialized fields (public or [SerializeField], not [NonSerialized]; for the
// engine's own components every field not marked [NonSerialized]) are copied by reflection;
// references to objects or components inside the copied hierarchy point at their copies; arrays,
// List<T> and [Serializable] classes are copied deeply. The copy wakes up (Awake, OnEnable) only
// once it is complete.
// Unity's serialization rules are read from [Serializable]/[NonSerialized] (SYSLIB0050 is about .NET's formatters).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).m_GameObject;
            if (src == null) return original.ShallowCopy();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            copy.name = src.name + "(Clone)";
            Transform t = copy.m_Transform;
            t.m_LocalPosition = position ?? src.m_Transform.position;
            t.m_LocalRotation = rotation ?? src.m_Transform.rotation;
            t.m_LocalScale = src.m_Transform.lossyScale;
            GoLive(copy);
            EngineLoop.RefreshHierarchy(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                if (child.m_Destroyed) continue;
                GameObject cc = CopyTree(child.m_GameObject, map);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        internal static void GoLive(GameObject go)
        {
            go.m_IsTemplate = false;
            EngineLoop.s_Objects.Add(go);
            foreach (Component c in go.m_Components) if (!(c is Transform)) EngineLoop.Register(c);
            foreach (Transform child in go.m_Transform.m_Children) GoLive(child.m_GameObject);
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>The fields Unity would serialize for this type (and its bases up to Component).</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] r;
            if (s_Fields.TryGetValue(type, out r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) continue;
                    if (!IsEngineType(t) && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
                    list.Add(f);
                }
            s_Fields[type] = r = list.ToArray();
            return r;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                bool ok;
                object v = CopyValue(f.GetValue(src), f.FieldType, map, out ok);
                if (ok) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, out bool ok)
        {
            ok = true;
            // A null field of a [Serializable] class stays null in the copy, while Unity's
            // serializer gives the copy a new instance of that class.
            if (v == null) return null;
            Type vt = v.GetType();
            // Every struct is copied as a whole value here. Object references inside a struct keep
            // pointing at the originals, and structs that are not [Serializable] are copied too.
            // Unity leaves a struct field that is not [Serializable] at its default, and it remaps
            // references in serialized structs to the copied hierarchy.
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return v;
            if (v is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)v, out mapped) ? mapped : v;
            }
            if (vt.IsArray)
            {
                Array a = (Array)v;
                Array na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    bool eok;
                    object e = CopyValue(a.GetValue(i), vt.GetElementType(), map, out eok);
                    if (eok) na.SetValue(e, i);
                }
                return na;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(vt);
                foreach (object o in (IList)v)
                {
                    bool eok;
                    object e = CopyValue(o, vt.GetGenericArguments()[0], map, out eok);
                    l.Add(eok ? e : null);
                }
                return l;
            }
            if (vt.IsClass && (vt.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(vt) && !IsEngineType(vt)
                && (vt.Namespace == null || !vt.Namespace.StartsWith("System")))
            {
                object n = Activator.CreateInstance(vt, true);
                CopyFields(v, n, map);
                return n;
            }
            if (v is AnimationEvent) return v;
            ok = false;
            return null;
        }
    }
}
