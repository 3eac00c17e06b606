// Stand-in for Unity's engine: Resources (files under Resources/, else blank placeholders: the GUIDE's rule 2, with the view data in Resources/Views/), TextAsset, PlayerPrefs, Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");
        // In the editor's session, the editor's project folder is its own folder: a file that a tool wrote in its Resources/ comes first, and is read afresh.
        static string EditorFile(string path) => EngineHost.Editor ? FileIn(Path.Combine(Application.persistentDataPath, "Resources"), path) : null;
        static string FileFor(string path) => EditorFile(path) ?? FileIn(Folder, path);
        static string FileIn(string folder, string path)
        {
            var full = Path.Combine(folder, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f).FirstOrDefault();
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var key = path + "|" + systemTypeInstance.FullName;
            if (EditorFile(path) != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return Make(path, systemTypeInstance);
            if (cache.TryGetValue(key, out var hit) && Object.Alive(hit)) return hit;
            return cache[key] = Make(path, systemTypeInstance);
        }
        static Object Make(string path, Type type)
        {
            string last = path.Split('/', '\\').Last();
            var file = FileFor(path);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = last };
            // Where Unity's Load gives null for a missing path, this branch still returns a new
            // GameObject or component named after the path.
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                EngineHost.AssetMode++;
                try
                {
                    var go = new GameObject(last);
                    var view = FileFor("Views/" + last);
                    using var doc = view == null ? null : JsonDocument.Parse(File.ReadAllText(view));
                    var t = EngineHost.PrefabComponentFor(last) ?? (doc != null && doc.RootElement.TryGetProperty("class", out var k) ? EngineHost.FindType(k.GetString()) : null);
                    if (t != null && go.AddComponent(t) is Component c && doc != null) EngineHost.ApplyView(c, doc.RootElement, view);
                    if (typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? go.GetComponent(type) : go.GetComponent(type) ?? go.AddComponent(type);
                    return go;
                }
                finally { EngineHost.AssetMode--; }
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null && type.GetConstructors(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).All(c => c.GetParameters().Length > 0)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = last;
            return o;
        }
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).OfType<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Folder, path);
            // Unity's LoadAll returns assets of any type under the path; here any type that cannot
            // hold a TextAsset gets an empty array.
            if (!Directory.Exists(dir) || !type.IsAssignableFrom(typeof(TextAsset))) return new Object[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f)
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), type)).ToArray();
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// Unlike Unity, the load runs at once inside this call, so the asset is already loaded
        /// when it returns.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { loaded = Load(path, type) };
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);
        /// <summary>
        /// Unity frees the asset here; this does nothing, and the cache still holds the object.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Dictionary<string, string[]> Store
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : null; }
                catch (Exception e) { Console.Error.WriteLine("PlayerPrefs: " + e.Message); }
                return store ??= new Dictionary<string, string[]>();
            }
        }
        /// <summary>
        /// Unity keeps changes in memory until Save or quit; here every Set rewrites the whole file
        /// at once.
        /// </summary>
        static void Set(string key, string kind, string value) { Store[key] = new[] { kind, value }; Save(); }
        static string Get(string key, string kind) => Store.TryGetValue(key, out var v) && v[0] == kind ? v[1] : null;
        public static void SetInt(string key, int value) => Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string s ? int.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f") is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) { if (Store.Remove(key)) Save(); }
        public static void DeleteAll() { Store.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(Store));
            File.Move(tmp, FilePath, true);
        }
    }

    public static class Application
    {
        static string dataFolder, editorFolder;
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    var env = Environment.GetEnvironmentVariable("GAME_DATA");
                    Directory.CreateDirectory(dataFolder = Path.GetFullPath(string.IsNullOrEmpty(env) ? "save" : env));
                }
                if (!EngineHost.Editor) return dataFolder;
                // The editor's session keeps its saved values and files in its own folder, which a player's session never reads.
                if (editorFolder == null) Directory.CreateDirectory(editorFolder = Path.Combine(dataFolder, "editor"));
                return editorFolder;
            }
        }
        public static string dataPath => EngineHost.Editing ? persistentDataPath : AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.Combine(persistentDataPath, "cache");
        /// <summary>
        /// These are fixed values whatever the host runs on, unlike Unity, which reports the real
        /// platform and build settings.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => EngineHost.Editing;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        public static string productName => "Game";
        public static string identifier => "com.game";
        public static string bundleIdentifier => identifier;
        public static int loadedLevel => EngineHost.sceneIndex;
        public static string loadedLevelName => EngineHost.sceneName;
        public static void LoadLevel(int index) => EngineHost.RequestScene(index);
        public static void LoadLevel(string name) => EngineHost.RequestScene(EngineHost.SceneIndexOf(name));
        public static AsyncOperation LoadLevelAsync(int index) => EngineHost.RequestScene(index);
        public static AsyncOperation LoadLevelAsync(string name) => EngineHost.RequestScene(EngineHost.SceneIndexOf(name));
        public static void Quit() => EngineHost.Quit();
        /// <summary>
        /// Unity opens the URL in a browser; this only writes it to the error console.
        /// </summary>
        public static void OpenURL(string url) => Console.Error.WriteLine("OpenURL: " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => buildIndex >= 0;
        public bool IsValid() => buildIndex >= 0;
    }
    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        public static int sceneCount => 1;
        public static Scene GetActiveScene() => new Scene { name = EngineHost.sceneName, buildIndex = EngineHost.sceneIndex };
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestScene(sceneBuildIndex);
        /// <summary>
        /// The mode is ignored, so unlike Unity, Additive is handled exactly as Single.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => LoadScene(EngineHost.SceneIndexOf(sceneName));
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => EngineHost.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(EngineHost.SceneIndexOf(sceneName));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
    }
}
