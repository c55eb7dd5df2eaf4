using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dorrimex.Async
{
    /// <summary>
    /// Runs actions queued from any thread on the main thread, in the next frame's Update.
    /// </summary>
    public static class UnityThread
    {
        static readonly object locker = new object();
        static readonly Queue<Action> actions = new Queue<Action>();
        static Runner runner;

        public static void ExecuteUpdate(Action action)
        {
            lock (locker)
            {
                actions.Enqueue(action);
            }
            if (!runner)
            {
                var go = new GameObject("UnityThread");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                Action[] list;
                lock (locker)
                {
                    list = actions.ToArray();
                    actions.Clear();
                }
                // Actions queued while these run wait for the next frame.
                foreach (var action in list)
                {
                    action();
                }
            }
        }
    }
}
