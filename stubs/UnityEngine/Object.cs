// Stand-in for Unity's UnityEngine.Object: naming, liveness (a destroyed object equals null),
// Instantiate of a hierarchy with its serialized fields, Destroy and the Find methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool IsAlive => !destroyed;

        /// <summary>
        /// Uses the short type name, giving "Ball (GameObject)"; Unity's ToString gives the full
        /// name, as in "Ball (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && !IsAlive);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || !a.IsAlive;
            bool bNull = ReferenceEquals(b, null) || !b.IsAlive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.IsAlive;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of whatever object is passed, so a call on a child keeps its whole
            // hierarchy; Unity only accepts root objects and just logs a warning for a child.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && c.IsAlive) found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        private static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var map = new Dictionary<object, object>();
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var mapping = new Dictionary<object, object>();
            GameObject clone = CloneHierarchy(source, mapping);
            foreach (var pair in mapping.ToList())
                if (pair.Key is Component srcComp && !(srcComp is Transform))
                    CopyFields(srcComp, pair.Value, mapping);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            clone.Wake();
            return original is GameObject ? clone : (Object)mapping[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> mapping)
        {
            var go = new GameObject(source.name, false);
            go.activeSelfValue = source.activeSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            mapping[source] = go;
            mapping[source.transform] = go.transform;
            go.transform.CopyLocalFrom(source.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabled;
                go.components.Add(copy);
                mapping[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, mapping);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
            }
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> mapping)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), mapping, 0));
        }

        private static object CopyValue(object value, Dictionary<object, object> mapping, int depth)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object obj) return mapping.TryGetValue(obj, out object mapped) ? mapped : obj;
            if (depth > 7 || value is Delegate) return value;
            Type type = value.GetType();
            if (type.IsArray)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), mapping, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, mapping, depth + 1));
                return list;
            }
            if (type.Namespace == "UnityEngine") return value;
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                CopyFields(value, copy, mapping);
                return copy;
            }
            if (type.IsValueType && !type.IsPrimitive && type.Namespace != "UnityEngine")
            {
                object copy = value;
                CopyFields(value, copy, mapping);
                return copy;
            }
            // An instance of a class without [Serializable] lands here and is shared by reference
            // between original and clone, as a delegate is above; Unity serializes neither, so in
            // its clone such a field keeps what the constructor set.
            return value;
        }
    }
}
