// Stand-in for Unity's bridge to Java. With no Java VM here, a Java class is the C# class of the same
// full name in this assembly, and a call reaches its public method of that name and argument count.
using System;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal object obj;
        internal Type type;

        internal AndroidJavaObject(Type type, object obj)
        {
            this.type = type;
            this.obj = obj;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            obj = Activator.CreateInstance(type, ToJava(args));
        }

        public void Call(string methodName, params object[] args) => Invoke(type, obj, methodName, args);

        public void CallStatic(string methodName, params object[] args) => Invoke(type, null, methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(type, null, methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return value is T result ? result : (T)(object)new AndroidJavaObject(value.GetType(), value);
        }

        internal static Type FindClass(string className) =>
            typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new TypeLoadException(className);

        // A null target calls a static method. A wrapped object reaches Java as the object it wraps.
        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            MethodInfo method = Array.Find(
                type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance)),
                m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException(type.FullName, methodName);
            return method.Invoke(target, ToJava(args));
        }

        static object[] ToJava(object[] args) => Array.ConvertAll(args, a => a is AndroidJavaObject o ? o.obj : a);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // The class is its own object, so it reaches Java as its class.
        public AndroidJavaClass(string className) : base(FindClass(className), null)
        {
            obj = type;
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        // Java calls an interface method here; it reaches the proxy's public method of that name.
        public virtual object Invoke(string methodName, object[] args) =>
            AndroidJavaObject.Invoke(GetType(), this, methodName, args);
    }
}
