// Stand-in for the Unity engine: the Java bridge (not the real engine). A call on a Java class goes
// to the handler registered with EngineLoop.RegisterJavaClass for that class name, else to the device's
// own answer for Unity's Android player (AndroidPlayer below), else it returns default(T).
using System;
using System.Collections;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        /// <summary>
        /// The constructor arguments are ignored and only the class name is kept, whereas Unity
        /// passes them on to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public string ClassName
        {
            get { return m_ClassName; }
        }

        protected object Dispatch(string name, object[] args)
        {
            Func<string, object[], object> handler = EngineLoop.JavaHandler(m_ClassName) ?? AndroidPlayer.Handler(m_ClassName);
            if (handler == null)
            {
                return null;
            }
            return handler(name, args ?? new object[0]);
        }

        internal static T Convert<T>(object value)
        {
            return (T)ConvertTo(value, typeof(T));
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsArray && value is IList)
            {
                IList src = (IList)value;
                Array arr = Array.CreateInstance(type.GetElementType(), src.Count);
                for (int i = 0; i < src.Count; i++)
                {
                    arr.SetValue(ConvertTo(src[i], type.GetElementType()), i);
                }
                return arr;
            }
            if (type == typeof(string))
            {
                return value.ToString();
            }
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Call(string methodName, params object[] args)
        {
            Dispatch(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Dispatch(methodName, args));
        }

        /// <summary>
        /// A field read goes through the same handler as a method call, with the field name and no
        /// arguments, whereas Unity reads the Java field itself.
        /// </summary>
        public T Get<T>(string fieldName)
        {
            return Convert<T>(Dispatch(fieldName, new object[0]));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Dispatch(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Dispatch(methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Convert<T>(Dispatch(fieldName, new object[0]));
        }

        /// <summary>
        /// Dispose does nothing here, whereas Unity's releases the Java reference the object holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    // What the device answers where the code reaches Unity's own Android player: UnityPlayer.currentActivity
    // is the game's activity, whose GetRegion gives the country of the device locale (an Android device
    // without one reports en_US, so "US").
    internal static class AndroidPlayer
    {
        private const string PlayerClass = "com.unity3d.player.UnityPlayer";
        private const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

        internal static Func<string, object[], object> Handler(string className)
        {
            if (className == PlayerClass)
            {
                return OnPlayer;
            }
            if (className == ActivityClass)
            {
                return OnActivity;
            }
            return null;
        }

        private static object OnPlayer(string name, object[] args)
        {
            return name == "currentActivity" ? new AndroidJavaObject(ActivityClass) : null;
        }

        private static object OnActivity(string name, object[] args)
        {
            return name == "GetRegion" ? Region() : null;
        }

        private static string Region()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (culture.IsNeutralCulture || string.IsNullOrEmpty(culture.Name))
            {
                return "US";
            }
            return new RegionInfo(culture.Name).TwoLetterISORegionName;
        }
    }
}
