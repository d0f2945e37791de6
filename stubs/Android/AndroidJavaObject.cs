// Stand-in for Unity's AndroidJavaObject (a Java object seen from C#). There is no Java here: a call goes by reflection to a C# stand-in registered under the Java class name.
//
// Registry API (static on AndroidJavaObject; call it before the game first touches the class):
//   Register(string javaClassName, Func<object[], object> factory, object statics = null)
//       `new AndroidJavaObject(javaClassName, args)` asks factory(args) for the C# stand-in of that instance.
//       CallStatic/GetStatic on the class (and anything called on an AndroidJavaClass of it) go to `statics`;
//       when statics is null, factory(new object[0]) is called once, on first use, to make it.
//   Register(string javaClassName, object standIn)      one object answers the static calls and is every instance.
//   Unregister(string javaClassName), ClearRegistry(), IsRegistered(string javaClassName)
//   Wrap(object csharpObject)                           an AndroidJavaObject over a plain C# object (null stays null),
//       for a stand-in handing lists/models to the game's proxies (the internal ctor does the same).
//   StandIn                                              the C# object behind an AndroidJavaObject (null if none).
// Dispatch: Call/CallStatic go to the public method of that name (instance or static) whose parameters take
// the arguments: an AndroidJavaObject argument is unwrapped when the parameter wants its stand-in's type, and a
// plain object is wrapped when the parameter is AndroidJavaObject; numbers convert between numeric types.
// Get/GetStatic read a public field or property. On any stand-in with no such method, Java's getters fall
// back to members: getX()/isX() read X (either case of the first letter), and an IList answers size(), get(i)
// and isEmpty(). Results convert to T: a plain C# object is wrapped when T is AndroidJavaObject. A class with no
// stand-in, or a stand-in lacking the member, answers default(T) and logs one line naming class and member.
// An exception thrown by a stand-in reaches the caller, as an AndroidJavaException would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private sealed class Entry
        {
            public Func<object[], object> factory;
            public object statics;
            public bool haveStatics;
        }

        private static readonly Dictionary<string, Entry> registry = new Dictionary<string, Entry>(StringComparer.Ordinal);
        private static readonly object gate = new object();

        private readonly string className;
        private readonly object standIn;
        private readonly bool isClass;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Entry entry = Find(className);
            if (entry != null)
                standIn = entry.factory(args ?? new object[0]);
        }

        /// <summary>Wraps a plain C# object (a stand-in's list or model); the Java class name is its C# type's.</summary>
        internal AndroidJavaObject(object standIn)
        {
            this.standIn = standIn;
            className = standIn == null ? null : standIn.GetType().FullName;
        }

        /// <summary>For AndroidJavaClass: the class itself, whose calls go to the registered static stand-in.</summary>
        private protected AndroidJavaObject(string className, bool isClass)
        {
            this.className = className;
            this.isClass = isClass;
        }

        /// <summary>The C# object this stands for (the stand-in instance, or the static one for a class).</summary>
        public object StandIn => isClass ? Statics(className) : standIn;

        /// <summary>The Java class name this object was made with (the C# type name for a wrapped object).</summary>
        public string JavaClassName => className;

        public static void Register(string javaClassName, Func<object[], object> factory, object statics = null)
        {
            if (javaClassName == null) throw new ArgumentNullException(nameof(javaClassName));
            if (factory == null) throw new ArgumentNullException(nameof(factory));
            lock (gate)
                registry[javaClassName] = new Entry { factory = factory, statics = statics, haveStatics = statics != null };
        }

        public static void Register(string javaClassName, object standIn)
        {
            if (standIn == null) throw new ArgumentNullException(nameof(standIn));
            Register(javaClassName, _ => standIn, standIn);
        }

        public static void Unregister(string javaClassName)
        {
            lock (gate) registry.Remove(javaClassName);
        }

        public static void ClearRegistry()
        {
            lock (gate) registry.Clear();
        }

        public static bool IsRegistered(string javaClassName)
        {
            lock (gate) return javaClassName != null && registry.ContainsKey(javaClassName);
        }

        public static AndroidJavaObject Wrap(object csharpObject)
        {
            if (csharpObject == null) return null;
            if (csharpObject is AndroidJavaObject already) return already;
            return new AndroidJavaObject(csharpObject);
        }

        public void Call(string methodName, params object[] args) => JavaBridge.Call<object>(Target(), className, methodName, args);

        public T Call<T>(string methodName, params object[] args) => JavaBridge.Call<T>(Target(), className, methodName, args);

        public T Get<T>(string fieldName) => JavaBridge.Get<T>(Target(), className, fieldName);

        public void CallStatic(string methodName, params object[] args) => JavaBridge.Call<object>(Statics(className), className, methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => JavaBridge.Call<T>(Statics(className), className, methodName, args);

        public T GetStatic<T>(string fieldName) => JavaBridge.Get<T>(Statics(className), className, fieldName);

        public void Dispose()
        {
        }

        public override string ToString() => standIn != null && !isClass ? standIn.ToString() : className ?? "null";

        private object Target() => isClass ? Statics(className) : standIn;

        private static Entry Find(string javaClassName)
        {
            if (javaClassName == null) return null;
            lock (gate) return registry.TryGetValue(javaClassName, out Entry entry) ? entry : null;
        }

        private static object Statics(string javaClassName)
        {
            Entry entry = Find(javaClassName);
            if (entry == null) return null;
            lock (gate)
            {
                if (!entry.haveStatics)
                {
                    entry.statics = entry.factory(new object[0]);
                    entry.haveStatics = true;
                }
                return entry.statics;
            }
        }
    }
}
