// Stand-in for the Unity player: calls the game's [RuntimeInitializeOnLoadMethod] methods, runs
// frames, and delivers each typed line as a tap on a scene's button or as text typed into an
// input field, then runs frames until the game is idle and tells which views are active. Between
// lines it runs frames in real time.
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
        public const float IdleSeconds = 5f;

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

        private static void Tap(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 2);
            int dot = parts[0].LastIndexOf('.');
            Component target = Find(parts[0].Substring(0, dot));
            string methodName = parts[0].Substring(dot + 1);
            string argument = parts.Length > 1 ? parts[1].Trim() : null;
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1))
                .OrderBy(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string) ? 1 : 0)
                .FirstOrDefault();
            if (method == null) throw new ArgumentException("No public " + methodName + " on " + target.GetType().Name);
            object[] args = argument == null ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
            object result = method.Invoke(target, args);
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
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

        /// <summary>The names of the active views, as the screen would show them.</summary>
        public static List<string> ActiveViews()
        {
            return Resources.FindObjectsOfTypeAll<MonoBehaviour>()
                .Where(c => c.gameObject.activeInHierarchy && IsView(c.GetType()))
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
            while (!lines.IsCompleted)
            {
                // Between lines the game goes on in real time, so what the network brings is played.
                if (!lines.TryTake(out string line, (int)(Engine.FrameStep * 1000)))
                {
                    Engine.RunFrame();
                    continue;
                }
                Console.WriteLine("> " + line);
                Host.Deliver(line);
                Console.WriteLine("Active views: " + string.Join(", ", Host.ActiveViews()));
            }
            Engine.Quit();
            return 0;
        }
    }
}
