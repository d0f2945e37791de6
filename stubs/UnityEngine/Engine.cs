// The frame loop of the Unity stand-in, which the host (stubs/Player) and the tests drive:
// Start before the first Update, Update, Invoke, coroutines, LateUpdate, end of frame, then
// the frame's Destroy calls. Frames advance by a fixed step, not by the wall clock.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;

        internal class PendingInvoke
        {
            public string method;
            public float due;
            public float repeat;
        }

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<(Object target, float at)> pendingDestroy = new List<(Object, float)>();
        private static readonly ConcurrentQueue<Action> mainThread = new ConcurrentQueue<Action>();
        private static int outsideWork;

        internal static void Register(GameObject go) => gameObjects.Add(go);

        internal static IEnumerable<GameObject> AllGameObjects() => gameObjects.Where(g => g.IsAlive).ToList();

        /// <summary>Every live root object of the loaded scenes.</summary>
        public static IEnumerable<GameObject> RootObjects() => AllGameObjects().Where(g => g.transform.parent == null);

        /// <summary>Runs an action on the main thread at the start of the next frame (for network answers).</summary>
        public static void Post(Action action) => mainThread.Enqueue(action);

        /// <summary>Counts work done outside the frame loop (a web request); the loop is not idle while any is open.</summary>
        public static void BeginOutsideWork() => Interlocked.Increment(ref outsideWork);

        public static void EndOutsideWork() => Interlocked.Decrement(ref outsideWork);

        /// <summary>
        /// Destroys every object, as quitting does (their OnDisable and OnDestroy run), and starts
        /// over with fresh time, PlayerPrefs in the given folder and no scene.
        /// </summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in RootObjects().ToList()) DestroyNow(go);
            foreach (GameObject go in gameObjects.ToList()) go.destroyed = true;
            gameObjects.Clear();
            pendingDestroy.Clear();
            while (mainThread.TryDequeue(out _))
            {
            }
            Time.Reset();
            if (dataPath != null) Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
            SceneManagement.SceneManager.Reset();
        }

        public static void RunFrame()
        {
            Time.Advance(FrameStep);
            while (mainThread.TryDequeue(out Action action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started || !mb.isActiveAndEnabled || !mb.IsAlive) continue;
                mb.started = true;
                Messages.Send(mb, "Start", null);
            }
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && mb.isActiveAndEnabled && mb.IsAlive) Messages.Send(mb, "Update", null);
            foreach (MonoBehaviour mb in behaviours)
                RunInvokes(mb);
            foreach (MonoBehaviour mb in behaviours)
                RunCoroutines(mb, false);
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && mb.isActiveAndEnabled && mb.IsAlive) Messages.Send(mb, "LateUpdate", null);
            foreach (MonoBehaviour mb in Behaviours())
                RunCoroutines(mb, true);
            foreach (var pending in pendingDestroy.ToList())
            {
                if (pending.at > Time.time) continue;
                pendingDestroy.Remove(pending);
                DestroyNow(pending.target);
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        /// <summary>Runs frames until the condition holds or the game time runs out; waits for the network meanwhile.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
        {
            float end = Time.time + maxSeconds;
            DateTime wallEnd = DateTime.UtcNow.AddSeconds(Math.Max(10, maxSeconds));
            while (!condition())
            {
                if (outsideWork > 0 || !mainThread.IsEmpty)
                {
                    if (DateTime.UtcNow > wallEnd) return false;
                    Thread.Sleep(2);
                    end += FrameStep;
                }
                else if (Time.time >= end)
                {
                    return false;
                }
                RunFrame();
            }
            return true;
        }

        /// <summary>Runs frames until nothing is waiting (no coroutine, Invoke, network work or pending Destroy), at most maxSeconds of game time.</summary>
        public static void RunUntilIdle(float maxSeconds = 5f)
        {
            RunFrame();
            RunUntil(IsIdle, maxSeconds);
        }

        public static bool IsIdle()
        {
            if (outsideWork > 0 || !mainThread.IsEmpty || pendingDestroy.Count > 0) return false;
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.coroutines.Count > 0 || mb.invokes.Count > 0) return false;
            return true;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in gameObjects.ToList())
                if (go.IsAlive && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            foreach (PendingInvoke inv in mb.invokes.ToList())
            {
                if (!mb.IsAlive || inv.due > Time.time || !mb.invokes.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat;
                else mb.invokes.Remove(inv);
                Messages.Send(mb, inv.method, null);
            }
        }

        private static void RunCoroutines(MonoBehaviour mb, bool endOfFrame)
        {
            foreach (Coroutine co in mb.coroutines.ToList())
            {
                if (!mb.IsAlive || !mb.gameObject.activeInHierarchy) return;
                if (co.Ready(endOfFrame)) co.Step();
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is ScriptableObject || !obj.IsAlive) return;
            pendingDestroy.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.SendDisable();
                DestroyTree(go);
                go.transform.SetParentQuiet(null);
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    DestroyNow(c.gameObject);
                    return;
                }
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) b.SendDisable();
                if (c is MonoBehaviour mb && mb.awoken) Messages.Send(mb, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken) Messages.Send(mb, "OnDestroy", null);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        /// <summary>Sends OnApplicationQuit to every behaviour, as Unity does when the player quits.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) Messages.Send(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
    }
}
