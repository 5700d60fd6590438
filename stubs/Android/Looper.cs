// Stand-in for Android's main looper: one thread that runs posted work in order, with a
// SynchronizationContext, since the app's pages continue on
// TaskScheduler.FromCurrentSynchronizationContext(). After each run of work it calls Idle, where
// the platform stand-in draws the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;

        Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static Looper MainLooper { get; private set; }

        /// <summary>Errors that escaped the app's code on this looper; a real phone would crash.</summary>
        public List<Exception> Errors { get; } = new List<Exception>();

        public event Action Idle;

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        /// <summary>
        /// Starts a new background thread and ends the queue of any earlier looper; Android instead
        /// prepares the calling thread and throws when the main looper was already prepared.
        /// </summary>
        public static Looper PrepareMainLooper()
        {
            MainLooper?._queue.CompleteAdding();
            return MainLooper = new Looper();
        }

        public void Post(Action action)
        {
            _queue.Add(action);
        }

        /// <summary>
        /// Has no counterpart on Android's Looper: it blocks until the work has run on the looper
        /// thread, or runs it inline when already there.
        /// </summary>
        public T Run<T>(Func<T> func)
        {
            if (IsCurrentThread)
                return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public void Run(Action action)
        {
            Run(() => { action(); return 0; });
        }

        /// <summary>Waits until the condition, checked on the looper, holds.</summary>
        public void WaitUntil(Func<bool> condition, int milliseconds = 15000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!Run(condition))
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The screen did not reach the expected state");
                Thread.Sleep(20);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                Execute(action);
                if (_queue.Count == 0)
                    Execute(() => Idle?.Invoke());
            }
        }

        void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Console.Error.WriteLine("Unhandled on the main looper: " + e);
            }
        }

        sealed class LooperContext : SynchronizationContext
        {
            readonly Looper _looper;

            public LooperContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _looper.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _looper.Run(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
