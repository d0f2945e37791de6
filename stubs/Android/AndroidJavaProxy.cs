// Stand-in for Unity's AndroidJavaProxy (a C# object implementing a Java interface): a stand-in "calls Java's interface method" with Invoke, which runs the C# method of that name.
// Stand-ins should call Invoke on the main thread (e.g. through Engine.Post), since the game's handlers touch its UI.
using System;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(string javaInterface) : this(new AndroidJavaClass(javaInterface))
        {
        }

        public AndroidJavaProxy(AndroidJavaClass javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        /// <summary>
        /// Calls this proxy's method named methodName (public or not, as Unity finds it) whose parameters take
        /// args, converting them as the bridge does (a plain object becomes an AndroidJavaObject where one is
        /// wanted), and returns its result (null for void). Java's toString/hashCode/equals are answered if not
        /// defined. A missing method logs one line and answers null.
        /// </summary>
        public virtual object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            if (JavaBridge.TryCall(this, methodName, args, true, out object result)) return result;
            switch (methodName)
            {
                case "toString" when args.Length == 0:
                    return ToString();
                case "hashCode" when args.Length == 0:
                    return GetHashCode();
                case "equals" when args.Length == 1:
                    return ReferenceEquals(this, args[0]) || (args[0] is AndroidJavaObject o && ReferenceEquals(o.StandIn, this));
            }
            Debug.Log("AndroidJavaProxy " + InterfaceName + ": no method " + methodName + " taking " + args.Length + " argument(s)");
            return null;
        }

        public override string ToString() => "<c# proxy java object: " + InterfaceName + ">";

        private string InterfaceName => javaInterface == null ? GetType().FullName : javaInterface.JavaClassName;
    }
}
