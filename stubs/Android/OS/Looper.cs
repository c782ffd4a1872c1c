// Stand-in for android.os.Looper: the one UI thread's message queue. Nothing runs by itself: the host pumps the queue
// (ActivityHost.RunUntilIdle), and the thread that pumps is the UI thread. Work posted with a delay waits
// until its time has come.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Looper _main = new Looper();

        private readonly object _lock = new object();
        private readonly List<(long Due, long Order, Action Work)> _queue = new List<(long, long, Action)>();
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private long _order;
        private int _pendingOperations;

        private Looper()
        {
            SynchronizationContext = new LooperSynchronizationContext(this);
        }

        public static Looper MainLooper => _main;

        /// <summary>
        /// Null until BindToCurrentThread runs, unlike Android, where the main looper's thread is
        /// fixed when the looper is prepared.
        /// </summary>
        public Thread Thread { get; private set; }

        public bool IsCurrentThread => Thread == Thread.CurrentThread;

        internal SynchronizationContext SynchronizationContext { get; }

        internal long Now => _clock.ElapsedMilliseconds;

        // The thread that calls this becomes the UI thread (the host calls it before it drives anything).
        internal void BindToCurrentThread()
        {
            Thread = Thread.CurrentThread;
            if (SynchronizationContext.Current != SynchronizationContext)
                SynchronizationContext.SetSynchronizationContext(SynchronizationContext);
        }

        // Drops every queued item without running it.
        internal void Clear()
        {
            lock (_lock)
                _queue.Clear();
        }

        internal void Post(Action work, long delayMillis = 0)
        {
            lock (_lock)
            {
                _queue.Add((Now + Math.Max(0, delayMillis), _order++, work));
                Monitor.PulseAll(_lock);
            }
        }

        internal void OperationStarted() => Interlocked.Increment(ref _pendingOperations);

        internal void OperationCompleted()
        {
            Interlocked.Decrement(ref _pendingOperations);
            lock (_lock)
                Monitor.PulseAll(_lock);
        }

        // Runs the next item whose time has come; false when none is due.
        internal bool RunOne()
        {
            Action work = null;
            lock (_lock)
            {
                var now = Now;
                var index = -1;
                for (var i = 0; i < _queue.Count; i++)
                {
                    if (_queue[i].Due <= now && (index < 0 || _queue[i].Due < _queue[index].Due
                        || (_queue[i].Due == _queue[index].Due && _queue[i].Order < _queue[index].Order)))
                        index = i;
                }
                if (index >= 0)
                {
                    work = _queue[index].Work;
                    _queue.RemoveAt(index);
                }
            }
            if (work == null)
                return false;
            work();
            return true;
        }

        // Waits (up to maxWait) until something is due or async work finished; gives the time left to wait for the
        // next delayed item, or -1 when the queue is empty.
        internal long WaitForWork(int maxWaitMillis)
        {
            lock (_lock)
            {
                var next = NextDue();
                if (next >= 0 && next <= Now)
                    return 0;
                var wait = next < 0 ? maxWaitMillis : (int)Math.Min(maxWaitMillis, next - Now);
                if (wait > 0)
                    Monitor.Wait(_lock, wait);
                next = NextDue();
                return next < 0 ? -1 : Math.Max(0, next - Now);
            }
        }

        internal bool IsEmpty
        {
            get
            {
                lock (_lock)
                    return _queue.Count == 0;
            }
        }

        internal int PendingOperations => Volatile.Read(ref _pendingOperations);

        private long NextDue()
        {
            long next = -1;
            foreach (var item in _queue)
            {
                if (next < 0 || item.Due < next)
                    next = item.Due;
            }
            return next;
        }

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    System.Exception error = null;
                    _looper.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (System.Exception e)
                        {
                            error = e;
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                    if (error != null)
                        throw error;
                }
            }

            public override void OperationStarted() => _looper.OperationStarted();

            public override void OperationCompleted() => _looper.OperationCompleted();

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        public Handler(Looper looper)
        {
            // A null looper falls back to the main looper here; on Android the Handler constructor
            // throws on a null looper.
            _looper = looper ?? Looper.MainLooper;
        }

        /// <summary>
        /// Always returns true here; on Android Post returns false when the looper is quitting.
        /// </summary>
        public bool Post(Action action)
        {
            _looper.Post(action);
            return true;
        }
    }
}
