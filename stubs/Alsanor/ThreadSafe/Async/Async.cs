// Stands in for the Alsanor SDK async helper (Alsanor.ThreadSafe.Async): a function run on a chosen thread.
using System;

namespace Alsanor.ThreadSafe.Async
{
    public class Async<T>
    {
        private readonly Func<T> _function;
        private bool _onMainThread;

        public Async(Func<T> function)
        {
            _function = function;
        }

        public Async<T> OnMainThread()
        {
            _onMainThread = true;
            return this;
        }

        /// <summary>
        /// Blocks the calling thread until the function has run, on the main thread when asked for.
        /// </summary>
        public T RunSynchronously()
        {
            return _onMainThread ? MainThread.RunAndWait(_function) : _function();
        }
    }
}
