// Stands in for the Alsanor SDK main-thread dispatcher: work from other threads, or posted for later, runs in the next Update of a hidden object.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Alsanor.ThreadSafe
{
    internal static class MainThread
    {
        private static readonly Queue<Action> _queue = new Queue<Action>();
        private static int _mainThreadId = -1;
        private static Pump _pump;

        public static bool IsCurrent
        {
            get { return _mainThreadId == -1 || Thread.CurrentThread.ManagedThreadId == _mainThreadId; }
        }

        public static void Init()
        {
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            EnsurePump();
        }

        /// <summary>
        /// Runs the action on the main thread in the next frame, even when called from the main thread.
        /// </summary>
        public static void Post(Action action)
        {
            if (IsCurrent)
            {
                EnsurePump();
            }
            lock (_queue)
            {
                _queue.Enqueue(action);
            }
        }

        private static void EnsurePump()
        {
            if (!_pump)
            {
                var pumpObject = new GameObject("Alsanor.ThreadSafe.MainThread");
                UnityEngine.Object.DontDestroyOnLoad(pumpObject);
                _pump = pumpObject.AddComponent<Pump>();
            }
        }

        public static void Run(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }
            lock (_queue)
            {
                _queue.Enqueue(action);
            }
        }

        public static T RunAndWait<T>(Func<T> function)
        {
            if (IsCurrent)
            {
                return function();
            }
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim(false))
            {
                Run(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                throw error;
            }
            return result;
        }

        private static void RunQueued()
        {
            int count;
            lock (_queue)
            {
                count = _queue.Count;
            }
            // Actions posted while these run wait for the next frame.
            for (int i = 0; i < count; i++)
            {
                Action action;
                lock (_queue)
                {
                    action = _queue.Dequeue();
                }
                action();
            }
        }

        internal class Pump : MonoBehaviour
        {
            private void Update()
            {
                RunQueued();
            }
        }
    }
}
