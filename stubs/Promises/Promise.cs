// Stands in for the Alsanor SDK promises (Promises): a value or an error that arrives once, with its listeners.
using System;
using System.Collections.Generic;
using Alsanor.ThreadSafe;

namespace Promises
{
    public enum PromiseState
    {
        Pending,
        Fulfilled,
        Failed
    }

    public class Promise<T>
    {
        private readonly List<Action<T>> _fulfilledListeners = new List<Action<T>>();
        private readonly List<Action<Exception>> _failedListeners = new List<Action<Exception>>();
        private T _value;
        private Exception _error;

        public PromiseState state { get; private set; }

        public event Action<T> OnFulfilled
        {
            add
            {
                if (state == PromiseState.Fulfilled)
                {
                    value(_value);
                }
                else if (state == PromiseState.Pending)
                {
                    _fulfilledListeners.Add(value);
                }
            }
            remove
            {
                _fulfilledListeners.Remove(value);
            }
        }

        public event Action<Exception> OnFailed
        {
            add
            {
                if (state == PromiseState.Failed)
                {
                    value(_error);
                }
                else if (state == PromiseState.Pending)
                {
                    _failedListeners.Add(value);
                }
            }
            remove
            {
                _failedListeners.Remove(value);
            }
        }

        public void Fulfill(T value)
        {
            if (state != PromiseState.Pending)
            {
                throw new InvalidOperationException("Promise already " + state);
            }
            _value = value;
            state = PromiseState.Fulfilled;
            foreach (Action<T> listener in _fulfilledListeners.ToArray())
            {
                listener(value);
            }
            _fulfilledListeners.Clear();
            _failedListeners.Clear();
        }

        public void Fail(Exception error)
        {
            if (state != PromiseState.Pending)
            {
                throw new InvalidOperationException("Promise already " + state);
            }
            _error = error;
            state = PromiseState.Failed;
            foreach (Action<Exception> listener in _failedListeners.ToArray())
            {
                listener(error);
            }
            _fulfilledListeners.Clear();
            _failedListeners.Clear();
        }

        /// <summary>
        /// The returned promise settles like this one, after the matching callback has run on the main thread.
        /// </summary>
        public Promise<T> QueueOnMainThread(Action<T> onFulfilled, Action<Exception> onFailed)
        {
            var queued = new Promise<T>();
            OnFulfilled += result => MainThread.Run(() =>
            {
                onFulfilled(result);
                queued.Fulfill(result);
            });
            OnFailed += error => MainThread.Run(() =>
            {
                onFailed(error);
                queued.Fail(error);
            });
            return queued;
        }
    }
}
