// Part of the plain stand-in for the Unity engine (headless): Instantiate's deep copy of a GameObject tree.
// Copied as the engine's serialiser would: engine fields and the scripts' public or [SerializeField] fields;
// references into the copied tree point at the copies; events, delegates and dictionaries start fresh.
#pragma warning disable SYSLIB0050 // NonSerialized marks the stand-in's own bookkeeping fields
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Events and delegates are left as the clone's constructor made them. Unity serialises a
    /// UnityEvent's persistent listeners, so Instantiate copies those; here the clone loses them.
    /// </summary>
    internal static class Cloner
    {
        static readonly object Skip = new object();

        internal static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var copy = original.MemberwiseCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var created = new List<GameObject>();
            var root = Shell(go, null, map, created);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map, 0);
            root.name = go.name + "(Clone)";
            root.transform.position = go.transform.position;
            root.transform.eulerAngles = go.transform.eulerAngles;
            foreach (var g in created)
            {
                g.isAsset = false;
                Headless.Register(g);
                foreach (var mb in g.components.OfType<MonoBehaviour>()) Headless.Register(mb);
            }
            Lifecycle.RefreshTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject Shell(GameObject src, GameObject parent, Dictionary<object, object> map, List<GameObject> created)
        {
            var g = new GameObject(src.name, true) { tag = src.tag };
            g.SetActiveRaw(src.activeSelf);
            created.Add(g);
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) g.transform.AttachRaw(parent.transform);
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children) Shell(child.gameObject, g, map, created);
            return g;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    var v = Copy(f.GetValue(src), engine, map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object Copy(object v, bool engine, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsValueType || v is string) return v;
            if (v is Delegate || v is UnityEventBase || depth > 7) return Skip;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = Copy(a.GetValue(i), engine, map, depth + 1); copy.SetValue(e == Skip ? null : e, i); }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) { var e = Copy(item, engine, map, depth + 1); copy.Add(e == Skip ? null : e); }
                return copy;
            }
            if (v is IEnumerable) return Skip;
            // Reference values in the engine namespace that are not Objects are handed back
            // shared, not copied. So is every reference value held in an engine type's fields. An
            // AnimationCurve changed on the clone therefore also changes on the original, whereas
            // Unity's serialiser gives the clone its own copy.
            if (engine || (type.Namespace ?? "").StartsWith("UnityEngine")) return v;
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            object obj;
            try { obj = Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
            CopyFields(v, obj, type, map, depth + 1);
            return obj;
        }
    }
}
