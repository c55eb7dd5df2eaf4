// Stand-in for UnityEngine.MonoBehaviour: the message methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy,
// found by name, private included), coroutines, Invoke/InvokeRepeating. The start (Player) drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Every live MonoBehaviour in the scene, in creation order.</summary>
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enabledState;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool destroying;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal List<InvokeTimer> timers = new List<InvokeTimer>();

        internal class InvokeTimer
        {
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Sends Awake, OnEnable or OnDisable as the object's active and enabled state now asks.</summary>
        internal void Refresh()
        {
            if (destroyed) return;
            if (!awoken && go.IsLive && !destroying)
            {
                awoken = true;
                Send("Awake");
            }
            bool want = !destroyed && !destroying && go.IsLive && enabled;
            if (want && !enabledState)
            {
                enabledState = true;
                Send("OnEnable");
            }
            else if (!want && enabledState)
            {
                enabledState = false;
                Send("OnDisable");
            }
            if (!go.IsLive) coroutines.Clear();
        }

        internal void Dispose()
        {
            if (destroyed) return;
            if (awoken) Send("OnDestroy");
            destroyed = true;
            coroutines.Clear();
            timers.Clear();
            all.Remove(this);
        }

        /// <summary>The method of that name with that many parameters; the most derived declaration wins.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method; an exception is logged as the engine does and the frame goes on.</summary>
        internal static void Call(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal void Send(string message)
        {
            MethodInfo m = FindMethod(GetType(), message, 0);
            if (m != null) Call(this, m, null);
        }

        internal void Send(string message, object arg)
        {
            MethodInfo m = FindMethod(GetType(), message, 1);
            if (m != null) Call(this, m, new object[] { arg });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        /// <summary>Runs the coroutines whose wait is over (once a frame, after Update).</summary>
        internal void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (destroyed || !go.IsLive) return;
                if (!c.done && c.Ready()) c.Step();
                if (c.done) coroutines.Remove(c);
            }
        }

        public void Invoke(string methodName, float time)
        {
            timers.Add(new InvokeTimer { method = methodName, time = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            timers.Add(new InvokeTimer { method = methodName, time = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            timers.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            timers.RemoveAll(t => t.method == methodName);
        }

        /// <summary>Calls the Invoke/InvokeRepeating methods that are due (once a frame).</summary>
        internal void StepTimers()
        {
            foreach (InvokeTimer t in timers.ToArray())
            {
                while (!destroyed && timers.Contains(t) && t.time <= Time.time)
                {
                    if (t.repeat > 0) t.time += t.repeat;
                    else timers.Remove(t);
                    // A name with no matching parameterless method is skipped silently here, while
                    // Unity logs an error saying the invoked method couldn't be called.
                    Send(t.method);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits on.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitOn;
        float resumeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (waitOn is WaitForSeconds) return Time.time >= resumeAt;
            if (waitOn is Coroutine) return ((Coroutine)waitOn).done;
            if (waitOn is AsyncOperation) return ((AsyncOperation)waitOn).isDone;
            if (waitOn is WWW) return ((WWW)waitOn).isDone;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                waitOn = top.Current;
                if (waitOn is IEnumerator)
                {
                    stack.Push((IEnumerator)waitOn);
                    continue;
                }
                if (waitOn is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitOn).seconds;
                return;
            }
        }
    }
}
