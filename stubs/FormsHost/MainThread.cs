// Stand-in for the phone's UI thread: the console host's one thread, which runs each posted
// piece of work in turn and counts the async handlers still running.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace GreetPage.FormsHost
{
    public class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        int _operations;

        /// <summary>
        /// True when nothing is queued and no async handler is still running.
        /// </summary>
        public bool Settled
        {
            get { return _queue.Count == 0 && _operations == 0; }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _operations);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _operations);
        }

        /// <summary>
        /// Runs the posted work until Complete, calling whenIdle each time the queue empties.
        /// </summary>
        public void Run(Action whenIdle)
        {
            SetSynchronizationContext(this);
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                work();
                if (_queue.Count == 0)
                {
                    whenIdle();
                }
            }
        }

        public void Complete()
        {
            _queue.CompleteAdding();
        }
    }
}
