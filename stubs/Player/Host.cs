// Stand-in for the Unity player: calls the game's [RuntimeInitializeOnLoadMethod] methods, runs
// frames, and delivers each typed line as a tap on a scene's button, as a trigger the physics engine
// reports, or as text typed into an input field, then runs frames until the game is idle and tells
// which views are active. Between lines it runs the frames the wall clock says are due.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Host
    {
        /// <summary>The most game time run after a line while the game is busy: CARROM_WAIT seconds (default 5).</summary>
        public static float IdleSeconds => float.Parse(Environment.GetEnvironmentVariable("CARROM_WAIT") ?? "5", CultureInfo.InvariantCulture);

        /// <summary>Starts the game afresh, PlayerPrefs kept in dataPath (null: the default folder).</summary>
        public static void Boot(string dataPath)
        {
            Photon.Pun.PhotonNetwork.Disconnect();
            Engine.Reset(dataPath);
            EnergySuite.EnergySuiteConfig.Load();
            Ads.AdsSdk.Register();
            Assembly game = Assembly.Load("Carrom");
            var methods = game.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(p => p.attribute != null)
                .OrderBy(p => p.attribute.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1);
            foreach (var p in methods) p.method.Invoke(null, null);
            Engine.RunUntilIdle(IdleSeconds);
        }

        /// <summary>Delivers one typed line: `Type.Method [argument]`, `Type.field = text` or `Type.field[n] = text`.</summary>
        public static void Deliver(string line)
        {
            line = line.Trim();
            if (line.Length == 0) return;
            try
            {
                int eq = line.IndexOf('=');
                if (eq > 0) Type(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                else Tap(line);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
            Engine.RunUntilIdle(IdleSeconds);
        }

        private static Component Find(string typeName)
        {
            // Of several (one per player, say), the one in use: active and enabled first.
            Component c = Resources.FindObjectsOfTypeAll<Component>().Where(x => x.GetType().Name == typeName)
                .OrderByDescending(x => x.gameObject.activeInHierarchy && (!(x is Behaviour b) || b.enabled)).ThenByDescending(x => x.gameObject.activeInHierarchy).FirstOrDefault();
            if (c == null) throw new ArgumentException("No " + typeName + " in the scene");
            return c;
        }

        /// <summary>
        /// `Type.Method a b`: a public method (static or not) with as many arguments as words; one that takes one
        /// argument takes the rest of the line. A trigger message (public or not, as SendMessage reaches it) takes
        /// the other object: `Hole.OnTriggerEnter Coin WHITE`.
        /// </summary>
        private static void Tap(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 2);
            int dot = parts[0].LastIndexOf('.');
            Component target = Find(parts[0].Substring(0, dot));
            string methodName = parts[0].Substring(dot + 1);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == methodName && (m.IsPublic || m.GetParameters().FirstOrDefault()?.ParameterType == typeof(Collider)))
                .Where(m => m.GetParameters().Length == words.Length || m.GetParameters().Length == 1 && words.Length > 1)
                .OrderBy(m => m.GetParameters().Length == words.Length ? 0 : 1)
                .ThenBy(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string) ? 1 : 0)
                .FirstOrDefault();
            if (method == null) throw new ArgumentException("No public " + methodName + " on " + target.GetType().Name + (words.Length > 0 ? " for " + rest : ""));
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 1 ? new[] { Convert(rest, parameters[0].ParameterType) } : parameters.Select((p, i) => Convert(words[i], p.ParameterType)).ToArray();
            object result = method.Invoke(method.IsStatic ? null : target, args);
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Collider)) return Other(text);
            if (type == typeof(Vector3))
            {
                float[] v = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The collider the physics engine hands a trigger: of the active components so named, the first (`Striker`),
        /// the first whose kind is named (`Coin WHITE`) or the nth (`Coin 2`); else an object with that tag (`RightTop`).
        /// </summary>
        private static Collider Other(string text)
        {
            string[] words = text.Split(' ', 2, StringSplitOptions.TrimEntries);
            Component other = Resources.FindObjectsOfTypeAll<Component>().Where(c => c.GetType().Name == words[0] && c.gameObject.activeInHierarchy)
                .Where((c, i) => words.Length == 1 || words[1] == i.ToString()
                    || c.GetType().GetFields().Any(f => f.FieldType.IsEnum && string.Equals(f.GetValue(c).ToString(), words[1], StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault();
            if (other == null && words.Length > 1) throw new ArgumentException("No " + text + " on the board");
            if (other == null) other = new GameObject(text) { tag = text }.transform;
            return other.GetComponent<Collider>() ?? other.gameObject.AddComponent<Collider>();
        }

        private static void Type(string target, string text)
        {
            int dot = target.LastIndexOf('.');
            Component owner = Find(target.Substring(0, dot));
            string fieldName = target.Substring(dot + 1);
            int index = -1;
            int bracket = fieldName.IndexOf('[');
            if (bracket > 0)
            {
                index = int.Parse(fieldName.Substring(bracket + 1).TrimEnd(']'));
                fieldName = fieldName.Substring(0, bracket);
            }
            FieldInfo field = owner.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null) throw new ArgumentException("No field " + fieldName + " on " + owner.GetType().Name);
            object input = field.GetValue(owner);
            if (index >= 0) input = ((IList)input)[index];
            PropertyInfo textProperty = input.GetType().GetProperty("text");
            textProperty.SetValue(input, text);
        }

        /// <summary>The names of the game's active views, as the screen would show them.</summary>
        public static List<string> ActiveViews()
        {
            return Resources.FindObjectsOfTypeAll<MonoBehaviour>()
                .Where(c => c.gameObject.activeInHierarchy && c.GetType().Assembly.GetName().Name == "Carrom" && IsView(c.GetType()))
                .Select(c => c.GetType().Name)
                .Distinct()
                .ToList();
        }

        private static bool IsView(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.Name.EndsWith("View") || t.Name == "PopUpAnimation") return true;
            return false;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.Boot(null);
            Console.WriteLine("Active views: " + string.Join(", ", Host.ActiveViews()));
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null) lines.Add(read);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            // Between lines the game goes on in real time: the frames the clock says are due, so what the network
            // brings is played and timers keep time.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            long ran = 0;
            while (!lines.IsCompleted)
            {
                if (!lines.TryTake(out string line, (int)(Engine.FrameStep * 1000)))
                {
                    long due = (long)(clock.Elapsed.TotalSeconds / Engine.FrameStep);
                    Engine.RunFrames((int)(due - ran));
                    ran = due;
                    continue;
                }
                Console.WriteLine("> " + line);
                Host.Deliver(line);
                Console.WriteLine("Active views: " + string.Join(", ", Host.ActiveViews()));
                clock.Restart();
                ran = 0;
            }
            Engine.Quit();
            return 0;
        }
    }
}
