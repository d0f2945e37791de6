// Stand-in for Unity's GameObject: components, active state with Unity's message order
// (Awake, OnEnable, OnDisable), tag, layer and the scene it belongs to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        private readonly Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal GameObject(string name, bool wake)
        {
            this.name = name;
            transformValue = new RectTransform();
            transformValue.gameObject = this;
            components.Add(transformValue);
            Engine.Register(this);
            if (wake) Wake();
        }

        public Transform transform => transformValue;

        public GameObject gameObject => this;

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => IsAlive && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            if (!value && wasActive) SendDisable();
            activeSelfValue = value;
            if (value && activeInHierarchy) Wake();
        }

        // Awakes (once) and enables every behaviour of this now active hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && mb.IsAlive) mb.SendAwake();
                if (c is Behaviour b && b.enabled && b.IsAlive && activeInHierarchy) b.SendEnable();
            }
            foreach (Transform child in transformValue.children.ToList())
                child.gameObject.Wake();
        }

        internal void SendDisable()
        {
            foreach (Transform child in transformValue.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.SendDisable();
            foreach (Component c in components.ToList())
                if (c is Behaviour b && b.enabled && b.IsAlive) b.SendDisable();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transformValue;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            if (activeInHierarchy)
            {
                if (c is MonoBehaviour mb) mb.SendAwake();
                if (c is Behaviour b && b.enabled && b.IsAlive) b.SendEnable();
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.IsAlive);

        public T[] GetComponents<T>() => components.Where(c => c is T && c.IsAlive).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name) => Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Engine.AllGameObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }
}
