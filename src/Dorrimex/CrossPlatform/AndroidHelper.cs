using UnityEngine;

namespace Dorrimex.CrossPlatform
{
    /// <summary>
    /// Calls a native Android singleton by method name: the object the static getter of className
    /// returns.
    /// </summary>
    public class AndroidHelper
    {
        private readonly AndroidJavaObject _instance;

        public AndroidHelper(string className, string getter)
        {
            using (var javaClass = new AndroidJavaClass(className))
            {
                _instance = javaClass.CallStatic<AndroidJavaObject>(getter);
            }
        }

        public void Invoke(string method, params object[] args)
        {
            _instance.Call(method, args);
        }

        /// <summary>
        /// For native methods that answer at once.
        /// </summary>
        public T Invoke<T>(string method, params object[] args)
        {
            return _instance.Call<T>(method, args);
        }
    }
}
