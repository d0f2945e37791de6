// Stand-in for the JNI layer under Unity's Android bridge: finds and calls, by reflection, the C# member that answers a Java call, and converts arguments and results.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Answers a Java call by reflection on the registered C# object, converting arguments and
    /// results. Unity's bridge looks up the Java method by a signature built from the runtime types
    /// of the arguments. This one instead picks the overload whose parameters best take them,
    /// converting numbers between numeric types and wrapping or unwrapping AndroidJavaObject as
    /// needed.
    /// </summary>
    internal static class JavaBridge
    {
        private const BindingFlags PublicMembers = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>A call on a Java object or class; target is its C# stand-in (null when none is registered).</summary>
        internal static T Call<T>(object target, string className, string methodName, object[] args)
        {
            args = args ?? new object[0];
            if (target == null)
            {
                // Unity throws an AndroidJavaException when it cannot find a Java class. Here the
                // call is only logged and answers default(T).
                Debug.Log("AndroidJavaObject: no stand-in for " + (className ?? "null") + "." + methodName);
                return default(T);
            }
            if (TryCall(target, methodName, args, false, out object result) || TryJavaDefaults(target, methodName, args, out result))
                return Result<T>(result, className, methodName);
            // Unity throws an AndroidJavaException when no method (or, in Get, no field) matches.
            // This stub logs one line and answers default(T).
            Debug.Log("AndroidJavaObject: stand-in for " + className + " has no method " + methodName + " taking " + args.Length + " argument(s)");
            return default(T);
        }

        /// <summary>A field read on a Java object or class: a public field or property of that name on the stand-in.</summary>
        internal static T Get<T>(object target, string className, string fieldName)
        {
            if (target == null)
            {
                Debug.Log("AndroidJavaObject: no stand-in for " + (className ?? "null") + "." + fieldName);
                return default(T);
            }
            if (TryRead(target, fieldName, out object value)) return Result<T>(value, className, fieldName);
            Debug.Log("AndroidJavaObject: stand-in for " + className + " has no field " + fieldName);
            return default(T);
        }

        /// <summary>Calls the method of that name whose parameters best take the arguments; false if none does.</summary>
        internal static bool TryCall(object target, string methodName, object[] args, bool nonPublic, out object result)
        {
            result = null;
            BindingFlags flags = nonPublic ? PublicMembers | BindingFlags.NonPublic : PublicMembers;
            MethodInfo best = null;
            object[] bestArgs = null;
            int bestScore = -1;
            foreach (MethodInfo method in target.GetType().GetMethods(flags))
            {
                if (method.Name != methodName || method.IsGenericMethodDefinition) continue;
                if (!TryConvertArgs(method.GetParameters(), args, out object[] converted, out int score) || score <= bestScore) continue;
                best = method;
                bestArgs = converted;
                bestScore = score;
            }
            if (best == null) return false;
            try
            {
                result = best.Invoke(best.IsStatic ? null : target, bestArgs);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // The object's own exception reaches the caller unwrapped, whereas Unity wraps a
                // Java exception in an AndroidJavaException.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        /// <summary>Java's view of a plain C# object: getX()/isX() read member X, and a list answers size() and get(i).</summary>
        private static bool TryJavaDefaults(object target, string methodName, object[] args, out object result)
        {
            result = null;
            if (target is IList list)
            {
                if (methodName == "size" && args.Length == 0)
                {
                    result = list.Count;
                    return true;
                }
                if (methodName == "get" && args.Length == 1 && TryConvert(args[0], typeof(int), out object index, out _))
                {
                    result = list[(int)index];
                    return true;
                }
            }
            if (args.Length == 0)
            {
                string member = null;
                if (methodName.Length > 3 && methodName.StartsWith("get", StringComparison.Ordinal)) member = methodName.Substring(3);
                else if (methodName.Length > 2 && methodName.StartsWith("is", StringComparison.Ordinal)) member = methodName.Substring(2);
                if (member != null)
                {
                    if (TryRead(target, member, out result)) return true;
                    string lower = char.ToLowerInvariant(member[0]) + member.Substring(1);
                    string upper = char.ToUpperInvariant(member[0]) + member.Substring(1);
                    if (TryRead(target, lower, out result) || TryRead(target, upper, out result)) return true;
                    if (methodName.StartsWith("is", StringComparison.Ordinal) && TryRead(target, methodName, out result)) return true;
                }
            }
            return false;
        }

        private static bool TryRead(object target, string name, out object value)
        {
            value = null;
            BindingFlags flags = PublicMembers;
            Type type = target.GetType();
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
            {
                value = field.GetValue(field.IsStatic ? null : target);
                return true;
            }
            PropertyInfo property = type.GetProperties(flags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0 && p.CanRead);
            if (property == null) return false;
            try
            {
                value = property.GetValue(property.GetMethod.IsStatic ? null : target);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static bool TryConvertArgs(ParameterInfo[] parameters, object[] args, out object[] converted, out int score)
        {
            converted = null;
            score = 0;
            if (args.Length > parameters.Length) return false;
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (i >= args.Length)
                {
                    if (!parameters[i].HasDefaultValue) return false;
                    values[i] = parameters[i].DefaultValue;
                    continue;
                }
                if (!TryConvert(args[i], parameters[i].ParameterType, out values[i], out int s)) return false;
                score += s;
            }
            converted = values;
            return true;
        }

        /// <summary>Converts an argument or result to a C# type as the bridge would; score says how direct it was (higher is closer).</summary>
        internal static bool TryConvert(object value, Type to, out object converted, out int score)
        {
            converted = null;
            score = 0;
            Type plain = Nullable.GetUnderlyingType(to) ?? to;
            if (value == null)
            {
                score = 1;
                return !to.IsValueType || plain != to;
            }
            if (value.GetType() == to)
            {
                converted = value;
                score = 4;
                return true;
            }
            if (to.IsInstanceOfType(value))
            {
                converted = value;
                score = 3;
                return true;
            }
            if (value is AndroidJavaObject wrapped && wrapped.StandIn != null && to.IsInstanceOfType(wrapped.StandIn))
            {
                converted = wrapped.StandIn;
                score = 2;
                return true;
            }
            if (to == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
            {
                converted = new AndroidJavaObject(value);
                score = 2;
                return true;
            }
            bool numeric = value is IConvertible && !(value is string) && !(value is bool) && !(value is char);
            if (numeric && (plain.IsPrimitive || plain == typeof(decimal)) && plain != typeof(bool) && plain != typeof(char))
            {
                try
                {
                    converted = Convert.ChangeType(value, plain, System.Globalization.CultureInfo.InvariantCulture);
                    score = 1;
                    return true;
                }
                catch (Exception e) when (e is InvalidCastException || e is OverflowException || e is FormatException)
                {
                    return false;
                }
            }
            if (numeric && plain.IsEnum)
            {
                converted = Enum.ToObject(plain, value);
                score = 1;
                return true;
            }
            return false;
        }

        private static T Result<T>(object value, string className, string member)
        {
            if (value == null) return default(T);
            if (value is T same) return same;
            if (TryConvert(value, typeof(T), out object converted, out _)) return (T)converted;
            // Unity looks the method up with T as its return type and throws if none matches. Here
            // a result that cannot be converted is only logged and answers default(T).
            Debug.Log("AndroidJavaObject: " + className + "." + member + " answered " + value.GetType().Name + ", not " + typeof(T).Name);
            return default(T);
        }
    }
}
