// Stands in for Unity's engine: WWW and UnityWebRequest (no network is ever reached: a web address ends in the error "no network"; a local file is read), and AssetBundle.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        internal static byte[] ReadLocal(string url, out string error)
        {
            error = null;
            string path = url ?? "";
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = Uri.UnescapeDataString(path.Substring(7));
            else if (path.Contains("://")) { error = "no network"; return null; }
            if (File.Exists(path)) return File.ReadAllBytes(path);
            error = "Couldn't open file " + path;
            return null;
        }

        readonly byte[] data;
        /// <summary>
        /// The file is read inside the constructor, so isDone is true at once, unlike Unity's WWW,
        /// which downloads asynchronously.
        /// </summary>
        public WWW(string url) { this.url = url; data = ReadLocal(url, out var e); error = e; }
        public string url { get; }
        public string error { get; }
        public bool isDone => true;
        public float progress => 1f;
        public override bool keepWaiting => false;
        public byte[] bytes => data ?? new byte[0];
        public string text => data == null ? "" : Encoding.UTF8.GetString(data);
        public Texture2D texture { get { if (data == null) return null; var t = new Texture2D(2, 2); t.LoadImage(data); return t; } }
        public void Dispose() { }
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s ?? "");
        public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s ?? "");
    }

    /// <summary>Bundles are not written, as prefabs are not: a bundle's assets come through Resources' placeholder rule.</summary>
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { name = Path.GetFileName(path) };
        public Object LoadAsset(string name) => Resources.Load(name);
        public Object LoadAsset(string name, Type type) => Resources.Load(name, type);
        public T LoadAsset<T>(string name) where T : Object => Resources.Load<T>(name);
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError => error == "no network";
        public bool isHttpError => false;
        public long responseCode => 0;
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // The request finishes before SendWebRequest returns, unlike Unity's asynchronous one,
            // and responseCode stays 0 even when a file is read.
            downloadHandler.bytes = WWW.ReadLocal(url, out var e);
            error = e; isDone = true;
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }
        public void Dispose() { }
    }
}
