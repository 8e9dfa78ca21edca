// Stand-in for the Unity engine: Resources, TextAsset and AssetBundle (not the real engine).
// Resources.Load finds text assets in EngineLoop.ResourcesFolder and the prefabs registered with
// EngineLoop.RegisterPrefab; any other asset is missing (null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Serves text assets from bytes read from disk and cached by full path. Repeated loads of one
    /// file therefore return the same TextAsset until UnloadUnusedAssets empties that cache.
    /// </summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset()
        {
            m_Bytes = new byte[0];
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return (byte[])m_Bytes.Clone(); }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        private static readonly string[] s_TextExtensions =
            { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly Dictionary<string, TextAsset> s_Cache = new Dictionary<string, TextAsset>();
        internal static readonly Dictionary<string, Action<GameObject>> s_Prefabs = new Dictionary<string, Action<GameObject>>();
        private static readonly Dictionary<string, GameObject> s_PrefabAssets = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Func<Object>> s_Assets = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> s_LoadedAssets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string key = path.Replace('\\', '/').TrimStart('/');
            if (s_Prefabs.ContainsKey(key) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                return LoadPrefab(key);
            }
            if (s_Assets.ContainsKey(key))
            {
                Object loaded;
                if (!s_LoadedAssets.TryGetValue(key, out loaded) || loaded == null)
                {
                    loaded = s_Assets[key]();
                    loaded.name = key.Substring(key.LastIndexOf('/') + 1);
                    s_LoadedAssets[key] = loaded;
                }
                return systemTypeInstance.IsInstanceOfType(loaded) ? loaded : null;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            string basePath = Path.Combine(EngineLoop.ResourcesFolder, path.Replace('\\', '/').TrimStart('/'));
            foreach (string ext in s_TextExtensions)
            {
                string file = basePath + ext;
                if (File.Exists(file))
                {
                    return LoadFile(file);
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(EngineLoop.ResourcesFolder, (path ?? string.Empty).Replace('\\', '/').Trim('/'));
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir))
            {
                return list.ToArray();
            }
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Array.IndexOf(s_TextExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                {
                    list.Add(LoadFile(file));
                }
            }
            return list.ToArray();
        }

        private static GameObject LoadPrefab(string key)
        {
            GameObject asset;
            if (!s_PrefabAssets.TryGetValue(key, out asset) || asset == null)
            {
                asset = GameObject.CreateBare(key.Substring(key.LastIndexOf('/') + 1));
                asset.m_IsAsset = true;
                s_PrefabAssets[key] = asset;
                s_Prefabs[key](asset);
            }
            return asset;
        }

        internal static void ClearPrefabAssets()
        {
            s_LoadedAssets.Clear();
            s_PrefabAssets.Clear();
        }

        private static TextAsset LoadFile(string file)
        {
            string key = Path.GetFullPath(file);
            TextAsset asset;
            if (!s_Cache.TryGetValue(key, out asset) || asset == null)
            {
                asset = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                s_Cache[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// Unlike Unity, which finishes this work over later frames, this returns an operation that
        /// is already done. The only thing it releases is the text-file cache, so prefabs and
        /// factory-built assets stay loaded.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            s_Cache.Clear();
            AsyncOperation op = new AsyncOperation();
            op.m_Progress = 1f;
            op.m_IsDone = true;
            return op;
        }
    }

    // Bundles are engine assets that this stand-in cannot read: a missing file gives null, an
    // existing one opens but holds nothing loadable.
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        public bool Contains(string name)
        {
            return false;
        }

        public Object LoadAsset(string name)
        {
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Destroyed = true;
        }
    }
}
