using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tag.Carrom
{
    /// <summary>
    /// Builds the game's scenes in place of Unity's scene files. Every MonoBehaviour of the game
    /// sits in the scene it belongs to: managers as root objects, woken in the order below; views
    /// hidden under the UI root; prefabs as inactive templates. Fields a scene would set are
    /// filled: one shared instance per scene type, a child object for each UI element or part,
    /// config assets loaded from the data files in Resources/.
    /// </summary>
    public static class Boot
    {
        public const string UIScene = "UI";
        public const string GameplayScene = "Gameplay";
        public const string TutorialScene = "Tutorial";

        /// <summary>Woken first and in this order: UIManager's Awake relies on them.</summary>
        private static readonly string[] firstToWake =
        {
            "DataManager", "GameManager", "SoundManager", "CommonUIManager", "PopUp", "UserHandler"
        };

        /// <summary>Types that only the gameplay scene and the tutorial scene hold.</summary>
        private static readonly string[] gameplayTypes =
        {
            "Carrom", "Coin", "Striker", "PlayerSide", "ActionHandler", "PlayerAction", "StrikerAimAction", "StrikerPowerAction",
            "BasePlayer", "OfflinePlayer", "OnlinePlayer", "PlayerTeamView", "GameplayUIManager", "GameplayView", "InGameTutorial",
            "GameplayOriantation", "CoinPocketFeedbackView"
        };
        /// <summary>Parts of a view, placed inside the view that holds them rather than on their own.</summary>
        private static readonly string[] viewParts = { "Scroller", "ShopItemView" };
        private static readonly string[] tutorialTypes =
        {
            "SlingShotTutorial_Manager", "Colling", "DetectCoin", "TutorialProgress", "TutorialTrajectory", "TutorialManager"
        };

        /// <summary>
        /// How many elements a scene gives an array of UI elements, parts, art or colours: one per
        /// room the server lists, as the room-wise arrays need; a component whose values ship as
        /// data gets as many as its longest list there (a row of buttons per reward).
        /// </summary>
        private const int ArrayParts = 7;
        private static int parts;

        private static Dictionary<Type, Component> placed;
        private static Transform templates;

        [RuntimeInitializeOnLoadMethod]
        private static void OnLoad()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.LoadScene(UIScene);
        }

        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            string[] own = scene.name == GameplayScene ? gameplayTypes : scene.name == TutorialScene ? tutorialTypes : null;
            var existing = new HashSet<Type>(Resources.FindObjectsOfTypeAll<Component>().Select(c => c.GetType()));
            IEnumerable<Type> types = typeof(Boot).Assembly.GetTypes()
                .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .Where(t => own == null ? !gameplayTypes.Contains(t.Name) && !tutorialTypes.Contains(t.Name) && !viewParts.Contains(t.Name) : own.Contains(t.Name))
                .Where(t => !existing.Contains(t))
                .OrderBy(t => Array.IndexOf(firstToWake, t.Name) is int i && i >= 0 ? i : firstToWake.Length)
                .ThenBy(t => t.Name, StringComparer.Ordinal);
            Build(scene.name, types.ToList());
        }

        private static void Build(string sceneName, List<Type> types)
        {
            placed = new Dictionary<Type, Component>();
            var uiRoot = new GameObject(sceneName + " Canvas", typeof(Canvas));
            uiRoot.SetActive(false);
            var templateRoot = new GameObject(sceneName + " Prefabs");
            templateRoot.SetActive(false);
            templates = templateRoot.transform;
            var roots = new List<GameObject>();
            foreach (Type type in types)
            {
                var go = new GameObject(type.Name);
                go.SetActive(false);
                if (IsView(type))
                {
                    go.transform.SetParent(uiRoot.transform, false);
                    go.AddComponent<CanvasGroup>();
                }
                else roots.Add(go);
                placed[type] = go.AddComponent(type);
            }
            foreach (Component c in placed.Values.ToList())
            {
                string json = Data(c.GetType().Name);
                parts = json == null ? ArrayParts : Newtonsoft.Json.Linq.JObject.Parse(json).Properties().Select(p => p.Value is Newtonsoft.Json.Linq.JArray a ? a.Count : 0).Max();
                Fill(c, 0);
                if (json != null) JsonUtility.FromJsonOverwrite(json, c);
            }
            ApplySettings();
            foreach (GameObject go in roots) go.SetActive(true);
            uiRoot.SetActive(true);
        }

        /// <summary>
        /// Points the game at its server: CARROM_SERVER (default 127.0.0.1) and CARROM_SERVER_PORT
        /// (default 5080, the server stand-in's port).
        /// </summary>
        private static void ApplySettings()
        {
            string server = (Environment.GetEnvironmentVariable("CARROM_SERVER") ?? "127.0.0.1") + ":" + (Environment.GetEnvironmentVariable("CARROM_SERVER_PORT") ?? "5080");
            foreach (APIManager api in Resources.FindObjectsOfTypeAll<APIManager>()) api.serverUrl = "http://" + server + "/";
            foreach (SocketIO.SocketIOComponent socket in Resources.FindObjectsOfTypeAll<SocketIO.SocketIOComponent>()) socket.url = "ws://" + server + "/socket.io/?EIO=4&transport=websocket";
        }

        private static bool IsView(Type type)
        {
            return type.Name.EndsWith("View") || type.GetMethod("HideView", Type.EmptyTypes) != null;
        }

        /// <summary>Fills the fields the scene would set that are still empty.</summary>
        private static void Fill(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && t.Assembly == typeof(Boot).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    object current = f.GetValue(target);
                    if (current is UnityEngine.Object o ? o != null : current != null) continue;
                    object value = Make(f.FieldType, f.Name, target as Component, depth);
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        private static object Make(Type type, string fieldName, Component owner, int depth)
        {
            if (type == typeof(string)) return string.Empty;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                if (typeof(ScriptableObject).IsAssignableFrom(element)) return Assets(element, fieldName);
                bool isParts = owner != null && depth <= 3 && (typeof(UnityEngine.Object).IsAssignableFrom(element) && !typeof(ScriptableObject).IsAssignableFrom(element) || element == typeof(Color));
                Array array = Array.CreateInstance(element, isParts ? parts : 0);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(element, fieldName + " " + i, owner, depth), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (Array)Make(type.GetGenericArguments()[0].MakeArrayType(), fieldName, owner, depth)) list.Add(item);
                return list;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return type.IsAbstract ? null : LoadAsset(type, fieldName, Data(fieldName) ?? Data(type.Name));
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(128, 128) { name = fieldName }, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(128, 128) { name = fieldName };
            if (type == typeof(AudioClip)) return new AudioClip { name = fieldName };
            if (type == typeof(AnimationCurve)) return AnimationCurve.Linear(0, 0, 1, 1);
            if (type == typeof(Material)) return new Material(null) { name = fieldName };
            if (owner == null || depth > 3) return null;
            bool prefab = fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
            if (type == typeof(GameObject)) return Child(prefab ? templates : owner.transform, fieldName);
            if (!typeof(Component).IsAssignableFrom(type)) return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
            if (!prefab)
            {
                Component shared = placed.Where(p => type.IsAssignableFrom(p.Key)).Select(p => p.Value).FirstOrDefault();
                if (shared != null) return shared;
            }
            if (type.IsAbstract) return null;
            GameObject child = Child(prefab ? templates : owner.transform, fieldName);
            if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
            if (IsView(type) && !viewParts.Contains(type.Name)) child.SetActive(false);
            if (type.Namespace == "UnityEngine.UI" || type.Namespace == "TMPro") child.AddComponent<CanvasGroup>();
            Component part = child.AddComponent(type);
            if (type.Assembly == typeof(Boot).Assembly) Fill(part, depth + 1);
            return part;
        }

        /// <summary>A new child, laid out in a row after its siblings as a scene's layout would.</summary>
        private static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = Vector3.right * 100 * (parent.childCount - 1);
            return go;
        }

        /// <summary>What the scene sets, shipped as Resources/name.json; null when none ships.</summary>
        private static string Data(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>A config asset: a new instance filled from its data, then placeholders for the art it names.</summary>
        private static ScriptableObject LoadAsset(Type type, string fieldName, string json)
        {
            var asset = (ScriptableObject)typeof(ScriptableObject).GetMethod("CreateInstance", Type.EmptyTypes).MakeGenericMethod(type).Invoke(null, null);
            if (json != null) JsonUtility.FromJsonOverwrite(json, asset);
            Fill(asset, 0);
            return asset;
        }

        /// <summary>An array of config assets: one per element of the JSON array in Resources/fieldName.json.</summary>
        private static Array Assets(Type type, string fieldName)
        {
            List<string> items = Data(fieldName) is string json ? Newtonsoft.Json.Linq.JArray.Parse(json).Select(t => t.ToString()).ToList() : new List<string>();
            Array array = Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(LoadAsset(type, fieldName, items[i]), i);
            return array;
        }
    }
}
