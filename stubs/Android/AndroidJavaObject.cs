// Stand-in for Unity's AndroidJavaObject (a Java object seen from C#). There is no Java here: a call goes by reflection to a C# stand-in registered under the Java class name.
//
// Register(string javaClassName, object standIn): that one object answers the class's static calls and stands for
// every instance made with `new AndroidJavaObject(javaClassName, ...)`. The internal ctor wraps a plain C# object,
// for a stand-in handing lists/models to the game's proxies.
// Dispatch: Call/CallStatic go to the public method of that name (instance or static) whose parameters take
// the arguments: an AndroidJavaObject argument is unwrapped when the parameter wants its stand-in's type, and a
// plain object is wrapped when the parameter is AndroidJavaObject; numbers convert between numeric types.
// Get/GetStatic read a public field or property. On any stand-in with no such method, Java's getters fall
// back to members: getX()/isX() read X (either case of the first letter), and an IList answers size(), get(i)
// and isEmpty(). Results convert to T: a plain C# object is wrapped when T is AndroidJavaObject. A class with no
// stand-in, or a stand-in lacking the member, answers default(T) and logs one line naming class and member.
// An exception thrown by a stand-in reaches the caller, as an AndroidJavaException would.
using System;
using System.Collections.Concurrent;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private static readonly ConcurrentDictionary<string, object> registry = new ConcurrentDictionary<string, object>(StringComparer.Ordinal);

        private readonly string className;
        private readonly object standIn;
        private readonly bool isClass;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            standIn = Statics(className);
        }

        /// <summary>Wraps a plain C# object (a stand-in's list or model); the Java class name is its C# type's.</summary>
        internal AndroidJavaObject(object standIn)
        {
            this.standIn = standIn;
            className = standIn == null ? null : standIn.GetType().FullName;
        }

        /// <summary>For AndroidJavaClass: the class itself, whose calls go to the registered stand-in.</summary>
        private protected AndroidJavaObject(string className, bool isClass)
        {
            this.className = className;
            this.isClass = isClass;
        }

        internal object StandIn => Target();

        internal string JavaClassName => className;

        public static void Register(string javaClassName, object standIn)
        {
            registry[javaClassName] = standIn ?? throw new ArgumentNullException(nameof(standIn));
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

        private static object Statics(string javaClassName) =>
            javaClassName != null && registry.TryGetValue(javaClassName, out object standIn) ? standIn : null;
    }
}
