// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke. Unity's messages (Awake,
// OnEnable, Start, Update, ...) are called by name through reflection from EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableSent;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.PendingInvoke> invokes = new List<EngineLoop.PendingInvoke>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // An unknown method name throws a NullReferenceException here, whereas Unity logs an
            // error that the coroutine couldn't be started.
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, new[] { value }));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
                coroutine.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            // A name with no matching parameterless method is silently skipped when it falls due,
            // whereas Unity logs an error that the method couldn't be called.
            invokes.Add(new EngineLoop.PendingInvoke(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new EngineLoop.PendingInvoke(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.methodName == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Exists(i => i.methodName == methodName);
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

    /// <summary>A running coroutine: a stack of iterators, so a yielded iterator runs nested.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float resumeTime;
        int resumeFrame;
        Coroutine waitingFor;
        AsyncOperation operation;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready
        {
            get { return !done && Time.frameCount >= resumeFrame && Time.time >= resumeTime && (waitingFor == null || waitingFor.done) && (operation == null || operation.isDone); }
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        internal void Step()
        {
            waitingFor = null;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        Stop();
                    continue;
                }
                var current = top.Current;
                var nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                var wait = current as WaitForSeconds;
                resumeFrame = Time.frameCount + 1;
                resumeTime = wait != null ? Time.time + wait.seconds : 0f;
                waitingFor = current as Coroutine;
                operation = current as AsyncOperation;
                return;
            }
        }
    }
}
