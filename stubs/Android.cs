// Stand-in for Unity's Android bridge. There is no Java side here: each call prints a "java:"
// line with class, method and arguments, and typed results are the type's default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        private void Print(string member, object[] args)
        {
            Console.WriteLine("java: " + className + " " + member + "(" + string.Join(", ", args) + ")");
        }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Print(methodName, args); return default(T); }

        /// <summary>A field of an object type gives an object for that field, such as the current activity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            Print(fieldName, new object[0]);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
