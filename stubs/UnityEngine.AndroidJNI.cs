// Stand-in for Unity's Java bridge (AndroidJavaClass / AndroidJavaObject): off a phone there is no Java,
// so a class throws "not found" unless a host or test has answered some of its members with
// AndroidJavaClass.Answer; an unanswered member of such a class throws as a missing Java method would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal static readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (!answers.Keys.Any(k => k.StartsWith(className + "#")))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }

        object Run(string member, object[] args)
        {
            if (!answers.TryGetValue(className + "#" + member, out var answer))
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + member + " in " + className);
            return answer(args);
        }

        public T Call<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Run(methodName, args); }
        public T GetStatic<T>(string fieldName) { return (T)Run(fieldName, new object[0]); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>Host or test: gives a Java class's method or static field an answer (null takes it back).</summary>
        public static void Answer(string className, string member, Func<object[], object> answer)
        {
            if (answer == null) answers.Remove(className + "#" + member);
            else answers[className + "#" + member] = answer;
        }
    }
}
