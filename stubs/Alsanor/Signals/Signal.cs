// Stands in for the Alsanor SDK signals (Alsanor.Signals): typed listener lists dispatched in order.
using System;
using System.Collections.Generic;

namespace Alsanor.Signals
{
    public class Signal
    {
        private readonly List<Action> _listeners = new List<Action>();

        public void AddListener(Action listener)
        {
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        public void RemoveListener(Action listener)
        {
            _listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void Dispatch()
        {
            foreach (Action listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class Signal<T>
    {
        private readonly List<Action<T>> _listeners = new List<Action<T>>();

        public void AddListener(Action<T> listener)
        {
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        public void RemoveListener(Action<T> listener)
        {
            _listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void Dispatch(T arg)
        {
            foreach (Action<T> listener in _listeners.ToArray())
            {
                listener(arg);
            }
        }
    }

    public class Signal<T, U>
    {
        private readonly List<Action<T, U>> _listeners = new List<Action<T, U>>();

        public void AddListener(Action<T, U> listener)
        {
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        public void RemoveListener(Action<T, U> listener)
        {
            _listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public void Dispatch(T arg1, U arg2)
        {
            foreach (Action<T, U> listener in _listeners.ToArray())
            {
                listener(arg1, arg2);
            }
        }
    }

    public class Signal<T, U, V>
    {
        private readonly List<Action<T, U, V>> _listeners = new List<Action<T, U, V>>();

        public void AddListener(Action<T, U, V> listener)
        {
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        public void RemoveListener(Action<T, U, V> listener)
        {
            _listeners.Remove(listener);
        }

        public void Dispatch(T arg1, U arg2, V arg3)
        {
            foreach (Action<T, U, V> listener in _listeners.ToArray())
            {
                listener(arg1, arg2, arg3);
            }
        }
    }
}
