// Stands in for the engine's coroutine machinery: Coroutine, YieldInstruction and the wait instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Child, Poll }
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Wait wait;
        internal int frame;
        internal float until;
        internal Func<bool> keepWaiting;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) { this.owner = owner; this.routine = routine; this.methodName = methodName; }

        internal void Step()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (done) return;
            if (!more) { Finish(); return; }
            Suspend(routine.Current);
        }

        void Suspend(object y)
        {
            frame = Time.frameCount;
            keepWaiting = null;
            wait = Wait.Frame;
            switch (y)
            {
                case WaitForSeconds w: wait = Wait.Seconds; until = Time.time + w.seconds; break;
                case WaitForFixedUpdate _: wait = Wait.Fixed; break;
                case WaitForEndOfFrame _: wait = Wait.EndOfFrame; break;
                case Coroutine c: if (!c.done) { wait = Wait.Child; c.waiters.Add(this); } break;
                case AsyncOperation op: wait = Wait.Poll; keepWaiting = () => !op.isDone; break;
                case CustomYieldInstruction cy: wait = Wait.Poll; keepWaiting = () => cy.keepWaiting; break;
                case IEnumerator e:
                    var child = Engine.StartCoroutine(owner, e, null);
                    if (child != null && !child.done) { wait = Wait.Child; child.waiters.Add(this); }
                    break;
            }
        }

        internal bool Ready()
        {
            switch (wait)
            {
                case Wait.Frame: return Time.frameCount > frame;
                case Wait.Seconds: return Time.frameCount > frame && Time.time >= until;
                case Wait.Poll: return Time.frameCount > frame && !keepWaiting();
                default: return false;
            }
        }

        internal void Stop() { if (!done) Finish(); }

        void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
            Engine.coroutines.Remove(this);
            foreach (var w in waiters.ToArray()) if (!w.done && w.wait == Wait.Child) w.Step();
            waiters.Clear();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action activate;
        internal bool done;
        public float progress { get; internal set; }
        public bool isDone { get { return done; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// A handler added after Complete is never called here, whereas Unity calls a handler
        /// registered after completion right away.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { progress = 1f; done = true; completed?.Invoke(this); }
    }
}
