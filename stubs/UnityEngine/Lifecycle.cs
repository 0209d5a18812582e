// Part of the plain stand-in for the Unity engine (headless): message dispatch (Awake, OnEnable, ...) by reflection.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> cache = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        // The most-derived declaration wins; private methods of base classes count too.
        static MethodInfo Find(Type type, string message, int argCount)
        {
            return cache.GetOrAdd((type, message, argCount), key =>
            {
                for (var t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == key.Item2 && x.GetParameters().Length == key.Item3 && !x.IsGenericMethodDefinition);
                    if (m != null) return m;
                }
                return null;
            });
        }

        internal static bool Has(MonoBehaviour mb, string message, int argCount = 0) { return Find(mb.GetType(), message, argCount) != null; }

        // Calls the message if the script declares it; an exception is logged and the caller goes on.
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var m = Find(mb.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                var result = m.Invoke(mb, args);
                if (result is IEnumerator routine && !mb.destroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogError(e); }
        }

        // Brings one script in line with its object's active state and its enabled flag:
        // Awake once when first active, then OnEnable/OnDisable on changes.
        internal static void Refresh(MonoBehaviour mb)
        {
            var go = mb.owner;
            if (mb.destroyed || go == null || go.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed) return;
                active = go.activeInHierarchy;
            }
            bool shouldRun = active && mb.enabled;
            if (shouldRun && !mb.enableCalled) { mb.enableCalled = true; Send(mb, "OnEnable"); }
            else if (!shouldRun && mb.enableCalled) { mb.enableCalled = false; Send(mb, "OnDisable"); }
            if (!go.activeInHierarchy) Scheduler.StopAll(mb);
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (var mb in root.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
            foreach (var child in root.transform.children.ToArray()) RefreshTree(child.gameObject);
        }
    }
}
