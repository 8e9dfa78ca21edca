// Stand-in for the Unity engine: the frame loop (not the real engine). The Host and the tests drive it:
// one Frame() runs Start for new scripts, FixedUpdate and the physics step, Update, Invokes, coroutines,
// LateUpdate, end-of-frame coroutines, deferred Destroy and a pending scene load, advancing Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Every registry lives in a static list, so state carries from one Frame to the next until
    /// Reset clears it. Each phase iterates over a copy of its list. Scripts may therefore add or
    /// remove behaviours, coroutines, invokes or loads while the phase runs, and the change takes
    /// effect on the next pass.
    /// </summary>
    public static class EngineLoop
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public bool Cancelled;
        }

        private sealed class DestroyEntry
        {
            public Object Target;
            public float Due;
        }

        private sealed class AsyncLoad
        {
            public AsyncOperation Operation;
            public string Scene;
            public int StartFrame;
        }

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        private static readonly List<AsyncLoad> s_AsyncLoads = new List<AsyncLoad>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly List<string> s_SceneOrder = new List<string>();
        private static readonly Dictionary<string, Func<string, object[], object>> s_JavaClasses =
            new Dictionary<string, Func<string, object[], object>>();
        private static string s_PendingScene;
        private static float s_FixedAccumulator;
        private static bool s_QuitSent;
        private static string s_ResourcesFolder;
        private static string s_DataFolder;

        internal static string LoadedScene = string.Empty;
        internal static int LoadedSceneIndex = -1;

        public static bool QuitRequested { get; internal set; }

        public static string ResourcesFolder
        {
            get { return s_ResourcesFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
            set { s_ResourcesFolder = value; }
        }

        public static string DataFolder
        {
            get { return s_DataFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnityData"); }
            set { s_DataFolder = value; }
        }

        // ---- driving ----

        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.BeginFrame(deltaTime);
            RunStarts();

            s_FixedAccumulator += Math.Min(deltaTime, Time.maximumDeltaTime) * Time.timeScale;
            while (Time.fixedDeltaTime > 0f && s_FixedAccumulator >= Time.fixedDeltaTime)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixedUpdate = true;
                foreach (MonoBehaviour mb in Running())
                {
                    if (mb.Methods.FixedUpdate != null && IsRunning(mb))
                    {
                        mb.CallMessage(mb.Methods.FixedUpdate);
                    }
                }
                PhysicsWorld.Step(Time.fixedDeltaTime);
                Time.s_InFixedUpdate = false;
            }

            foreach (MonoBehaviour mb in Running())
            {
                if (mb.Methods.Update != null && IsRunning(mb))
                {
                    mb.CallMessage(mb.Methods.Update);
                }
            }
            RunInvokes();
            Animation.AdvanceAll();
            WWW.WaitWhileBusy(deltaTime);
            RunCoroutines(CoroutinePhase.Update);
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.Methods.LateUpdate != null && IsRunning(mb))
                {
                    mb.CallMessage(mb.Methods.LateUpdate);
                }
            }
            // Unity resumes WaitForEndOfFrame after all cameras and OnGUI have rendered. Here
            // nothing renders, so these coroutines run right after LateUpdate, ahead of the
            // deferred Destroy calls.
            RunCoroutines(CoroutinePhase.EndOfFrame);
            RunDestroys();
            RunSceneLoads();
            // Unity sends OnApplicationQuit and then shuts down. Here it is sent once, at the end
            // of the first frame that sees the request, and later calls to Frame still run every
            // phase.
            if (QuitRequested && !s_QuitSent)
            {
                s_QuitSent = true;
                foreach (MonoBehaviour mb in Running())
                {
                    if (mb.Methods.OnApplicationQuit != null && !mb.m_Destroyed)
                    {
                        mb.CallMessage(mb.Methods.OnApplicationQuit);
                    }
                }
            }
            Input.EndFrame();
        }

        // The app goes to the background (true) or comes back (false): OnApplicationPause to every
        // running script, as the player's home key and return give it.
        public static void ApplicationPause(bool paused)
        {
            SendToAll(s => s.OnApplicationPause, paused);
        }

        public static void Run(int frames, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(deltaTime);
            }
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Frame(deltaTime);
            }
            return condition();
        }

        public static void Reset()
        {
            // A fresh engine holds no prefabs until the Host (or a test) registers them again.
            Resources.ClearPrefabAssets();
            Resources.s_Prefabs.Clear();
            foreach (GameObject go in GameObject.Roots(true))
            {
                go.DestroyNow();
            }
            ScriptableObject.DestroyAll();
            foreach (Coroutine c in s_Coroutines)
            {
                c.Stop();
            }
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_AsyncLoads.Clear();
            s_PendingScene = null;
            s_FixedAccumulator = 0f;
            PhysicsWorld.Reset();
            QuitRequested = false;
            s_QuitSent = false;
            LoadedScene = string.Empty;
            LoadedSceneIndex = -1;
            Time.ResetClock();
            Input.ResetState();
        }

        // ---- registrations ----

        public static void RegisterScene(string sceneName, Action buildRoots)
        {
            if (!s_Scenes.ContainsKey(sceneName))
            {
                s_SceneOrder.Add(sceneName);
            }
            s_Scenes[sceneName] = buildRoots;
        }

        // A prefab that Resources.Load finds at this path (no extension): built on first load into an
        // asset root named after the path's last part.
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            Resources.s_Prefabs[path] = build;
        }

        // Another asset that Resources.Load finds at this path (a blank texture the code reads, ...):
        // made on first load.
        public static void RegisterAsset(string path, Func<Object> create)
        {
            Resources.s_Assets[path] = create;
        }

        public static void RegisterJavaClass(string javaClassName, Func<string, object[], object> handler)
        {
            s_JavaClasses[javaClassName] = handler;
        }

        internal static Func<string, object[], object> JavaHandler(string javaClassName)
        {
            Func<string, object[], object> handler;
            return javaClassName != null && s_JavaClasses.TryGetValue(javaClassName, out handler) ? handler : null;
        }

        // ---- behaviours ----

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
        }

        internal static void UnregisterBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Remove(mb);
        }

        private static List<MonoBehaviour> Running()
        {
            return new List<MonoBehaviour>(s_Behaviours);
        }

        private static bool IsRunning(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Started && mb.m_OnEnableCalled;
        }

        private static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour mb in Running())
                {
                    if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnableCalled)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    started = true;
                    mb.CallMessage(mb.Methods.Start);
                }
            }
        }

        private static void SendToAll(Func<ScriptMethods.Set, System.Reflection.MethodInfo> pick, object arg)
        {
            foreach (MonoBehaviour mb in Running())
            {
                System.Reflection.MethodInfo m = pick(mb.Methods);
                if (m != null && !mb.m_Destroyed && mb.m_OnEnableCalled)
                {
                    mb.InvokeScriptMethod(m, new object[] { arg });
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(c);
            c.Step();
            if (c.m_Done)
            {
                s_Coroutines.Remove(c);
            }
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if ((object)c.m_Owner == owner && c.m_Routine == routine)
                {
                    c.Stop();
                }
            }
        }

        // Stops the owner's coroutines; with a name, only those started by that name.
        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if ((object)c.m_Owner == owner && (methodName == null || c.m_MethodName == methodName))
                {
                    c.Stop();
                }
            }
        }

        internal static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if ((object)c.m_WaitOn == finished && !c.m_Done)
                {
                    c.m_WaitOn = null;
                    c.Step();
                }
            }
        }

        private static void RunCoroutines(CoroutinePhase phase)
        {
            foreach (Coroutine c in new List<Coroutine>(s_Coroutines))
            {
                if (c.IsReady(phase))
                {
                    c.Step();
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Method = method;
            e.Due = Time.time + time;
            s_Invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if ((object)e.Owner == owner && (method == null || e.Method == method))
                {
                    e.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in new List<InvokeEntry>(s_Invokes))
            {
                if (e.Cancelled || Time.time < e.Due)
                {
                    continue;
                }
                e.Cancelled = true;
                if (e.Owner.m_Destroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = ScriptMethods.FindMessage(e.Owner.GetType(), e.Method, null);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                e.Owner.InvokeScriptMethod(m, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object target, float delay)
        {
            DestroyEntry e = new DestroyEntry();
            e.Target = target;
            e.Due = Time.time + Math.Max(0f, delay);
            s_Destroys.Add(e);
        }

        private static void RunDestroys()
        {
            List<DestroyEntry> due = s_Destroys.FindAll(e => Time.time >= e.Due);
            s_Destroys.RemoveAll(e => Time.time >= e.Due);
            foreach (DestroyEntry e in due)
            {
                if (!e.Target.m_Destroyed)
                {
                    e.Target.DestroyNow();
                }
            }
        }

        // ---- scenes ----

        internal static string SceneName(int index)
        {
            return index >= 0 && index < s_SceneOrder.Count ? s_SceneOrder[index] : null;
        }

        internal static int SceneIndex(string name)
        {
            return s_SceneOrder.IndexOf(name);
        }

        internal static void RequestLoad(string sceneName)
        {
            if (sceneName == null || !s_Scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            s_PendingScene = sceneName;
        }

        internal static AsyncOperation RequestLoadAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            if (sceneName == null || !s_Scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncLoad load = new AsyncLoad();
            load.Operation = op;
            load.Scene = sceneName;
            load.StartFrame = Time.frameCount;
            s_AsyncLoads.Add(load);
            return op;
        }

        private static void RunSceneLoads()
        {
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                s_PendingScene = null;
                LoadNow(scene);
            }
            foreach (AsyncLoad load in new List<AsyncLoad>(s_AsyncLoads))
            {
                if (Time.frameCount <= load.StartFrame)
                {
                    continue;
                }
                // Loading takes no time here. Until the frame after the request, progress stays 0.
                // On that frame it jumps to 0.9, and if allowSceneActivation is true the scene
                // loads in the same pass.
                load.Operation.m_Progress = 0.9f;
                if (load.Operation.allowSceneActivation)
                {
                    s_AsyncLoads.Remove(load);
                    LoadNow(load.Scene);
                    load.Operation.m_Progress = 1f;
                    load.Operation.m_IsDone = true;
                }
            }
        }

        // Unloads what is not DontDestroyOnLoad and builds the scene's roots.
        private static void LoadNow(string scene)
        {
            foreach (GameObject go in GameObject.Roots())
            {
                if (!go.m_DontDestroyOnLoad)
                {
                    go.DestroyNow();
                }
            }
            s_Destroys.RemoveAll(e => e.Target.m_Destroyed);
            LoadedScene = scene;
            LoadedSceneIndex = SceneIndex(scene);
            try
            {
                s_Scenes[scene]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            SendToAll(s => s.OnLevelWasLoaded, LoadedSceneIndex);
        }
    }

    public static class Time
    {
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_Time;
        private static float s_UnscaledTime;
        private static float s_TimeScale = 1f;
        private static int s_FrameCount;
        internal static bool s_InFixedUpdate;

        public static float deltaTime
        {
            get { return s_InFixedUpdate ? fixedDeltaTime : s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float time
        {
            get { return s_Time; }
        }

        public static float realtimeSinceStartup
        {
            // Unity reads the real clock here. This value is instead the sum of the deltaTime
            // arguments given to Frame, so it does not change within a frame.
            get { return s_UnscaledTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        public static float fixedDeltaTime { get; set; }

        public static float maximumDeltaTime { get; set; }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        static Time()
        {
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }

        internal static void BeginFrame(float dt)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            s_DeltaTime = Math.Min(dt, maximumDeltaTime) * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void ResetClock()
        {
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_Time = 0f;
            s_UnscaledTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_InFixedUpdate = false;
            fixedDeltaTime = 0.02f;
        }
    }
}
