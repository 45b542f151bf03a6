// Stands in for the Unity engine: Resources, TextAsset, AssetBundle and WWW.
//
// Resources.Load reads every folder named Resources under the project's Assets folder, as the
// engine does; Assets is the first found walking up from the current directory, then from
// AppContext.BaseDirectory. A name found in more than one Resources folder (the engine's error
// case) is taken from the first of them in ordinal order of their paths, so Assets/Resources
// comes before Assets/Standard Assets/Resources. Load(p) of a TextAsset reads
// Resources/p.<any extension> (or Resources/p); Load of a GameObject gives the placeholder
// prefab built from the entry for p in prefabs.txt (see Prefabs.cs); a path with no entry gives
// a blank prefab named after p's last part, with one warning. The untyped Load(p) gives the prefab when prefabs.txt has p, else
// the TextAsset when a file is there, else the blank prefab. An AudioClip is a placeholder named
// after p. Each path is loaded once and cached until UnloadAsset or EngineLoop.Reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_Bytes = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static string[] s_Roots;
        static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        /// <summary>Every folder named Resources under Assets, in ordinal order of their paths.</summary>
        static string[] Roots
        {
            get
            {
                if (s_Roots != null) return s_Roots;
                string assets = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory);
                s_Roots = assets == null ? new string[0] : Directory.GetDirectories(assets, "Resources", SearchOption.AllDirectories);
                Array.Sort(s_Roots, StringComparer.Ordinal);
                return s_Roots;
            }
        }

        static string FindAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "Assets");
                if (Directory.Exists(p)) return p;
            }
            return null;
        }

        internal static void Reset()
        {
            s_Roots = null;
            s_Cache.Clear();
            Prefabs.Reset();
        }

        /// <summary>The file for a resource path in the first Resources folder that has it: path.* (any extension but .meta), or path itself.</summary>
        internal static string FindFile(string path)
        {
            foreach (string root in Roots)
            {
                string full = Path.Combine(root, path.Replace('\\', '/'));
                string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
                if (!Directory.Exists(dir)) continue;
                string[] found = Directory.GetFiles(dir, file + ".*");
                Array.Sort(found, StringComparer.Ordinal);
                foreach (string f in found)
                    if (Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta")) return f;
                if (File.Exists(full)) return full;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = type.FullName + ":" + path;
            Object o;
            if (s_Cache.TryGetValue(key, out o)) return o;
            o = LoadNew(path, type);
            s_Cache[key] = o;
            return o;
        }

        static Object LoadNew(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(TextAsset) || (type == typeof(Object) && !Prefabs.Has(path) && FindFile(path) != null))
            {
                string f = FindFile(path);
                return f == null ? null : new TextAsset(last, File.ReadAllBytes(f));
            }
            if (type == typeof(AudioClip)) { AudioClip c = new AudioClip(); c.name = last; return c; }
            if (type == typeof(Object) || type == typeof(GameObject)) return Prefabs.Get(path);
            if (typeof(Component).IsAssignableFrom(type)) return Prefabs.Get(path).GetComponent(type);
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(s_Cache))
                if (kv.Value == assetToUnload) s_Cache.Remove(kv.Key);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    /// <summary>A bundle file; its assets are the placeholder prefabs of prefabs.txt, by name.</summary>
    public sealed class AssetBundle : Object
    {
        internal byte[] m_Bytes;
        public Object mainAsset { get { return Load(name); } }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(path), m_Bytes = File.ReadAllBytes(path) };
        }
        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle { m_Bytes = binary }; }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            if (type == typeof(TextAsset)) return new TextAsset(name, m_Bytes ?? new byte[0]);
            GameObject go = Prefabs.Get(name);
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
        }
        public Object LoadAsset(string name) { return Load(name); }
        public T LoadAsset<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public void Unload(bool unloadAllLoadedObjects) { m_Bytes = null; }
    }

    /// <summary>
    /// file:// reads the file and http:// fetches through System.Net.Http, both at construction,
    /// so a WWW is done at once and a coroutine yielding it goes on the next frame.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        static readonly System.Net.Http.HttpClient s_Http = new System.Net.Http.HttpClient();
        byte[] m_Bytes;
        string m_Error;
        AssetBundle m_Bundle;
        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://"))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7));
                    if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                    else m_Error = "Couldn't open file " + path;
                }
                else
                {
                    using (System.Net.Http.HttpResponseMessage r = s_Http.GetAsync(url).GetAwaiter().GetResult())
                    {
                        m_Bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { m_Error = e.Message; m_Bytes = null; }
        }

        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }
        public string text { get { return m_Bytes == null ? "" : Encoding.UTF8.GetString(m_Bytes); } }
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Error == null && m_Bytes != null)
                {
                    string n = url.Substring(url.LastIndexOf('/') + 1);
                    int dot = n.IndexOf('.');
                    m_Bundle = new AssetBundle { name = dot > 0 ? n.Substring(0, dot) : n, m_Bytes = m_Bytes };
                }
                return m_Bundle;
            }
        }
        public void Dispose() { }
    }
}
