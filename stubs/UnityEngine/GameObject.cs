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

        /// <summary>
        /// Any string is taken as a tag here, while Unity's tag setter throws for a tag that is not
        /// defined.
        /// </summary>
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
            // Every object gets a RectTransform in this stub, while Unity gives a plain Transform
            // to objects outside a UI.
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

        // Disables every enabled behaviour of this hierarchy as it goes inactive; as in Unity, its coroutines stop.
        internal void SendDisable()
        {
            foreach (Transform child in transformValue.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.SendDisable();
            foreach (Component c in components.ToList())
            {
                if (c is Behaviour b && b.enabled && b.IsAlive) b.SendDisable();
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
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

        /// <summary>Calls the method of that name on every MonoBehaviour of this object, as the engine sends a message.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) Messages.Send(behaviour, methodName, value);
        }


    }
}
