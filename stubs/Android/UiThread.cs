// Part of the phone stand-in: the phone's one UI thread. Everything the app does on the main
// thread runs here, in order. It knows when the app is idle, so that the next typed command runs
// only after what the previous one set off has finished.
using System;
using System.Collections.Concurrent;
using System.Diagnostics.Metrics;
using System.Threading;

namespace GalroTo.Droid.Phone
{
    public sealed class UiThread : SynchronizationContext
    {
        public static readonly UiThread Current = new UiThread();

        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        readonly MeterListener requests = new MeterListener();
        int pendingItems;
        int asyncVoidMethods;
        long activeRequests;

        /// <summary>
        /// Set when an exception escaped the app's code on the UI thread.
        /// </summary>
        public Action<Exception> Crashed = ex => Console.WriteLine(ex);

        UiThread()
        {
            // HttpClient's meter tells how many requests are under way.
            requests.InstrumentPublished = (instrument, listener) =>
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    listener.EnableMeasurementEvents(instrument);
            };
            requests.SetMeasurementEventCallback<long>((instrument, value, tags, state) => Interlocked.Add(ref activeRequests, value));
            requests.Start();

            thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            thread.Start();
        }

        public bool IsCurrent
        {
            get { return Thread.CurrentThread == thread; }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Crashed(ex);
                }
                Interlocked.Decrement(ref pendingItems);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Interlocked.Increment(ref pendingItems);
            queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ => { try { d(state); } catch (Exception ex) { error = ex; } finally { done.Set(); } }, null);
                done.Wait();
                if (error != null)
                    throw error;
            }
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref asyncVoidMethods);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref asyncVoidMethods);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// Nothing queued, no request under way and no event handler still running, unless it waits
        /// for the user to answer a question.
        /// </summary>
        bool IsIdle(bool questionOpen)
        {
            return Volatile.Read(ref pendingItems) == 0 && Interlocked.Read(ref activeRequests) == 0
                && (Volatile.Read(ref asyncVoidMethods) == 0 || questionOpen);
        }

        /// <summary>
        /// Waits until the app has been idle for a short while; false when it is still busy at the
        /// time limit.
        /// </summary>
        public bool WaitUntilIdle(Func<bool> questionOpen, TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            int quiet = 0;
            while (quiet < 4)
            {
                if (DateTime.UtcNow > end)
                    return false;
                Thread.Sleep(25);
                quiet = IsIdle(questionOpen()) ? quiet + 1 : 0;
            }
            return true;
        }
    }
}
