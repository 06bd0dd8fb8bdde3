// Stands in for Unity's Java bridge: AndroidJavaClass, AndroidJavaObject and AndroidJavaException.
// Only the class com.unity3d.player.UnityPlayer is known; its static field currentActivity is the
// game's Android activity, whose stand-in is AndroidBridge.GameActivity (stubs/Android). Any
// other Java class or method throws AndroidJavaException, as a missing one would on a device.
using System;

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
        private readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
        }

        internal string ClassName
        {
            get { return m_className; }
        }

        public virtual void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public virtual ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return ConvertResult<ReturnType>(Invoke(methodName, args));
        }

        public virtual FieldType GetStatic<FieldType>(string fieldName)
        {
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
        }

        protected virtual object Invoke(string methodName, object[] args)
        {
            throw new AndroidJavaException(string.Format("java.lang.NoSuchMethodError: {0}.{1}", m_className, methodName));
        }

        internal static T ConvertResult<T>(object result)
        {
            if (result == null)
                return default(T);
            if (result is T)
                return (T)result;
            return (T)Convert.ChangeType(result, typeof(T));
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public override FieldType GetStatic<FieldType>(string fieldName)
        {
            if (ClassName == UnityPlayerClass && fieldName == "currentActivity")
                return ConvertResult<FieldType>(new ActivityObject());
            return base.GetStatic<FieldType>(fieldName);
        }
    }

    /// <summary>The Java handle of the current activity: calls go to the activity stand-in.</summary>
    internal sealed class ActivityObject : AndroidJavaObject
    {
        public ActivityObject() : base("com.unity3d.player.UnityPlayerActivity")
        {
        }

        protected override object Invoke(string methodName, object[] args)
        {
            return AndroidBridge.GameActivity.Invoke(methodName, args ?? new object[0]);
        }
    }
}
