// Stand-in for Unity's MonoBehaviour (UnityEngine): coroutines, Invoke by name, messages found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null)
                return null;
            if (m_go is null || !m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, 0);
            if (m is null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in PlayerLoop.coroutines)
                if (c.owner == this)
                    c.done = true;
        }

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1f });

        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds) => m_seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        int frame;
        float resumeTime;
        internal bool endOfFrame;
        Coroutine waitFor;
        WWW www;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (done || endOfFrame || Time.frameCount <= frame)
                    return false;
                if (waitFor is not null)
                    return waitFor.done;
                if (www is not null)
                    return www.isDone;
                return Time.time >= resumeTime - 1e-5f;
            }
        }

        internal void Resume()
        {
            endOfFrame = false;
            waitFor = null;
            www = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                    return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                frame = Time.frameCount;
                resumeTime = 0f;
                // Any other yielded value, AsyncOperation included, resumes next frame; Unity
                // waits for an AsyncOperation to finish.
                if (y is WaitForSeconds w)
                    resumeTime = Time.time + w.m_seconds;
                else if (y is WaitForEndOfFrame)
                    endOfFrame = true;
                else if (y is Coroutine c)
                    waitFor = c;
                else if (y is WWW request)
                    www = request;
                return;
            }
        }
    }

    // Finds and calls message methods (public or private, up the type hierarchy) by name; cached.
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            if (cache.TryGetValue((type, name, paramCount), out MethodInfo found))
                return found;
            for (Type t = type; t is not null && found is null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            cache[(type, name, paramCount)] = found;
            return found;
        }

        // Calls the method with the argument when it takes one, else without; returns whether it exists.
        internal static bool Call(Component target, string name, object arg, bool allowArg)
        {
            MethodInfo m = allowArg ? Find(target.GetType(), name, 1) : null;
            object[] args = null;
            if (m is not null)
                args = new[] { arg };
            else
                m = Find(target.GetType(), name, 0);
            if (m is null)
                return false;
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb)
                    mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }
}
