// Stand-in for the Unity engine: ScriptableObject (not the real engine). CreateInstance runs the
// script's Awake and OnEnable, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        private static readonly List<ScriptableObject> s_All = new List<ScriptableObject>();

        public ScriptableObject()
        {
            // An instance made with new is tracked here but gets no Awake, no OnEnable and no
            // filled fields; Unity also warns that CreateInstance should be used instead.
            s_All.Add(this);
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            FillSerializedClasses(so);
            so.Call("Awake");
            so.Call("OnEnable");
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false);
                if (t != null && typeof(ScriptableObject).IsAssignableFrom(t))
                {
                    return CreateInstance(t);
                }
            }
            return null;
        }

        // Unity's serializer never leaves a serialized field of a [Serializable] class null.
        private static void FillSerializedClasses(object obj)
        {
            for (Type t = obj.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    bool serialized = f.IsPublic || f.GetCustomAttributes(typeof(SerializeField), true).Length > 0;
                    if (serialized && !f.IsInitOnly && !f.IsNotSerialized && ft.IsClass && ft.IsSerializable && !ft.IsArray
                        && !ft.IsAbstract && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft)
                        && f.GetValue(obj) == null && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        FillSerializedClasses(value);
                        f.SetValue(obj, value);
                    }
                }
            }
        }

        private void Call(string method)
        {
            for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(this, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e);
                    }
                    return;
                }
            }
        }

        internal static List<ScriptableObject> AllSnapshot()
        {
            s_All.RemoveAll(so => so.m_Destroyed);
            return new List<ScriptableObject>(s_All);
        }

        internal override void DestroyNow()
        {
            if (!m_Destroyed)
            {
                Call("OnDisable");
                Call("OnDestroy");
            }
            m_Destroyed = true;
            s_All.Remove(this);
        }

        internal static void DestroyAll()
        {
            foreach (ScriptableObject so in new List<ScriptableObject>(s_All))
            {
                so.DestroyNow();
            }
            s_All.Clear();
        }
    }
}
