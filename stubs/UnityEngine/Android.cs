// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI,
// AndroidJNIHelper). A Java class name is looked up as the C# type of that full name (the Java-side
// stand-ins under stubs/Java); static and instance methods are called by name. A missing Java class
// is an error that names it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public struct jvalue
    {
        public bool z; public byte b; public char c; public short s; public int i; public long j; public float f; public double d;
        public IntPtr l;
    }

    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object instance;

        protected AndroidJavaObject() { }
        internal AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }
        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaTypes.Find(className);
            instance = Activator.CreateInstance(type, JavaTypes.Unwrap(args));
        }

        public void Call(string methodName, params object[] args) { JavaTypes.Invoke(type, instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return JavaTypes.Convert<T>(JavaTypes.Invoke(type, instance, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { JavaTypes.Invoke(type, null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return JavaTypes.Convert<T>(JavaTypes.Invoke(type, null, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return JavaTypes.Convert<T>(JavaTypes.Get(type, null, fieldName)); }
        public T Get<T>(string fieldName) { return JavaTypes.Convert<T>(JavaTypes.Get(type, instance, fieldName)); }
        public IntPtr GetRawObject() { return JavaTypes.Handle(instance); }
        public IntPtr GetRawClass() { return JavaTypes.Handle(type); }
        /// <summary>
        /// Does nothing here; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { type = JavaTypes.Find(className); }
    }

    public static class AndroidJNI
    {
        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
        {
            // The signature sig is ignored, so overloads are not told apart; JNI's GetMethodID
            // uses it to pick the exact method.
            return JavaTypes.Handle(new KeyValuePair<Type, string>((Type)JavaTypes.Object(clazz), name));
        }
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            return JavaTypes.Handle(CallMethod(obj, methodID, args));
        }
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { CallMethod(obj, methodID, args); }
        static object CallMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            KeyValuePair<Type, string> m = (KeyValuePair<Type, string>)JavaTypes.Object(methodID);
            return JavaTypes.Invoke(m.Key, JavaTypes.Object(obj), m.Value, args.Select(a => JavaTypes.Object(a.l)).ToArray());
        }
    }

    public static class AndroidJNIHelper
    {
        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            return args.Select(a => new jvalue { l = JavaTypes.Handle(a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a) }).ToArray();
        }
    }

    static class JavaTypes
    {
        static readonly List<object> handles = new List<object> { null };
        static bool loaded;

        internal static IntPtr Handle(object o)
        {
            if (o == null) return IntPtr.Zero;
            int i = handles.IndexOf(o);
            if (i < 0) { handles.Add(o); i = handles.Count - 1; }
            return new IntPtr(i);
        }
        internal static object Object(IntPtr p) { return handles[p.ToInt32()]; }

        internal static Type Find(string className)
        {
            Type t = Engine.FindType(className);
            if (t == null && !loaded)
            {
                loaded = true;
                try { Assembly.Load(new AssemblyName("Java")); } catch (Exception) { }
                t = Engine.FindType(className);
            }
            if (t == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        internal static object[] Unwrap(object[] args)
        {
            return (args ?? new object[0]).Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray();
        }

        internal static object Invoke(Type type, object target, string name, object[] args)
        {
            object[] a = Unwrap(args);
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            // Picks the first public method with that name and argument count, ignoring argument
            // types, where Unity builds a JNI signature from the arguments' types.
            MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == a.Length);
            if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + type.FullName + "." + name);
            // An exception thrown by the called method reaches the caller as its own type, where
            // Unity throws a Java exception as AndroidJavaException.
            try { return m.Invoke(target, a); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        internal static object Get(Type type, object target, string name)
        {
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            FieldInfo f = type.GetField(name, flags);
            if (f != null) return f.GetValue(target);
            PropertyInfo p = type.GetProperty(name, flags);
            if (p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + type.FullName + "." + name);
            return p.GetValue(target);
        }

        internal static T Convert<T>(object o)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(o == null ? null : new AndroidJavaObject(o));
            return o == null ? default(T) : (T)o;
        }
    }
}
