using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tag.Carrom
{
    /// <summary>
    /// Builds the game's scenes in place of Unity's scene files. Every MonoBehaviour of the game
    /// sits in the scene it belongs to, woken in the order below: the managers on the game
    /// manager's object, the others as root objects, views hidden under the UI root, parts inside
    /// what holds them, prefabs as inactive templates. Fields a scene would set are filled: one
    /// shared instance per placed type, a child object for each UI element or part, the values and
    /// config assets in the data files of Resources/.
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

        /// <summary>The gameplay scene's and the tutorial scene's own objects.</summary>
        private static readonly string[] gameplayTypes = { "Carrom", "GameplayUIManager", "CameraManager", "CoinPocketEffect", "CoinPocketTransitionEffect", "SpriteSetter" };
        private static readonly string[] tutorialTypes =
        {
            "SlingShotTutorial_Manager", "Colling", "DetectCoin", "TutorialProgress", "TutorialTrajectory", "TutorialManager",
            "Striker_movement_Test", "OnBoardingTutorialManager", "FinalTutorialManager", "CameraManager"
        };

        /// <summary>
        /// Managers that sit on the game manager's object, which lives across scenes, so what they
        /// hold (the player, the offline seats, the rules) carries from one scene to the next.
        /// </summary>
        private static readonly string[] managers =
        {
            "DataManager", "GameManager", "SoundManager", "PlayerManager", "RoomManager", "UserHandler", "FacebookManager", "SocketManager",
            "NetworkManager", "PunNetwork", "BlackAndWhiteCarromGame", "PointBasedCarromGame"
        };

        /// <summary>
        /// Parts and prefabs: placed inside what holds them (a view, a board, a player), never on
        /// their own.
        /// </summary>
        private static readonly string[] parts =
        {
            "Scroller", "BottomButtonAnimation", "ShopItemView", "RoomItemView", "StrikerItemView", "Friend", "TierView", "Level", "VerticalScrollRectImproved",
            "SliderCustom", "Coin", "Hole", "Striker", "StrikerTrajectory", "PlayerSide", "ActionHandler",
            "PlayerAction", "StrikerAimAction", "StrikerPowerAction", "BasePlayer", "OfflinePlayer", "OnlinePlayer",
            "PlayerTeamView", "GameplayView", "InGameTutorial", "GameplayOriantation", "CoinPocketFeedbackView", "SlingShot",
            "AIPlayer", "AimBot", "AIBehaviour", "AIStrikerAimAction", "AIStrikerPowerAction", "AIAimProfileSelector",
            "PunOnlinePlayer", "PunStrikerAimAction", "PunStrikerPowerAction", "PunRotateCoinsAction", "PopUpAnimation", "FreezeRotationActivator"
        };

        /// <summary>
        /// Parts that sit on their owner's own object, by type or by field: a networked object's
        /// view, a view's own popup animation.
        /// </summary>
        private static readonly string[] ownObjectParts = { "PhotonView", "popUpAnimation" };

        /// <summary>Parts the scene keeps hidden until the code shows them (pooled images, the chest's state panels).</summary>
        private static readonly string[] hiddenParts = { "imageCoinWhite", "imageCoinBlack", "imageCoinKing", "gameObjectToBeEnabled" };

        /// <summary>Views the UI scene shows from the start: the top bar over the menus.</summary>
        private static readonly string[] shownViews = { "TopBarView" };

        /// <summary>
        /// How many elements a scene gives an array of UI elements, parts, art or colours, unless
        /// its data says: one per room the server lists, as the room-wise arrays need.
        /// </summary>
        private const int ArrayParts = 7;

        private static readonly Type[] gameTypes = typeof(Boot).Assembly.GetTypes();
        private static readonly Type[] kinds = gameTypes.Concat(typeof(Component).Assembly.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();
        private static readonly Dictionary<string, string> dataFiles = new Dictionary<string, string>();

        private static Dictionary<Type, Component> placed;
        private static List<Component> kept;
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
            Component[] live = Resources.FindObjectsOfTypeAll<Component>();
            var existing = new HashSet<Type>(live.Select(c => c.GetType()));
            Type[] behaviours = gameTypes.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition).ToArray();
            // A base class (BaseView, BaseNetwork) is there only as its subclasses.
            IEnumerable<Type> types = behaviours
                .Where(t => !behaviours.Any(u => u != t && t.IsAssignableFrom(u)))
                .Where(t => !parts.Contains(t.Name) && (own == null ? !gameplayTypes.Contains(t.Name) && !tutorialTypes.Contains(t.Name) : own.Contains(t.Name)))
                .Where(t => !existing.Contains(t))
                .OrderBy(t => Array.IndexOf(firstToWake, t.Name) is int i && i >= 0 ? i : firstToWake.Length)
                .ThenBy(t => t.Name, StringComparer.Ordinal);
            Build(scene.name, types.ToList(), live);
        }

        private static void Build(string sceneName, List<Type> types, Component[] live)
        {
            placed = new Dictionary<Type, Component>();
            kept = live.Where(c => c.GetType().Assembly == typeof(Boot).Assembly && c.transform.root != templates).ToList();
            var uiRoot = new GameObject(sceneName + " Canvas", typeof(Canvas));
            uiRoot.SetActive(false);
            if (templates == null)
            {
                var templateRoot = new GameObject("Prefabs");
                templateRoot.SetActive(false);
                UnityEngine.Object.DontDestroyOnLoad(templateRoot);
                templates = templateRoot.transform;
            }
            var roots = new List<GameObject>();
            GameObject managersObject = null;
            foreach (Type type in types)
            {
                bool isManager = managers.Contains(type.Name);
                // A component that requires a placed one sits on its object (SpriteSetter on the board's).
                GameObject go = isManager ? managersObject : placed.Values.FirstOrDefault(p => Requires(type, p))?.gameObject;
                if (go == null)
                {
                    go = new GameObject(isManager ? "GameManager" : type.Name);
                    go.SetActive(false);
                    if (isManager) managersObject = go;
                    if (!isManager && IsView(type))
                    {
                        go.transform.SetParent(uiRoot.transform, false);
                        go.AddComponent<CanvasGroup>();
                    }
                    else roots.Add(go);
                }
                placed[type] = go.AddComponent(type);
            }
            foreach (Component c in placed.Values.ToList()) FillWithSceneValues(c, 0);
            ApplySettings();
            foreach (Type type in types.Where(t => shownViews.Contains(t.Name))) placed[type].gameObject.SetActive(true);
            foreach (GameObject go in roots) go.SetActive(true);
            uiRoot.SetActive(true);
        }

        /// <summary>
        /// Points the game at its server (REST, socket.io and the Photon relay): CARROM_SERVER (default 127.0.0.1) and CARROM_SERVER_PORT
        /// (default 5080, the server stand-in's port).
        /// </summary>
        private static void ApplySettings()
        {
            string server = (Environment.GetEnvironmentVariable("CARROM_SERVER") ?? "127.0.0.1") + ":" + (Environment.GetEnvironmentVariable("CARROM_SERVER_PORT") ?? "5080");
            foreach (APIManager api in Resources.FindObjectsOfTypeAll<APIManager>()) api.serverUrl = "http://" + server + "/";
            foreach (SocketIO.SocketIOComponent socket in Resources.FindObjectsOfTypeAll<SocketIO.SocketIOComponent>()) socket.url = "ws://" + server + "/socket.io/?EIO=4&transport=websocket";
            Photon.Pun.PhotonNetwork.ServerAddress = "ws://" + server + "/photon";
        }

        private static bool Requires(Type type, Component other)
        {
            return type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>().Any(r => r.m_Type0.IsInstanceOfType(other));
        }

        private static bool IsView(Type type)
        {
            return type.Name.EndsWith("View") || type.GetMethod("HideView", Type.EmptyTypes) != null;
        }

        /// <summary>
        /// Fills a component as its scene would: the values in Resources/TypeName.json (with those
        /// its owner's data gives it on top), then parts or placeholders for the rest. In the
        /// data, a number given for a list of parts is how many it holds; for a part, a type name
        /// says which kind it is and an object gives its own values; a list of type names for a
        /// list of GameObjects holds those placed components' objects, moved into the part as the
        /// panels of a view (the main view's screens); for a config asset, a name loads
        /// Resources/name.json (of the type its "class" names, else of the type so named).
        /// An object (a GameObject part, or the component's own) is given its form (see Shape);
        /// a list of parts given as a list of forms holds one part of each form; a list given the
        /// name of a list of rows holds the components of its kind on those rows' children.
        /// </summary>
        private static void FillWithSceneValues(Component c, int depth, JObject given = null)
        {
            JObject values = Data(c.GetType().Name) is string json ? JObject.Parse(json) : given == null ? null : new JObject();
            if (given != null) values.Merge(given);
            var counts = new Dictionary<string, int>();
            var specs = new Dictionary<string, JToken>();
            var forms = new Dictionary<string, JToken>();
            var ownForm = new JObject();
            foreach (JProperty p in values?.Properties().ToList() ?? new List<JProperty>())
            {
                Type f = c.GetType().GetField(p.Name)?.FieldType;
                bool isList = f != null && (f.IsArray || typeof(IList).IsAssignableFrom(f));
                Type element = isList ? f.IsArray ? f.GetElementType() : f.GetGenericArguments()[0] : f;
                if (f == null && (p.Name == "children" || Kind(p.Name) != null)) ownForm.Add(p.Name, p.Value);
                else if (f == null) continue;
                else if (p.Value.Type == JTokenType.Integer && isList) counts[p.Name] = (int)p.Value;
                else if (f == typeof(GameObject[]) && p.Value is JArray screens && screens.First?.Type == JTokenType.String) specs[p.Name] = p.Value;
                else if ((element == typeof(GameObject) || isList && typeof(Component).IsAssignableFrom(element)) && p.Value.Type != JTokenType.Null)
                {
                    if (isList) counts[p.Name] = p.Value.Type == JTokenType.Array ? p.Value.Count() : 0;
                    forms[p.Name] = p.Value;
                }
                else if (typeof(Component).IsAssignableFrom(f) && p.Value.Type != JTokenType.Null) specs[p.Name] = p.Value;
                else continue;
                p.Remove();
            }
            Fill(c, depth, counts, specs);
            Shape(c.gameObject, ownForm, depth);
            foreach (KeyValuePair<string, JToken> form in forms)
            {
                object value = c.GetType().GetField(form.Key).GetValue(c);
                if (value is GameObject go) Shape(go, form.Value, depth);
                else if (form.Value.Type == JTokenType.Array)
                    for (int i = 0; i < form.Value.Count(); i++) Shape(ObjectOf(((IList)value)[i]), form.Value[i], depth);
                else
                {
                    Type kind = value.GetType().GetGenericArguments()[0];
                    foreach (object row in (IList)c.GetType().GetField((string)form.Value).GetValue(c))
                        foreach (Transform tile in ObjectOf(row).transform) ((IList)value).Add(tile.GetComponent(kind));
                }
            }
            if (values == null) return;
            Populate(values.ToString(), c);
            // Entries the data gives (a status and its panel) get their parts too.
            foreach (FieldInfo f in c.GetType().GetFields())
                if (f.GetValue(c) is IList entries && f.FieldType.IsGenericType && f.FieldType.GetGenericArguments()[0].Assembly == typeof(Boot).Assembly)
                    foreach (object entry in entries)
                        if (entry != null && !(entry is Component)) Fill(entry, depth + 1, owner: c);
        }

        /// <summary>
        /// Gives an object the form its data gives it: a kind's name puts that component on it; an
        /// object puts on it each kind it names (a game kind filled with the values given), and its
        /// "children" are its first children, each in the same form.
        /// </summary>
        private static void Shape(GameObject go, JToken form, int depth)
        {
            if (form.Type == JTokenType.String) form = new JObject { [(string)form] = new JObject() };
            foreach (JProperty p in ((JObject)form).Properties())
            {
                if (p.Name == "children")
                {
                    for (int i = 0; i < p.Value.Count(); i++)
                    {
                        GameObject child = Child(go.transform, go.name + " " + i);
                        child.transform.SetSiblingIndex(i);
                        Shape(child, p.Value[i], depth);
                    }
                }
                else if (go.AddComponent(Kind(p.Name)) is Component part && part.GetType().Assembly == typeof(Boot).Assembly)
                    FillWithSceneValues(part, depth + 1, (JObject)p.Value);
            }
        }

        /// <summary>A kind of component named in the data: the game's own, else the engine's.</summary>
        private static Type Kind(string name) => kinds.FirstOrDefault(t => t.Name == name);

        private static GameObject ObjectOf(object part) => part as GameObject ?? ((Component)part).gameObject;

        /// <summary>Fills the fields the scene would set that are still empty.</summary>
        private static void Fill(object target, int depth, Dictionary<string, int> counts = null, Dictionary<string, JToken> specs = null, Component owner = null)
        {
            for (Type t = target.GetType(); t != null && t.Assembly == typeof(Boot).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    object current = f.GetValue(target);
                    bool sized = counts != null && counts.ContainsKey(f.Name) && current is ICollection list && list.Count == 0;
                    if (!sized && (current is UnityEngine.Object o ? o != null : current != null)) continue;
                    JToken spec = null;
                    specs?.TryGetValue(f.Name, out spec);
                    object value = Make(f.FieldType, f.Name, owner ?? target as Component, depth, counts != null && counts.TryGetValue(f.Name, out int count) ? count : ArrayParts, spec);
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        private static object Make(Type type, string fieldName, Component owner, int depth, int count = ArrayParts, JToken spec = null)
        {
            Type named = spec?.Type == JTokenType.String ? gameTypes.First(t => t.Name == (string)spec) : null;
            if (named != null && type == typeof(GameObject))
            {
                GameObject panel = ((Component)Make(named, fieldName, owner, depth)).gameObject;
                panel.transform.SetParent(owner.transform, false);
                return panel;
            }
            type = named ?? type;
            if (type == typeof(string)) return string.Empty;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                if (typeof(ScriptableObject).IsAssignableFrom(element)) return Assets(element, fieldName);
                bool isParts = owner != null && depth <= 3 && (typeof(UnityEngine.Object).IsAssignableFrom(element) && !typeof(ScriptableObject).IsAssignableFrom(element) || element == typeof(Color));
                Type[] kinds = Leaves(element);
                bool oneOfEach = isParts && (kinds.Length > 1 || kinds[0] != element);
                Array array = Array.CreateInstance(element, spec is JArray given ? given.Count : oneOfEach ? kinds.Length : isParts ? count : 0);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(oneOfEach ? kinds[i] : element, fieldName + " " + i, owner, depth, spec: (spec as JArray)?[i]), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (Array)Make(type.GetGenericArguments()[0].MakeArrayType(), fieldName, owner, depth, count)) list.Add(item);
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
            if (type == typeof(GameObject))
            {
                GameObject go = Child(prefab ? templates : owner.transform, fieldName);
                if (hiddenParts.Any(fieldName.StartsWith)) go.SetActive(false);
                return go;
            }
            if (!typeof(Component).IsAssignableFrom(type)) return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
            if (!prefab && !parts.Contains(type.Name))
            {
                Component shared = placed.Where(p => type.IsAssignableFrom(p.Key)).OrderBy(p => !p.Key.Name.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                    .Select(p => p.Value).FirstOrDefault() ?? kept.FirstOrDefault(c => c != null && type.IsAssignableFrom(c.GetType()));
                if (shared != null) return shared;
            }
            // An abstract kind of part (TMP_Text) is placed as its concrete kind (TextMeshProUGUI).
            if (type.IsAbstract) type = type.Assembly.GetTypes().FirstOrDefault(t => type.IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) return null;
            bool isUI = type.Namespace == "UnityEngine.UI" || type.Namespace == "TMPro";
            // A UI element sits in a holder of its own in the view's layout, as a label in its panel.
            GameObject child = Child(prefab ? templates : isUI ? Child(owner.transform, fieldName + " holder").transform : owner.transform, fieldName);
            if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
            // A popup (a part that can hide) starts hidden, as do views held as fields.
            if (type.GetMethod("HideView", Type.EmptyTypes) != null || IsView(type) && !parts.Contains(type.Name) || hiddenParts.Any(fieldName.StartsWith)) child.SetActive(false);
            if (isUI) child.AddComponent<CanvasGroup>();
            // A button or toggle comes with the image it tints, as Unity's menu makes one.
            if (typeof(UnityEngine.UI.Selectable).IsAssignableFrom(type)) child.AddComponent<UnityEngine.UI.Image>();
            // A part that needs its owner's kind of component sits on the owner's object.
            bool onOwner = ownObjectParts.Contains(type.Name) || ownObjectParts.Contains(fieldName) || Requires(type, owner);
            if (onOwner) UnityEngine.Object.DestroyImmediate(child);
            Component part = (onOwner ? owner.gameObject : child).AddComponent(type);
            if (type.Assembly == typeof(Boot).Assembly) FillWithSceneValues(part, depth + 1, spec as JObject);
            return part;
        }

        /// <summary>
        /// The kinds a list of this type holds, one of each: a player prefab for each kind of
        /// player (the most derived types); a type with no subtypes is the only kind.
        /// </summary>
        private static Type[] Leaves(Type type)
        {
            if (type.Assembly != typeof(Boot).Assembly) return new[] { type };
            Type[] all = gameTypes.Where(t => type.IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            Type[] leaves = all.Where(t => !all.Any(u => u != t && t.IsAssignableFrom(u))).OrderBy(t => t.Name, StringComparer.Ordinal).ToArray();
            return leaves.Length == 0 ? new[] { type } : leaves;
        }

        /// <summary>A new child, laid out in a row after its siblings as a scene's layout would.</summary>
        private static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = Vector3.right * 100 * (parent.childCount - 1);
            return go;
        }

        private static readonly JsonSerializerSettings sceneValues = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new AssetNames() }
        };

        private static void Populate(string json, object target) => JsonConvert.PopulateObject(json, target, sceneValues);

        /// <summary>Reads a config asset given by name in the data.</summary>
        private class AssetNames : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(ScriptableObject).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                string name = (string)reader.Value;
                string json = Data(name);
                string kind = json != null && JObject.Parse(json)["class"] is JToken c ? (string)c : name;
                Type named = gameTypes.FirstOrDefault(t => t.Name == kind && objectType.IsAssignableFrom(t));
                return LoadAsset(named ?? objectType, name, json);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }

        /// <summary>What the scene sets, shipped as Resources/name.json (read once); null when none ships.</summary>
        private static string Data(string name)
        {
            if (!dataFiles.TryGetValue(name, out string json))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json");
                dataFiles[name] = json = File.Exists(path) ? File.ReadAllText(path) : null;
            }
            return json;
        }

        /// <summary>A config asset: a new instance filled from its data, then placeholders for the art it names.</summary>
        private static ScriptableObject LoadAsset(Type type, string fieldName, string json)
        {
            var asset = (ScriptableObject)typeof(ScriptableObject).GetMethod("CreateInstance", Type.EmptyTypes).MakeGenericMethod(type).Invoke(null, null);
            asset.name = fieldName;
            if (json != null) Populate(json, asset);
            Fill(asset, 0);
            return asset;
        }

        /// <summary>An array of config assets: one per element of the JSON array in Resources/fieldName.json.</summary>
        private static Array Assets(Type type, string fieldName)
        {
            List<string> items = Data(fieldName) is string json ? JArray.Parse(json).Select(t => t.ToString()).ToList() : new List<string>();
            Array array = Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(LoadAsset(type, fieldName, items[i]), i);
            return array;
        }
    }
}
