// Stand-in for Unity's MonoBehaviour: messages sent by name as Unity does, coroutines and Invoke.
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
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.PendingInvoke> invokes = new List<Engine.PendingInvoke>();

        internal void SendAwake()
        {
            if (awoken) return;
            awoken = true;
            Messages.Send(this, "Awake", null);
        }

        internal override void SendEnable() => Messages.Send(this, "OnEnable", null);

        internal override void SendDisable() => Messages.Send(this, "OnDisable", null);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray()) co.Stop();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Engine.PendingInvoke { method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() => invokes.Clear();
    }

    // Finds and calls the message methods Unity calls by name, public or private, on any base type.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
                MethodInfo method = null;
                for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                        {
                            method = m;
                            if (m.GetParameters().Length == 0) break;
                        }
                    }
                }
                cache[(type, name)] = method;
                return method;
            }
        }


        internal static object Send(object target, string name, object argument)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
