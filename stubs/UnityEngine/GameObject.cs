// Stand-in for the Unity engine: GameObject (not the real engine). Holds its components, active state,
// tag and layer; activation changes run Awake/OnEnable/OnDisable of its scripts as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every game object sits in one static list that Find and Roots scan. Init must run before
    /// anything else, so the bare constructor leaves the object unwired until CreateBare calls
    /// Init. Activation changes recompute activeInHierarchy and walk down the transform tree,
    /// letting each live component owned by this object refresh its callbacks. Component lookups
    /// skip destroyed components. The InChildren searches stop at an inactive object unless
    /// includeInactive is set.
    /// </summary>
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> s_All = new List<GameObject>();

        private readonly List<Component> m_Components = new List<Component>();
        private Transform m_Transform;
        private string m_Tag = "Untagged";
        internal bool m_ActiveSelf = true;
        internal bool m_LastActive;
        internal bool m_DontDestroyOnLoad;
        // A prefab asset (Resources.Load): never active, so its scripts wake only in the copy that
        // Instantiate makes; a scene change leaves it.
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            Init(name);
            RefreshActivation();
            if (components != null)
            {
                foreach (Type t in components)
                {
                    AddComponent(t);
                }
            }
        }

        private GameObject(bool bare)
        {
        }

        // A game object that runs no callbacks yet (Instantiate fills it first).
        internal static GameObject CreateBare(string name)
        {
            GameObject go = new GameObject(true);
            go.Init(name);
            return go;
        }

        private void Init(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            s_All.Add(this);
        }

        internal static List<GameObject> AllSnapshot()
        {
            return new List<GameObject>(s_All);
        }

        internal List<Component> ComponentsSnapshot()
        {
            return new List<Component>(m_Components);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted, and null or empty becomes Untagged. Unity instead throws for
            // a tag that is not defined in its tag list.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag)
        {
            // This is a plain string comparison, so a tag that is not defined simply gives false.
            // Unity also logs an error in that case.
            return m_Tag == tag;
        }

        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf || m_IsAsset)
                {
                    return false;
                }
                Transform p = m_Transform.parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshActivation();
        }

        // Walks this hierarchy and runs Awake/OnEnable/OnDisable where the active state changed.
        internal void RefreshActivation()
        {
            if (m_Destroyed)
            {
                return;
            }
            m_LastActive = activeInHierarchy;
            foreach (Component c in ComponentsSnapshot())
            {
                if (!c.m_Destroyed && (object)c.m_GameObject == this)
                {
                    c.RefreshState();
                }
            }
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                m_Transform.GetChild(i).gameObject.RefreshActivation();
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type rt in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (rt != null && GetComponent(rt) == null && !rt.IsAbstract)
                    {
                        AddComponent(rt);
                    }
                }
            }
            Component c = AttachComponentBare(componentType);
            c.RefreshState();
            return c;
        }

        internal Component AttachComponentBare(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.OnAttached();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            c.TearDown();
            m_Components.Remove(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            CollectOwn(list);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        private void CollectOwn<T>(List<T> list)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.Count > 0 ? list[0] : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type, false);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            CollectInChildren(result, includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> all = new List<Component>();
            CollectInChildren(all, includeInactive);
            return all.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            CollectOwn(list);
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                m_Transform.GetChild(i).gameObject.CollectInChildren(list, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; (object)t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                received = DeliverMessage(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        private bool DeliverMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in ComponentsSnapshot())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = ScriptMethods.FindMessage(mb.GetType(), methodName, value);
                if (m == null)
                {
                    continue;
                }
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                mb.InvokeScriptMethod(m, args);
            }
            return received;
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            foreach (GameObject go in s_All)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if ((object)t == null || t.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && rooted && (object)t.parent != null)
                {
                    match = false;
                }
                if (match)
                {
                    return go;
                }
            }
            return null;
        }

        // ---- destruction ----

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            // Scripts see OnDisable, then OnDestroy, children first as their parent goes away.
            for (int i = m_Transform.childCount - 1; i >= 0; i--)
            {
                m_Transform.GetChild(i).gameObject.DestroyNow();
            }
            foreach (Component c in ComponentsSnapshot())
            {
                if (!c.m_Destroyed && !(c is Transform))
                {
                    c.TearDown();
                }
            }
            m_Transform.DetachFromParent();
            m_Destroyed = true;
            m_Transform.m_Destroyed = true;
            m_Components.Clear();
            s_All.Remove(this);
        }

        // Every root game object (for scene unload and Reset).
        internal static List<GameObject> Roots(bool withAssets = false)
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in s_All)
            {
                if (!go.m_Destroyed && (object)go.m_Transform.parent == null && (withAssets || !go.m_IsAsset))
                {
                    roots.Add(go);
                }
            }
            return roots;
        }
    }
}
