// Stand-in for the game engine's Android bridge (UnityEngine.AndroidJava*) and the Java side behind
// it: a plain stand-in. Every call is recorded in Host.JavaCalls and answered by what the run set in
// Host.JavaAnswers for that method or field name, else by the type's default (a fresh object for
// object results). runOnUiThread runs its runnable at once.
using System;
using System.Linq;
using EngineStandIn;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Host.JavaCalls.Add("new " + className);
        }

        private AndroidJavaObject(string className, bool recorded)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable runnable)
                runnable();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Answer<T>(methodName);
        }

        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return Answer<T>(methodName);
        }

        public T Get<T>(string fieldName) => Answer<T>(fieldName);

        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);

        public void Dispose()
        {
        }

        public override string ToString() => m_ClassName;

        private static void Record(string methodName, object[] args)
            => Host.JavaCalls.Add(methodName + "(" + string.Join(",", (args ?? new object[0]).Select(a => a?.ToString() ?? "null")) + ")");

        private static T Answer<T>(string name)
        {
            if (Host.JavaAnswers.TryGetValue(name, out var answer))
                return (T)answer;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("java.lang.Object", false);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }
    }
}
