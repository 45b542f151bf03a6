// Stands in for the Unity engine: AndroidJavaObject and AndroidJavaClass, the bridge to the phone's
// Java side. Every call goes through one dispatch point, AndroidJavaObject.Handler, which the phone
// SDK's stand-in sets; unset (or answering null) it gives each call its type's default value.
using System;

namespace UnityEngine
{
    public enum AndroidCallKind { New, Call, CallStatic, Get, GetStatic, Set, SetStatic, Dispose }

    /// <summary>(target, member, kind, args) -> the Java side's answer; target.className names the class.</summary>
    public delegate object AndroidCallHandler(AndroidJavaObject target, string member, AndroidCallKind kind, object[] args);

    public class AndroidJavaObject : IDisposable
    {
        public static AndroidCallHandler Handler;

        public string className { get; private set; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Dispatch(AndroidCallKind.New, "<init>", args);
        }

        object Dispatch(AndroidCallKind kind, string member, object[] args)
        {
            AndroidCallHandler h = Handler;
            return h == null ? null : h(this, member, kind, args ?? new object[0]);
        }

        static T As<T>(object v)
        {
            if (v == null) return default(T);
            if (v is T) return (T)v;
            try { return (T)Convert.ChangeType(v, typeof(T)); }
            catch (Exception) { return default(T); }
        }

        public void Call(string methodName, params object[] args) { Dispatch(AndroidCallKind.Call, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Dispatch(AndroidCallKind.Call, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Dispatch(AndroidCallKind.CallStatic, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Dispatch(AndroidCallKind.CallStatic, methodName, args)); }
        public T Get<T>(string fieldName) { return As<T>(Dispatch(AndroidCallKind.Get, fieldName, null)); }
        public T GetStatic<T>(string fieldName) { return As<T>(Dispatch(AndroidCallKind.GetStatic, fieldName, null)); }
        public void Set<T>(string fieldName, T val) { Dispatch(AndroidCallKind.Set, fieldName, new object[] { val }); }
        public void SetStatic<T>(string fieldName, T val) { Dispatch(AndroidCallKind.SetStatic, fieldName, new object[] { val }); }
        public void Dispose() { Dispatch(AndroidCallKind.Dispose, "", null); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
