/*
 * Stand-in for Unity's bridge to Java (not Unity itself): a call on a Java class goes to that
 * class's C# stand-in (the same class name, in a namespace named as the Java package; see
 * stubs/android) where there is one; otherwise it is logged and answers default.
 */
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly Type standIn;
        readonly object instance;

        public AndroidJavaObject(string className, params object[] args) : this(className, args, true) { }

        internal AndroidJavaObject(string className, object[] args, bool construct)
        {
            this.className = className;
            standIn = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            Host.Say("java", "new " + className + "(" + string.Join(", ", args) + ")");
            if (construct && standIn != null && !(standIn.IsAbstract && standIn.IsSealed))
                instance = Activator.CreateInstance(standIn, args);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { return (T)(Invoke(methodName, args, false) ?? default(T)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)(Invoke(methodName, args, true) ?? default(T)); }

        public T GetStatic<T>(string fieldName)
        {
            Host.Say("java", className + "." + fieldName);
            FieldInfo f = standIn == null ? null : standIn.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            return f == null ? default(T) : (T)f.GetValue(null);
        }

        object Invoke(string methodName, object[] args, bool isStatic)
        {
            Host.Say("java", className + "." + methodName + "(" + string.Join(", ", args) + ")");
            MethodInfo m = standIn == null ? null : standIn.GetMethods().FirstOrDefault(x => x.Name == methodName && x.IsStatic == isStatic && x.GetParameters().Length == args.Length);
            return m == null ? null : m.Invoke(isStatic ? null : instance, args);
        }

        /// <summary>
        /// Does nothing here; in Unity it releases the Java object reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, new object[0], false) { }
    }
}
