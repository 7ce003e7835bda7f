// Stand-in for the Silverlight runtime (System.Windows.Threading): the UI thread's work queue and
// its timer. Host runs the queue on one thread, as the plug-in's UI thread does.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public void BeginInvoke(Action a)
        {
            queue.Add(a);
        }

        internal Action Take()
        {
            return queue.Take();
        }
    }

    /// <summary>
    /// Posts to the dispatcher, so completions that captured the UI thread's context, such as the
    /// service client's replies, run on the UI thread.
    /// </summary>
    internal class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            dispatcher.BeginInvoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    public class DispatcherTimer
    {
        private readonly Dispatcher dispatcher = Deployment.Current.Dispatcher;
        private Timer timer;
        // Start and Stop run on the UI thread; a tick posted before the latest Start or Stop is dropped.
        private int generation;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        /// <summary>
        /// Starting a running timer counts the interval afresh.
        /// </summary>
        public void Start()
        {
            Stop();
            int started = generation;
            timer = new Timer(state => dispatcher.BeginInvoke(() =>
            {
                if (started == generation && Tick != null)
                {
                    Tick(this, EventArgs.Empty);
                }
            }), null, Interval, Interval);
        }

        public void Stop()
        {
            generation++;
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }
    }
}
