// Stand-in for the Unity engine: Application, scene loading (Application.LoadLevel and
// UnityEngine.SceneManagement) and the platform enums (not the real engine).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath
        {
            get { return Path.Combine(EngineLoop.DataFolder, "Data"); }
        }

        public static string persistentDataPath
        {
            get { return EnsureDir(Path.Combine(EngineLoop.DataFolder, "Persistent")); }
        }

        public static string temporaryCachePath
        {
            get { return EnsureDir(Path.Combine(EngineLoop.DataFolder, "Cache")); }
        }

        private static string EnsureDir(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        public static RuntimePlatform platform
        {
            // Always Android in this stub, whatever the host is, unlike Unity, which reports the
            // platform actually running.
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            // Always false in this stub, unlike Unity, which returns true inside the editor.
            get { return false; }
        }

        public static bool isPlaying
        {
            // Always true in this stub, unlike Unity, which returns false in edit mode.
            get { return true; }
        }

        public static int targetFrameRate { get; set; }

        public static NetworkReachability internetReachability
        {
            // Fixed to local-area reachability in this stub, unlike Unity, which reports the
            // device's current network state.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL in this stub, unlike Unity, which opens it in the system browser
            // or handler.
            Debug.Log("Application.OpenURL: " + url);
        }

        // ---- levels ----

        public static string loadedLevelName
        {
            get { return EngineLoop.LoadedScene; }
        }

        public static int loadedLevel
        {
            get { return EngineLoop.LoadedSceneIndex; }
        }

        public static void LoadLevel(string name)
        {
            EngineLoop.RequestLoad(name);
        }

        public static void LoadLevel(int index)
        {
            EngineLoop.RequestLoad(EngineLoop.SceneName(index));
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return EngineLoop.RequestLoadAsync(levelName);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return EngineLoop.RequestLoadAsync(EngineLoop.SceneName(index));
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17,
        tvOS = 31
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_Name;
        private readonly int m_BuildIndex;

        internal Scene(string name, int buildIndex)
        {
            m_Name = name;
            m_BuildIndex = buildIndex;
        }

        public string name
        {
            get { return m_Name ?? string.Empty; }
        }

        public int buildIndex
        {
            get { return m_BuildIndex; }
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(EngineLoop.LoadedScene, EngineLoop.LoadedSceneIndex);
        }

        public static void LoadScene(string sceneName)
        {
            EngineLoop.RequestLoad(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.RequestLoad(EngineLoop.SceneName(sceneBuildIndex));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return EngineLoop.RequestLoadAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return EngineLoop.RequestLoadAsync(EngineLoop.SceneName(sceneBuildIndex));
        }
    }
}

namespace UnityEngine.UI
{
    // Imported by two scripts; no type of it is used.
    internal static class NamespaceAnchor
    {
    }
}
