// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity engine), written from the game's calls: they call the C# stand-in whose full name is the Java class name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        readonly Type type;
        readonly object instance;

        /// <summary>
        /// Builds a C# object of the type that FindType resolves, passing the unwrapped arguments,
        /// instead of creating a Java object through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindType(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(instance, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(instance, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            FieldInfo field = type.GetField(fieldName, flags);
            return Convert<T>(field != null ? field.GetValue(null) : type.GetProperty(fieldName, flags).GetValue(null));
        }

        /// <summary>
        /// Releases nothing, since no Java reference stands behind the object, whereas Unity frees
        /// one here.
        /// </summary>
        public void Dispose()
        {
        }

        // Java nested classes (Outer$Inner) are C# nested types (Outer+Inner).
        internal static Type FindType(string className)
        {
            lock (types)
            {
                Type found;
                if (types.TryGetValue(className, out found))
                    return found;
                string name = className.Replace('$', '+');
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((found = a.GetType(name)) != null)
                        break;
                if (found == null)
                    throw new Exception("java.lang.ClassNotFoundException: " + className);
                return types[className] = found;
            }
        }

        // Methods are matched by name and argument count; among several, one whose parameters take the arguments.
        object Invoke(object target, string methodName, object[] args)
        {
            args = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo best = null;
            foreach (MethodInfo m in type.GetMethods(flags))
            {
                if (m.Name != methodName || m.GetParameters().Length != args.Length)
                    continue;
                if (best == null)
                    best = m;
                if (Fits(m.GetParameters(), args))
                {
                    best = m;
                    break;
                }
            }
            if (best == null)
                throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            // An exception from the invoked method is rethrown as is, keeping its stack trace,
            // where Unity would raise an AndroidJavaException.
            try
            {
                return best.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            for (int i = 0; i < args.Length; i++)
                if (args[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                    return false;
            return true;
        }

        static object[] Unwrap(object[] args)
        {
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject j = args[i] as AndroidJavaObject;
                plain[i] = j != null ? j.instance : args[i];
            }
            return plain;
        }

        static T Convert<T>(object value)
        {
            if (value == null)
                return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            if (value is T)
                return (T)value;
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindType(className), null)
        {
        }
    }
}
