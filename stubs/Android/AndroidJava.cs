// Stands in for Unity's bridge to Java (UnityEngine.AndroidJavaClass/AndroidJavaObject). No Java runs
// here: a Java class exists only if a C# type of the same full name stands in for it (stubs/Android),
// and a call reaches that type's public method of the same name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected object native;
        protected Type nativeType;

        internal AndroidJavaObject(object native, Type nativeType)
        {
            this.native = native;
            this.nativeType = nativeType;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.Instance, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, BindingFlags.Instance, args);
        }

        protected object Invoke(string methodName, BindingFlags kind, object[] args)
        {
            var method = nativeType.GetMethod(methodName, BindingFlags.Public | kind);
            if (method == null)
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            }
            var ret = method.Invoke(native, args);
            // Java objects come back wrapped, as the bridge hands them to C#.
            if (ret != null && !(ret is string) && !ret.GetType().IsPrimitive)
            {
                return new AndroidJavaObject(ret, ret.GetType());
            }
            return ret;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, null)
        {
            nativeType = Type.GetType(className);
            if (nativeType == null)
            {
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, BindingFlags.Static, args);
        }
    }
}
