// Stand-in for Unity's Application, Screen, SystemInfo, Input (no touches here) and Resources.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;

        /// <summary>The folder named by CARROM_DATA_PATH, else ~/.carrom; tests set their own.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("CARROM_DATA_PATH");
                    if (string.IsNullOrEmpty(dataPath)) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carrom");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            internal set { dataPath = value; }
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class SystemInfo
    {
        /// <summary>CARROM_DEVICE_ID, else one id per data folder: each folder is a phone of its own.</summary>
        public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("CARROM_DEVICE_ID")
            ?? "device-" + Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Application.persistentDataPath))).Substring(0, 16).ToLowerInvariant();
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        R = 114,
        T = 116
    }

    /// <summary>No keyboard, mouse or touch reaches the game here: the host taps buttons instead.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => false;

        public static bool GetMouseButtonDown(int button) => false;

        public static bool GetMouseButton(int button) => false;

        public static bool GetMouseButtonUp(int button) => false;
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Every live object of the type, active or not (Unity's editor-era query, used by the host to reach a scene's components).</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var found = new System.Collections.Generic.List<T>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t && c.IsAlive) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
