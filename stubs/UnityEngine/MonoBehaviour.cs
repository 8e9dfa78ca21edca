// Stand-in for the Unity engine: MonoBehaviour (not the real engine). Script callbacks are found by
// reflection (public or private) and run by EngineLoop: Awake and OnEnable when the script becomes
// active, Start before its first Update, then Update/LateUpdate/FixedUpdate, OnDisable, OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;
        internal bool m_StartRunning;
        private ScriptMethods.Set m_Methods;

        public bool useGUILayout { get; set; }

        internal ScriptMethods.Set Methods
        {
            get
            {
                if (m_Methods == null)
                {
                    m_Methods = ScriptMethods.For(GetType());
                }
                return m_Methods;
            }
        }

        public MonoBehaviour()
        {
            useGUILayout = true;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- lifecycle ----

        internal override void OnAttached()
        {
            EngineLoop.RegisterBehaviour(this);
        }

        internal override void RefreshState()
        {
            if (m_Destroyed || (object)m_GameObject == null)
            {
                return;
            }
            bool goActive = m_GameObject.activeInHierarchy;
            if (goActive && !m_Awoken)
            {
                m_Awoken = true;
                CallMessage(Methods.Awake);
                if (m_Destroyed)
                {
                    return;
                }
                goActive = m_GameObject.activeInHierarchy;
            }
            bool on = goActive && m_Enabled;
            if (on && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                CallMessage(Methods.OnEnable);
            }
            else if (!on && m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                CallMessage(Methods.OnDisable);
            }
            if (!goActive)
            {
                // A deactivated game object stops its scripts' coroutines, as in Unity.
                EngineLoop.StopCoroutines(this, null);
            }
        }

        internal override void TearDown()
        {
            if (m_Destroyed)
            {
                return;
            }
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                CallMessage(Methods.OnDisable);
            }
            if (m_Awoken)
            {
                CallMessage(Methods.OnDestroy);
            }
            m_Destroyed = true;
            EngineLoop.StopCoroutines(this, null);
            EngineLoop.CancelInvokes(this, null);
            EngineLoop.UnregisterBehaviour(this);
        }

        internal void CallMessage(MethodInfo m)
        {
            if (m != null)
            {
                InvokeScriptMethod(m, null);
            }
        }

        // Runs a script method; an exception is logged and the caller goes on. A method that returns
        // IEnumerator runs as a coroutine.
        internal object InvokeScriptMethod(MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            // Every message that returns IEnumerator is run as a coroutine here, Awake and Update
            // included. Unity accepts this for Start but rejects Awake, Update, LateUpdate and
            // FixedUpdate as coroutines with a script error.
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                return StartCoroutine(routine);
            }
            return result;
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineInternal(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = ScriptMethods.FindMessage(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return StartCoroutineInternal(routine, methodName);
        }

        private Coroutine StartCoroutineInternal(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineLoop.StopCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this, null);
        }

        // ---- invoke ----

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName);
        }
    }

    // Reflection over script message methods, cached per type.
    internal static class ScriptMethods
    {
        internal sealed class Set
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo FixedUpdate;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
            public MethodInfo OnApplicationQuit;
            public MethodInfo OnApplicationPause;
            public MethodInfo OnLevelWasLoaded;
        }

        private static readonly Dictionary<Type, Set> s_Sets = new Dictionary<Type, Set>();
        private static readonly Dictionary<string, MethodInfo[]> s_ByName = new Dictionary<string, MethodInfo[]>();

        internal static Set For(Type type)
        {
            Set set;
            if (!s_Sets.TryGetValue(type, out set))
            {
                set = new Set();
                set.Awake = Find(type, "Awake", Type.EmptyTypes);
                set.OnEnable = Find(type, "OnEnable", Type.EmptyTypes);
                set.Start = Find(type, "Start", Type.EmptyTypes);
                set.Update = Find(type, "Update", Type.EmptyTypes);
                set.LateUpdate = Find(type, "LateUpdate", Type.EmptyTypes);
                set.FixedUpdate = Find(type, "FixedUpdate", Type.EmptyTypes);
                set.OnDisable = Find(type, "OnDisable", Type.EmptyTypes);
                set.OnDestroy = Find(type, "OnDestroy", Type.EmptyTypes);
                set.OnApplicationQuit = Find(type, "OnApplicationQuit", Type.EmptyTypes);
                set.OnApplicationPause = Find(type, "OnApplicationPause", new Type[] { typeof(bool) });
                set.OnLevelWasLoaded = Find(type, "OnLevelWasLoaded", new Type[] { typeof(int) });
                s_Sets[type] = set;
            }
            return set;
        }

        // The most derived declaration (any visibility) of a method with these parameters.
        internal static MethodInfo Find(Type type, string name, Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, parameters, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        // A message receiver by name: one taking the value (or one optional value) or, failing that, none.
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            string key = type.AssemblyQualifiedName + "|" + name;
            MethodInfo[] candidates;
            if (!s_ByName.TryGetValue(key, out candidates))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        {
                            list.Add(m);
                        }
                    }
                }
                candidates = list.ToArray();
                s_ByName[key] = candidates;
            }
            MethodInfo none = null;
            MethodInfo one = null;
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    if (none == null)
                    {
                        none = m;
                    }
                }
                else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    one = m;
                }
            }
            if (value == null)
            {
                return none ?? one;
            }
            return one ?? none;
        }
    }
}
