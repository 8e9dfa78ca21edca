/*
 * Keeps named pools of reusable scene objects that are built from the children placed under this
 * component, and hands them out and takes them back through static calls. GetPrefabs runs first:
 * it turns each child into a template whose name sets the pool name and size, then moves the
 * templates under a holder object. CreatePools fills each pool with inactive clones, on Awake, on
 * Start or when a caller invokes it, as set by the pool mode. Get moves an idle object out of
 * PooledObjects into GotObjects, and Recycle moves it back. Templates without a pool list are
 * handed out themselves, and copies are made while the template is out. The static API reads
 * m_instance directly, so the component must have run Awake (or Instance must have been read)
 * before any of it is called.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class IngameObjectPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and by the Instance getter; every static method dereferences it without a null
    /// check.
    /// </summary>
    private static IngameObjectPool m_instance;

    /// <summary>
    /// Chooses whether CreatePools runs in Awake, in Start, or only when a caller invokes it. Its
    /// default is the first enum member, Awake.
    /// </summary>
    public PoolMode poolMode;

    /// <summary>
    /// Holder object for the template objects, so that they sit apart from the pooled clones that
    /// are parented directly to this component.
    /// </summary>
    private GameObject m_poolList;
    private bool m_isPrefabsGot;
    private bool m_isPoolsCreated;

    /// <summary>
    /// Idle objects, keyed by pool name. A key exists only for pools created with a size above
    /// zero.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_dictPooledObjects = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Objects currently handed out, each mapped to the pool name it came from. Recycle uses this
    /// name to know where the object goes back.
    /// </summary>
    private Dictionary<GameObject, string> m_dictGotObjects = new Dictionary<GameObject, string>();
    /// <summary>
    /// Pool settings parsed from the child objects, keyed by pool name. Every template is listed
    /// here, whether or not it has a pool list.
    /// </summary>
    private Dictionary<string, Pool> m_dictPools = new Dictionary<string, Pool>();

    /// <summary>
    /// Shared scratch buffer for the RecycleAll methods. It is cleared after each use.
    /// </summary>
    private static List<GameObject> m_tempList = new List<GameObject>();


    /// <summary>
    /// Returns the existing instance, otherwise one found in the scene, otherwise a new object with
    /// the component added. AddComponent runs Awake at once, which sets m_instance as well.
    /// </summary>
    public static IngameObjectPool Instance
    {
        get
        {
            if (null != m_instance)
                return m_instance;

            // 찾아서 있는지
            m_instance = FindObjectOfType<IngameObjectPool>();
            if (null != m_instance)
                return m_instance;

            // 없으면 생성
            GameObject gobject = new GameObject("IngameObjectPool");
            gobject.transform.localPosition = Vector3.zero;
            gobject.transform.localRotation = Quaternion.identity;
            gobject.transform.localScale = Vector3.one;
            m_instance = gobject.AddComponent<IngameObjectPool>();

            return m_instance;
        }
    }

    /// <summary>
    /// Templates are read in Awake whatever the mode, so Get can already find them in Pools when
    /// another script's Start calls it.
    /// </summary>
    private void Awake()
    {
        m_instance = this;

        GetPrefabs();

        if (PoolMode.Awake == poolMode)
        {
            CreatePools();
        }
    }

    /// <summary>
    /// The call to GetPrefabs is repeated here, but the m_isPrefabsGot flag makes the second call
    /// do nothing.
    /// </summary>
    private void Start()
    {
        GetPrefabs();

        if (PoolMode.Start == poolMode)
        {
            CreatePools();
        }
    }

    /// <summary>
    /// Runs once only. Each direct child becomes a template, and a child named "Bullet:10" gives a
    /// pool named Bullet with size 10.
    /// </summary>
    private void GetPrefabs()
    {
        if (false == m_isPrefabsGot)
        {
            m_isPrefabsGot = true;

            GameObject prefab = null;
            string[] pair = null;
            int i = 0;

            // PoolsList is created after this loop, so the holder itself is not read as a
            // template.
            foreach (Transform trans in transform)
            {
                prefab = trans.gameObject;
                // A name without a colon gives one part, so the size falls to 0 and the template
                // gets no pool list. A size part that is not a number makes Convert.ToInt32 throw.
                pair = prefab.name.Split(':');

                Pool pool = new Pool();
                pool.name = (pair.Length > 0) ? pair[0] : prefab.name;
                pool.size = (pair.Length > 1) ? Convert.ToInt32(pair[1]) : 0;
                pool.prefab = prefab;

                // The template is renamed to the bare pool name, because later lookups compare
                // object names with pool names.
                prefab.name = pool.name;

                // Two children with the same pool name make Dictionary.Add throw.
                Pools.Add(pool.name, pool);

                ++i;
            }

            // 정리
            m_poolList = new GameObject("PoolsList");
            // The holder is set to identity before it is parented. Because the parent setter keeps
            // world placement, its local values afterwards depend on where this object sits.
            m_poolList.transform.localPosition = Vector3.zero;
            m_poolList.transform.localRotation = Quaternion.identity;
            m_poolList.transform.localScale = Vector3.one;
            m_poolList.transform.parent = transform;

            // Templates are moved in a second loop, so the child list of this transform does not
            // change while the first loop enumerates it.
            foreach (Pool pool in Pools.Values)
            {
                pool.prefab.transform.parent = m_poolList.transform;
            }
        }
    }

    /// <summary>
    /// Runs only once. With Manual mode a caller must invoke it, and Get before that point falls
    /// back to instantiating or handing out templates.
    /// </summary>
    public void CreatePools()
    {
        if (false == m_isPoolsCreated)
        {
            m_isPoolsCreated = true;

            if (null != Pools && 0 < Pools.Count)
            {
                foreach (Pool pool in Pools.Values)
                {
                    CreatePool(pool.prefab, pool.name, pool.size);
                }
            }
        }
    }

    /// <summary>
    /// Lets a component template be pooled through its game object.
    /// </summary>
    private void CreatePool<T>(T prefab, string name, int poolSize) where T : Component
    {
        CreatePool(prefab.gameObject, name, poolSize);
    }

    // 풀은 게임 오브젝트 생성후 생성하면 의미가 없다. 애초에 Awake 에서 생성해줄 것
    private void CreatePool(GameObject prefab, string name, int poolSize)
    {
        // Pools of size zero or less get no list at all, so Get and Recycle treat them as
        // template-only pools. A name that already has a list is left as it is.
        if (null == prefab ||
            0 >= poolSize ||
            m_instance.PooledObjects.ContainsKey(name))
            return;

        List<GameObject> pool = new List<GameObject>();
        m_instance.PooledObjects.Add(name, pool);

        // The template is deactivated before cloning, so every clone starts inactive. isActive is
        // read but not used to restore it here.
        bool isActive = prefab.activeSelf;
        prefab.SetActive(false);

        GameObject obj = null;
        string[] pair = null;
        while (pool.Count < poolSize)
        {
            // Clones are parented to this component, which is also where recycled objects go.
            obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = m_instance.transform;

            // Instantiate appends "(Clone)". Splitting on '(' turns "Bullet(Clone)" back into
            // "Bullet", so the clone name matches its pool name.
            pair = obj.name.Split('(');
            obj.name = (0 < pair.Length) ? pair[0] : obj.name;

            pool.Add(obj);
        }
    }

    /// <summary>
    /// Enum keys are turned into pool names with ToString, so an enum member must be spelled
    /// exactly like a pool name. A type argument that is not an enum gives null.
    /// </summary>
    public static GameObject Get<T>(T type, Transform parent) where T : struct, IConvertible
    {
        if (false == typeof(T).IsEnum)
            return null;

        // Uses the identity transform, with isBase false, so the object is placed at the parent's
        // local origin.
        return Get(type.ToString(), parent, Vector3.zero, Quaternion.identity, false);
    }

    public static GameObject Get<T>(T type, Transform parent, bool isBase) where T : struct, IConvertible
    {
        if (false == typeof(T).IsEnum)
            return null;

        return Get(type.ToString(), parent, Vector3.zero, Quaternion.identity, isBase);
    }

    public static GameObject Get<T>(T type, Transform parent, Vector3 position, bool isBase) where T : struct, IConvertible
    {
        if (false == typeof(T).IsEnum)
            return null;

        return Get(type.ToString(), parent, position, Quaternion.identity, isBase);
    }

    public static GameObject Get<T>(T type, Transform parent, Vector3 position, Quaternion rotation, bool isBase) where T : struct, IConvertible
    {
        if (false == typeof(T).IsEnum)
            return null;

        return Get(type.ToString(), parent, position, rotation, isBase);
    }

    /// <summary>
    /// Returns the component twice, both as the result and through the out parameter. Both are null
    /// when the key is not an enum, no object is found, or the object lacks T2.
    /// </summary>
    public static T2 Get<T1, T2>(T1 key, Transform parent, out T2 component) where T1 : struct, IConvertible where T2 : Component
    {
        component = null;

        if (true == typeof(T1).IsEnum)
        {
            GameObject obj = Get(key.ToString(), parent, Vector3.zero, Quaternion.identity, false);
            if (null != obj)
                component = obj.GetComponent<T2>();
        }

        return component;
    }

    public static T2 Get<T1, T2>(T1 key, Transform parent, bool isBase, out T2 component) where T1 : struct, IConvertible where T2 : Component
    {
        component = null;

        if (true == typeof(T1).IsEnum)
        {
            GameObject obj = Get(key.ToString(), parent, Vector3.zero, Quaternion.identity, isBase);
            if (null != obj)
                component = obj.GetComponent<T2>();
        }

        return component;
    }

    public static T2 Get<T1, T2>(T1 key, Transform parent, Vector3 position, bool isBase, out T2 component) where T1 : struct, IConvertible where T2 : Component
    {
        component = null;

        if (true == typeof(T1).IsEnum)
        {
            GameObject obj = Get(key.ToString(), parent, position, Quaternion.identity, isBase);
            if (null != obj)
                component = obj.GetComponent<T2>();
        }

        return component;
    }

    public static T2 Get<T1, T2>(T1 key, Transform parent, Vector3 position, Quaternion rotation, bool isBase, out T2 component) where T1 : struct, IConvertible where T2 : Component
    {
        component = null;

        if (true == typeof(T1).IsEnum)
        {
            GameObject obj = Get(key.ToString(), parent, position, rotation, isBase);
            if (null != obj)
                component = obj.GetComponent<T2>();
        }

        return component;
    }

    /// <summary>
    /// The string-keyed component overloads forward to the main Get and then look up T on the
    /// result, which may be null.
    /// </summary>
    public static T Get<T>(string key, Transform parent, out T component) where T : Component
    {
        GameObject obj = Get(key, parent, Vector3.zero, Quaternion.identity, false);
        component = (null != obj) ? obj.GetComponent<T>() : null;

        return component;
    }

    public static T Get<T>(string key, Transform parent, bool isBase, out T component) where T : Component
    {
        GameObject obj = Get(key, parent, Vector3.zero, Quaternion.identity, isBase);
        component = (null != obj) ? obj.GetComponent<T>() : null;

        return component;
    }

    public static T Get<T>(string key, Transform parent, Vector3 position, bool isBase, out T component) where T : Component
    {
        GameObject obj = Get(key, parent, position, Quaternion.identity, isBase);
        component = (null != obj) ? obj.GetComponent<T>() : null;

        return component;
    }

    public static T Get<T>(string key, Transform parent, Vector3 position, Quaternion rotation, bool isBase, out T component) where T : Component
    {
        GameObject obj = Get(key, parent, position, rotation, isBase);
        component = (null != obj) ? obj.GetComponent<T>() : null;

        return component;
    }

    /// <summary>
    /// With no parent given, the object is moved to the scene root.
    /// </summary>
    public static GameObject Get(string name, Transform parent = null)
    {
        return Get(name, parent, Vector3.zero, Quaternion.identity, false);
    }

    public static GameObject Get(string name, Transform parent, bool isBase)
    {
        return Get(name, parent, Vector3.zero, Quaternion.identity, isBase);
    }

    public static GameObject Get(string name, Transform parent, Vector3 position, bool isBase)
    {
        return Get(name, parent, position, Quaternion.identity, isBase);
    }

    /// <summary>
    /// Main lookup that all Get overloads reach. It takes an idle object if the pool has one,
    /// otherwise it builds or hands out one from the template. It returns null for unknown names.
    /// When isBase is true, the transform keeps the local values that follow from the parent
    /// assignment, instead of the given position and rotation.
    /// </summary>
    public static GameObject Get(string name, Transform parent, Vector3 position, Quaternion rotation, bool isBase)
    {
        List<GameObject> pool;
        Transform trans = null;

        GameObject obj = null;
        // A name has a pool list only if it was created with a size above zero. Other names go to
        // the template branch below.
        if (m_instance.PooledObjects.TryGetValue(name, out pool))
        {
            // 풀에서 비활성화 상태인 오브젝트를 꺼내서 리턴한다.
            do
            {
                // Entries are taken from the front, and destroyed ones are dropped. For a list of
                // [destroyed, A], the first pass removes the destroyed entry and the second
                // returns A. If every entry is destroyed, obj stays null.
                if (0 >= pool.Count)
                    break;

                obj = pool[0];
                pool.RemoveAt(0);
            }
            while (null == obj && 0 < pool.Count);

            // The object is recorded in GotObjects, so Recycle can send it back to this pool.
            if (null != obj)
            {
                trans = obj.transform;
                trans.parent = parent;

                if (false == isBase)
                {
                    trans.localPosition = position;
                    trans.localRotation = rotation;
                }

                obj.SetActive(true);
                m_instance.GotObjects.Add(obj, name);

                return obj;
            }

            // The pool list is empty here, so a new clone of the template is made. When that clone
            // is recycled it joins the list, so the list can grow past its initial size.
            if (false == m_instance.Pools.ContainsKey(name))
                return obj;

            // The template may be inactive after CreatePool, so the clone starts inactive and is
            // activated below.
            obj = Instantiate(m_instance.Pools[name].prefab) as GameObject;
            obj.name = name;
            trans = obj.transform;
            trans.parent = parent;

            if (false == isBase)
            {
                trans.localPosition = position;
                trans.localRotation = rotation;
            }

            obj.SetActive(true);
            m_instance.GotObjects.Add(obj, name);
        }
        else
        {
            // 풀에 오브젝트 없는 경우, 프리팹으로 생성해 준다.
            if (false == m_instance.Pools.ContainsKey(name))
                return obj;

            // The template itself is handed out the first time. While it is out, each further call
            // makes a copy, so the same key is never added to GotObjects twice.
            obj = m_instance.Pools[name].prefab;
            if (m_instance.GotObjects.ContainsKey(obj))
            {
                obj = Instantiate(obj) as GameObject;
                obj.name = name;
            }
            trans = obj.GetComponent<Transform>();
            trans.parent = parent;

            if (false == isBase)
            {
                trans.localPosition = position;
                trans.localRotation = rotation;
            }

            obj.SetActive(true);
            m_instance.GotObjects.Add(obj, name);
        }

        return obj;
    }

    /// <summary>
    /// Lets a component be recycled through its game object.
    /// </summary>
    public static void Recycle<T>(T gobject) where T : Component
    {
        Recycle(gobject.gameObject);
    }

    /// <summary>
    /// Objects this pool did not hand out are destroyed instead of kept.
    /// </summary>
    public static void Recycle(GameObject gobject)
    {
        string name = string.Empty;

        if (m_instance.GotObjects.TryGetValue(gobject, out name))
        {
            Recycle(gobject, name);
        }
        else
        {
            Destroy(gobject);
        }
    }

    /// <summary>
    /// Puts a handed-out object back according to the kind of pool it came from.
    /// </summary>
    private static void Recycle(GameObject gobject, string name)
    {
        // The Unity null check is true for an object that has been destroyed. Its dictionary entry
        // still exists, so it is only removed.
        if (null == gobject)
        {
            m_instance.GotObjects.Remove(gobject);
            return;
        }

        // Pooled object: it returns to the idle list and is deactivated under this component.
        if (m_instance.PooledObjects.ContainsKey(name))
        {
            // 풀내에 오브젝트인경우(풀내에 프리팹도 없지만 오브젝트도 없는 경우가 있나?), 풀로 회수
            m_instance.PooledObjects[name].Add(gobject);
            m_instance.GotObjects.Remove(gobject);

            gobject.transform.parent = m_instance.transform;
            gobject.SetActive(false);
        }
        else if (m_instance.Pools.ContainsKey(name))
        {
            // 원본 오브젝트인 경우, 단순히 비활성화 해준다.
            m_instance.GotObjects.Remove(gobject);
            // Template-only pool: copies made while the template was out are destroyed, and only
            // the template itself is kept.
            if (gobject != m_instance.Pools[name].prefab)
            {
                Destroy(gobject);
                return;
            }

            // The template goes back under the holder, inactive, ready to be handed out again.
            gobject.transform.parent = m_instance.PoolList.transform;
            gobject.SetActive(false);
        }
    }

    public static void RecycleAll<T>(T prefab) where T : Component
    {
        RecycleAll(prefab.gameObject);
    }

    /// <summary>
    /// Matches by pool name, so the argument must have the pool's name, as templates and clones do.
    /// Objects are gathered first because Recycle removes entries from GotObjects, and changing a
    /// dictionary while a foreach runs over it throws.
    /// </summary>
    public static void RecycleAll(GameObject prefab)
    {
        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == prefab.name)
            {
                m_tempList.Add(pair.Key);
            }
        }

        foreach (GameObject temp in m_tempList)
        {
            Recycle(temp);
        }

        m_tempList.Clear();
    }

    /// <summary>
    /// Returns every handed-out object, from any pool, through the same two-step
    /// collect-then-recycle pass.
    /// </summary>
    public static void RecycleAll()
    {
        m_tempList.AddRange(m_instance.GotObjects.Keys);

        foreach (GameObject prefab in m_tempList)
        {
            Recycle(prefab);
        }

        m_tempList.Clear();
    }

    /// <summary>
    /// True only while the object is handed out, and false once it is recycled.
    /// </summary>
    public static bool IsGot(GameObject go)
    {
        return m_instance.GotObjects.ContainsKey(go);
    }

    public static int CountPooled<T>(T prefab) where T : Component
    {
        return CountPooled(prefab.gameObject);
    }

    /// <summary>
    /// Counts idle objects by the prefab's name. It gives 0 for template-only pools and for unknown
    /// names.
    /// </summary>
    public static int CountPooled(GameObject prefab)
    {
        List<GameObject> list;

        if (m_instance.PooledObjects.TryGetValue(prefab.name, out list))
            return list.Count;

        return 0;
    }

    public static int CountGot<T>(T prefab) where T : Component
    {
        return CountGot(prefab.gameObject);
    }

    /// <summary>
    /// Scans every handed-out object, so the cost grows with the total number of objects out,
    /// across all pools.
    /// </summary>
    public static int CountGot(GameObject prefab)
    {
        int count = 0;

        foreach (string name in m_instance.GotObjects.Values)
        {
            if (prefab.name == name)
            {
                ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// Sums idle objects over all pool lists. Handed-out objects are not included.
    /// </summary>
    public static int CountAllPooled()
    {
        int count = 0;

        foreach (List<GameObject> list in m_instance.PooledObjects.Values)
        {
            count += list.Count;
        }

        return count;
    }

    /// <summary>
    /// Copies references to the idle objects into the caller's list, or into a new one when null.
    /// The list is cleared first unless appendList is true.
    /// </summary>
    public static List<GameObject> GetPooled(GameObject prefab, List<GameObject> list, bool appendList)
    {
        if (null == list)
            list = new List<GameObject>();

        if (false == appendList)
            list.Clear();

        List<GameObject> goList;

        if (m_instance.PooledObjects.TryGetValue(prefab.name, out goList))
        {
            list.AddRange(goList);
        }

        return list;
    }

    /// <summary>
    /// Adds each idle object's T component. A pooled object that lacks T adds a null entry.
    /// </summary>
    public static List<T> GetPooled<T>(T prefab, List<T> list, bool appendList) where T : Component
    {
        if (null == list)
            list = new List<T>();

        if (false == appendList)
            list.Clear();

        List<GameObject> goList;

        if (m_instance.PooledObjects.TryGetValue(prefab.gameObject.name, out goList))
        {
            foreach (GameObject gobject in goList)
            {
                list.Add(gobject.GetComponent<T>());
            }
        }

        return list;
    }

    /// <summary>
    /// Gathers handed-out objects whose pool name equals the prefab's name, with the same list
    /// rules as GetPooled.
    /// </summary>
    public static List<GameObject> GetGot(GameObject prefab, List<GameObject> list, bool appendList)
    {
        if (null == list)
            list = new List<GameObject>();

        if (false == appendList)
            list.Clear();

        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == prefab.name)
            {
                list.Add(pair.Key);
            }
        }

        return list;
    }

    public static List<T> GetGot<T>(T prefab, List<T> list, bool appendList) where T : Component
    {
        if (null == list)
            list = new List<T>();

        if (false == appendList)
            list.Clear();

        GameObject gobject = prefab.gameObject;

        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == gobject.name)
            {
                list.Add(pair.Key.GetComponent<T>());
            }
        }

        return list;
    }

    /// <summary>
    /// Finds the template through the enum name, then matches handed-out objects against the
    /// template's name. GetPrefabs set that name to the pool name. A key that is not an enum, or
    /// that is unknown, returns the list after it has only been cleared.
    /// </summary>
    public static List<T2> GetGotType<T1, T2>(T1 type, List<T2> list, bool appendList) where T1 : struct, IConvertible where T2 : Component
    {
        if (null == list)
            list = new List<T2>();

        if (false == appendList)
            list.Clear();

        string key = type.ToString();
        if (false == typeof(T1).IsEnum ||
            false == m_instance.Pools.ContainsKey(key))
            return list;

        GameObject gobject = m_instance.Pools[key].prefab;

        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == gobject.name)
            {
                list.Add(pair.Key.GetComponent<T2>());
            }
        }

        return list;
    }

    public static List<GameObject> GetGotType<T>(T type, List<GameObject> list, bool appendList) where T : struct, IConvertible
    {
        if (null == list)
            list = new List<GameObject>();

        if (false == appendList)
            list.Clear();

        string key = type.ToString();
        if (false == typeof(T).IsEnum ||
            false == m_instance.Pools.ContainsKey(key))
            return list;

        GameObject gobject = m_instance.Pools[key].prefab;

        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == gobject.name)
            {
                list.Add(pair.Key);
            }
        }

        return list;
    }

    /// <summary>
    /// Same as GetGotType, but keyed by a plain pool name. Each match adds its T component, which
    /// may be null.
    /// </summary>
    public static List<T> GetGotString<T>(string type, List<T> list, bool appendList) where T : Component
    {
        if (null == list)
            list = new List<T>();

        if (false == appendList)
            list.Clear();

        string key = type;
        if (false == m_instance.Pools.ContainsKey(key))
            return list;

        GameObject gobject = m_instance.Pools[key].prefab;

        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == gobject.name)
            {
                list.Add(pair.Key.GetComponent<T>());
            }
        }

        return list;
    }

    public static List<GameObject> GetGotString(string type, List<GameObject> list, bool appendList)
    {
        if (null == list)
            list = new List<GameObject>();

        if (false == appendList)
            list.Clear();

        string key = type;
        if (false == m_instance.Pools.ContainsKey(key))
            return list;

        GameObject gobject = m_instance.Pools[key].prefab;

        foreach (KeyValuePair<GameObject, string> pair in m_instance.GotObjects)
        {
            if (pair.Value == gobject.name)
            {
                list.Add(pair.Key);
            }
        }

        return list;
    }

    public static void DestroyPooled<T>(T prefab) where T : Component
    {
        DestroyPooled(prefab.gameObject);
    }

    /// <summary>
    /// Destroys only the idle objects. The key stays, so later recycles still return to this list
    /// and Get makes new clones when it is empty.
    /// </summary>
    public static void DestroyPooled(GameObject prefab)
    {
        List<GameObject> list;

        if (m_instance.PooledObjects.TryGetValue(prefab.name, out list))
        {
            foreach (GameObject go in list)
            {
                Destroy(go);
            }

            list.Clear();
        }
    }

    public static void DestroyAll<T>(T prefab) where T : Component
    {
        DestroyAll(prefab.gameObject);
    }

    /// <summary>
    /// Recycling first moves every handed-out object of this pool into the idle list, so the
    /// following DestroyPooled removes those as well.
    /// </summary>
    public static void DestroyAll(GameObject prefab)
    {
        RecycleAll(prefab);
        DestroyPooled(prefab);
    }

    /// <summary>
    /// Pool name mapped to its idle, inactive objects.
    /// </summary>
    public Dictionary<string, List<GameObject>> PooledObjects
    {
        get { return m_dictPooledObjects; }
    }

    /// <summary>
    /// Handed-out object mapped to the pool name it came from.
    /// </summary>
    public Dictionary<GameObject, string> GotObjects
    {
        get { return m_dictGotObjects; }
    }

    /// <summary>
    /// Pool name mapped to the settings read from a template child.
    /// </summary>
    public Dictionary<string, Pool> Pools
    {
        get { return m_dictPools; }
    }

    /// <summary>
    /// Parent of the template objects. It is null until GetPrefabs has run.
    /// </summary>
    public GameObject PoolList
    {
        get { return m_poolList; }
    }

    /// <summary>
    /// Settings for one pool. The name and size come from the child's name, and the prefab is that
    /// child.
    /// </summary>
    public class Pool
    {
        public GameObject prefab;
        public string name;
        public int size;
    }

    /// <summary>
    /// Manual means CreatePools runs only when a caller invokes it.
    /// </summary>
    public enum PoolMode
    {
        Awake,
        Start,
        Manual,
    }
}

/// <summary>
/// Extension methods that forward to the static pool API, so callers can write obj.Recycle(). The
/// overloads without a list argument create a new list, and those without appendList clear the list
/// first.
/// </summary>
public static class ObjectPoolExtensions
{
    public static void Recycle<T>(this T gobject) where T : Component
    {
        IngameObjectPool.Recycle<T>(gobject);
    }

    public static void Recycle(this GameObject gobject)
    {
        IngameObjectPool.Recycle(gobject);
    }

    public static void RecycleAll<T>(this T gobject) where T : Component
    {
        IngameObjectPool.RecycleAll<T>(gobject);
    }

    public static void RecycleAll(this GameObject gobject)
    {
        IngameObjectPool.RecycleAll(gobject);
    }

    public static int CountPooled<T>(this T gobject) where T : Component
    {
        return IngameObjectPool.CountPooled<T>(gobject);
    }

    public static int CountPooled(this GameObject gobject)
    {
        return IngameObjectPool.CountPooled(gobject);
    }

    public static int CountGot<T>(this T gobject) where T : Component
    {
        return IngameObjectPool.CountGot<T>(gobject);
    }

    public static int CountGot(this GameObject gobject)
    {
        return IngameObjectPool.CountGot(gobject);
    }

    public static bool IsGot<T>(this T gobject) where T : Component
    {
        return IngameObjectPool.IsGot(gobject.gameObject);
    }

    public static bool IsGot(this GameObject gobject)
    {
        return IngameObjectPool.IsGot(gobject);
    }

    public static List<GameObject> GetGot(this GameObject gobject, List<GameObject> list, bool appendList)
    {
        return IngameObjectPool.GetGot(gobject, list, appendList);
    }

    public static List<GameObject> GetGot(this GameObject gobject, List<GameObject> list)
    {
        return IngameObjectPool.GetGot(gobject, list, false);
    }

    public static List<GameObject> GetGot(this GameObject gobject)
    {
        return IngameObjectPool.GetGot(gobject, null, false);
    }

    public static List<T> GetGot<T>(this T gobject, List<T> list, bool appendList) where T : Component
    {
        return IngameObjectPool.GetGot<T>(gobject, list, appendList);
    }

    public static List<T> GetGot<T>(this T gobject, List<T> list) where T : Component
    {
        return IngameObjectPool.GetGot(gobject, list, false);
    }

    public static List<T> GetGot<T>(this T gobject) where T : Component
    {
        return IngameObjectPool.GetGot(gobject, null, false);
    }

    /// <summary>
    /// The receiver is not passed on. The result depends only on the enum key.
    /// </summary>
    public static List<GameObject> GetGotType<T>(this GameObject gobject, T type, List<GameObject> list, bool appendList) where T : struct, IConvertible
    {
        return IngameObjectPool.GetGotType(type, list, appendList);
    }

    public static List<GameObject> GetGotType<T>(this GameObject gobject, T type, List<GameObject> list) where T : struct, IConvertible
    {
        return IngameObjectPool.GetGotType(type, list, false);
    }

    public static List<GameObject> GetGotType<T>(this GameObject gobject, T type) where T : struct, IConvertible
    {
        return IngameObjectPool.GetGotType(type, null, false);
    }

    public static List<GameObject> GetGotString(this GameObject gobject, string type, List<GameObject> list, bool appendList)
    {
        return IngameObjectPool.GetGotString(type, list, appendList);
    }

    public static List<GameObject> GetGotString(this GameObject gobject, string type, List<GameObject> list)
    {
        return IngameObjectPool.GetGotString(type, list, false);
    }

    public static List<GameObject> GetGotString(this GameObject gobject, string type)
    {
        return IngameObjectPool.GetGotString(type, null, false);
    }

    public static List<GameObject> GetPooled(this GameObject gobject, List<GameObject> list, bool appendList)
    {
        return IngameObjectPool.GetPooled(gobject, list, appendList);
    }

    public static List<GameObject> GetPooled(this GameObject gobject, List<GameObject> list)
    {
        return IngameObjectPool.GetPooled(gobject, list, false);
    }

    public static List<GameObject> GetPooled(this GameObject gobject)
    {
        return IngameObjectPool.GetPooled(gobject, null, false);
    }

    public static List<T> GetPooled<T>(this T gobject, List<T> list, bool appendList) where T : Component
    {
        return IngameObjectPool.GetPooled<T>(gobject, list, appendList);
    }

    public static List<T> GetPooled<T>(this T gobject, List<T> list) where T : Component
    {
        return IngameObjectPool.GetPooled(gobject, list, false);
    }

    public static List<T> GetPooled<T>(this T gobject) where T : Component
    {
        return IngameObjectPool.GetPooled(gobject, null, false);
    }
}
