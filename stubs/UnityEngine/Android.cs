// A plain stand-in for AndroidJavaClass / AndroidJavaObject: calls reach no Java; each is logged and answers default
// (a Java object asked for is another stand-in object, so chained calls are logged too); the store billing plug-in's calls
// go to its stand-in (stubs/Billing).
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Log("<init>"); }

        protected void Log(string method) { Console.Out.WriteLine("AndroidJava: " + className + "." + method); Console.Out.Flush(); }

        public void Call(string methodName, params object[] args) { Log(methodName); if (className.StartsWith(Billing.InAppBillingPlugin.JavaClass)) Billing.InAppBillingPlugin.Call(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Log(methodName); return Answer<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Log(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName); return Answer<T>(methodName); }
        public T Get<T>(string fieldName) { Log(fieldName); return Answer<T>(fieldName); }
        public void Set<T>(string fieldName, T val) { Log(fieldName); }
        public T GetStatic<T>(string fieldName) { Log(fieldName); return Answer<T>(fieldName); }
        public void SetStatic<T>(string fieldName, T val) { Log(fieldName); }
        public void Dispose() { }

        T Answer<T>(string member) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T); }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
