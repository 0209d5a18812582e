// Part of the plain stand-in for the Unity engine (headless): coroutines and what they can wait for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation() { }
        /// <summary>
        /// Always reports done and full progress. A coroutine that yields one resumes on the next
        /// frame, while in Unity these report the real state of the operation.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeAt;
        internal int yieldFrame;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool AtEndOfFrame { get { return waitingFor is WaitForEndOfFrame; } }

        internal bool Ready()
        {
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine c: return c.finished;
                case AsyncOperation a: return a.isDone;
                case CustomYieldInstruction y: return !y.keepWaiting;
                default: return true;
            }
        }

        internal void Stop() { finished = true; stack.Clear(); }

        // Runs the routine to its next yield; a nested IEnumerator runs at once, as in the engine.
        internal void Step()
        {
            while (!finished)
            {
                if (stack.Count == 0) { finished = true; return; }
                var e = stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { Debug.LogError(ex); Stop(); return; }
                if (finished) return;
                if (!moved) { stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                yieldFrame = Headless.frameCount;
                return;
            }
        }
    }

    internal static class Scheduler
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            // Unity refuses, with an error, to start a coroutine on an inactive game object. Here
            // the routine starts anyway and runs up to its first yield, and ResumeFrame stops it
            // at the next check because OwnerGone sees the object inactive.
            if (routine == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine(owner, routine);
            running.Add(co);
            co.Step();
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running) if (co.owner == owner) co.Stop();
        }

        static bool OwnerGone(Coroutine co)
        {
            var mb = co.owner;
            return mb.destroyed || (mb.owner != null && !mb.owner.activeInHierarchy);
        }

        // After Update: everything but WaitForEndOfFrame that yielded in an earlier frame and is ready.
        internal static void ResumeFrame(int frame)
        {
            foreach (var co in running.ToArray())
            {
                if (co.finished || co.AtEndOfFrame || co.yieldFrame >= frame) continue;
                if (OwnerGone(co)) { co.Stop(); continue; }
                if (co.Ready()) co.Step();
            }
        }

        internal static void ResumeEndOfFrame()
        {
            foreach (var co in running.ToArray())
            {
                if (co.finished || !co.AtEndOfFrame) continue;
                if (OwnerGone(co)) { co.Stop(); continue; }
                co.Step();
            }
            running.RemoveAll(c => c.finished);
        }

        internal static void Clear() { foreach (var co in running) co.Stop(); running.Clear(); }
    }
}
