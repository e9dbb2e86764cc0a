// Stand-in for the RSG promise library: synchronous promises with chaining, rejection, All/Sequence and tracking.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    public enum PromiseState { Pending, Rejected, Resolved }

    public interface IPromiseInfo
    {
        int Id { get; }
        string Name { get; }
    }

    /// <summary>
    /// The library's IPromise has more members, such as Catch and Then overloads that take a
    /// rejection handler; this one offers only these three.
    /// </summary>
    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Then(Func<IPromise> onResolved);
        void Done();
    }

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }

    public class Promise : IPromise, IPromiseInfo
    {
        public static bool EnablePromiseTracking;
        public static HashSet<IPromiseInfo> pendingPromises = new HashSet<IPromiseInfo>();
        // Rejections that reach Done(); without a subscriber they are logged through Debug.LogException.
        public static event EventHandler<ExceptionEventArgs> UnhandledException;
        private static int nextId;

        private List<Action> settledHandlers;
        private Exception rejection;

        public Promise()
        {
            Id = ++nextId;
            if (EnablePromiseTracking) pendingPromises.Add(this);
        }

        public int Id { get; }
        public string Name { get; private set; }
        public PromiseState CurState { get; private set; }

        public IPromise WithName(string name)
        {
            Name = name;
            return this;
        }

        public void Resolve() => Settle(PromiseState.Resolved, null);

        public void Reject(Exception ex) => Settle(PromiseState.Rejected, ex ?? new ArgumentNullException(nameof(ex)));

        private void Settle(PromiseState state, Exception ex)
        {
            // The library throws its own PromiseStateException here rather than an
            // InvalidOperationException.
            if (CurState != PromiseState.Pending)
                throw new InvalidOperationException($"Cannot {(state == PromiseState.Resolved ? "resolve" : "reject")} {this}: it is already {CurState}.");
            CurState = state;
            rejection = ex;
            pendingPromises.Remove(this);
            var handlers = settledHandlers;
            settledHandlers = null;
            if (handlers != null) foreach (var h in handlers) h();
        }

        // Runs the handler once the promise is settled: at once when it already is.
        private void OnSettled(Action handler)
        {
            if (CurState == PromiseState.Pending) (settledHandlers ??= new List<Action>()).Add(handler);
            else handler();
        }

        // Settles target the same way as this promise, when this one settles.
        private void ForwardTo(Promise target) => OnSettled(() =>
        {
            if (CurState == PromiseState.Resolved) target.Resolve();
            else target.Reject(rejection);
        });

        public IPromise Then(Action onResolved) => Chain(() => { onResolved(); return null; }, true);

        public IPromise Then(Func<IPromise> onResolved) => Chain(onResolved, false);

        // The result settles as the promise returned by the callback (null: at once, for an Action).
        private IPromise Chain(Func<IPromise> onResolved, bool isAction)
        {
            var result = new Promise();
            OnSettled(() =>
            {
                if (CurState == PromiseState.Rejected) { result.Reject(rejection); return; }
                IPromise next;
                try { next = onResolved(); }
                catch (Exception e) { result.Reject(e); return; }
                if (next == null && isAction) result.Resolve();
                else if (next == null) result.Reject(new InvalidOperationException("A Then callback returned no promise."));
                else ((Promise)next).ForwardTo(result);
            });
            return result;
        }

        public void Done() => OnSettled(() =>
        {
            if (CurState == PromiseState.Rejected) ReportUnhandled(this, rejection);
        });

        private static void ReportUnhandled(object sender, Exception ex)
        {
            var handler = UnhandledException;
            // The library raises this event only when it has subscribers and otherwise drops the
            // exception; logging it is particular to this stub.
            if (handler != null) handler(sender, new ExceptionEventArgs(ex));
            else UnityEngine.Debug.LogException(ex);
        }

        public static IPromise Resolved()
        {
            var p = new Promise();
            p.Resolve();
            return p;
        }

        public static IPromise Rejected(Exception ex)
        {
            var p = new Promise();
            p.Reject(ex);
            return p;
        }

        // Resolves when every promise has resolved; rejects with the first rejection.
        public static IPromise All(params IPromise[] promises)
        {
            var result = new Promise();
            int remaining = promises.Length;
            if (remaining == 0) result.Resolve();
            // Each element is cast to Promise, so any other IPromise implementation throws
            // InvalidCastException; the library accepts any IPromise.
            foreach (Promise p in promises)
            {
                p.OnSettled(() =>
                {
                    if (result.CurState != PromiseState.Pending) return;
                    if (p.CurState == PromiseState.Rejected) result.Reject(p.rejection);
                    else if (--remaining == 0) result.Resolve();
                });
            }
            return result;
        }

        // Runs each function after the promise of the previous one has resolved.
        public static IPromise Sequence(IEnumerable<Func<IPromise>> fns) =>
            fns.Aggregate(Resolved(), (prev, fn) => prev.Then(fn));

        public override string ToString() => $"{Name ?? "Promise"} #{Id} ({CurState})";
    }
}
