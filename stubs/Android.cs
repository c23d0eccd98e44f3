// Stand-in for Unity's Android bridge (the device's Java side), which can't be had here: each call
// prints what it asks of the device.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal string name;
        public void Call(string method, params object[] args) { Debug.Log(name + "." + method + "(" + string.Join(", ", args) + ")"); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { name = className; }
        public void CallStatic(string method, params object[] args) { Call(method, args); }

        public T GetStatic<T>(string field) where T : AndroidJavaObject, new()
        {
            Debug.Log(name + "." + field);
            return new T { name = name + "." + field };
        }
    }
}
