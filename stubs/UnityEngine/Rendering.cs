// Stands in for Unity's engine: renderers, materials, shaders, meshes, textures and sprites (they keep their state and draw nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public class Shader : Object
    {
        /// <summary>
        /// Unlike Unity, whose Find gives null for an unknown shader name, this always returns a
        /// new Shader carrying the name, so a null check after it never fires.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// <summary>Material properties by name ("_Color", "_MainTex" ...).</summary>
    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        int propsOwner;
        public Shader shader;
        public int renderQueue { get; set; } = 2000;
        Material() : this(Shader.Find("Standard")) { }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; propsOwner = GetInstanceID(); }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            props = new Dictionary<string, object>(source.Props); propsOwner = GetInstanceID();
        }
        Dictionary<string, object> Props
        {
            get { if (propsOwner != GetInstanceID()) { props = new Dictionary<string, object>(props); propsOwner = GetInstanceID(); } return props; }
        }
        T Get<T>(string n, T dflt) => Props.TryGetValue(n, out var v) && v is T t ? t : dflt;
        public bool HasProperty(string n) => Props.ContainsKey(n);
        public void SetColor(string n, Color c) => Props[n] = c;
        public Color GetColor(string n) => Get(n, Color.white);
        public void SetFloat(string n, float v) => Props[n] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public void SetInt(string n, int v) => Props[n] = (float)v;
        public int GetInt(string n) => (int)Get(n, 0f);
        public void SetVector(string n, Vector4 v) => Props[n] = v;
        public Vector4 GetVector(string n) => Get(n, Vector4.zero);
        public void SetTexture(string n, Texture t) => Props[n] = t;
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public void SetTextureOffset(string n, Vector2 o) => Props[n + "_ST.offset"] = o;
        public Vector2 GetTextureOffset(string n) => Get(n + "_ST.offset", Vector2.zero);
        public void SetTextureScale(string n, Vector2 s) => Props[n + "_ST.scale"] = s;
        public Vector2 GetTextureScale(string n) => Get(n + "_ST.scale", Vector2.one);
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        Material[] shared = new Material[0];
        Material[] own;
        int ownId;
        /// <summary>The renderer's own copies of its shared materials, made on first use (as Unity does).</summary>
        public Material[] materials
        {
            get
            {
                if (own == null || ownId != GetInstanceID())
                {
                    if (shared.Length == 0) shared = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
                    own = Array.ConvertAll(shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
                    ownId = GetInstanceID();
                }
                return (Material[])own.Clone();
            }
            set { own = (Material[])value.Clone(); ownId = GetInstanceID(); shared = (Material[])value.Clone(); }
        }
        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set { var m = materials; if (m.Length == 0) m = new Material[1]; m[0] = value; materials = m; }
        }
        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])value.Clone(); own = null; } }
        public Material sharedMaterial
        {
            get { if (shared.Length == 0) shared = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } }; return shared[0]; }
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; own = null; }
        }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public bool receiveShadows { get; set; } = true;
        /// <summary>
        /// Unity's isVisible is true only while some camera sees the renderer; here it only checks
        /// that the renderer is enabled and active in the hierarchy.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>World box of a unit mesh under the transform.</summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Unity's mesh array properties hand back copies; here each getter returns the stored
        /// array itself, so editing it in place changes the mesh without a set.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
        public int vertexCount => vertices.Length;
        public Bounds bounds { get; set; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; bounds = new Bounds(); }
    }

    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh sharedMesh { get => m; set => m = value; }
        /// <summary>
        /// Unity's mesh getter makes a per-object copy of a shared mesh on first use; this returns
        /// the shared mesh itself and creates an empty one only when none is set.
        /// </summary>
        public Mesh mesh { get => m ??= new Mesh { name = gameObject.name }; set => m = value; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        byte[] png;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Texture2D() : this(4, 4) { }
        /// <summary>Reads the size from a PNG or JPEG header and keeps the bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            // Unlike Unity, no pixels are ever decoded: only the size is read, and a JPEG's bytes
            // are not kept.
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                png = data;
                return true;
            }
            for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length;)
            {
                if (data[i] != 0xFF) return false;
                int marker = data[i + 1], len = data[i + 2] << 8 | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xC3) { height = data[i + 5] << 8 | data[i + 6]; width = data[i + 7] << 8 | data[i + 8]; png = null; return true; }
                i += 2 + len;
            }
            return false;
        }
        public void Apply() { }
        /// <summary>The PNG it was loaded from, else a transparent PNG of its size.</summary>
        public byte[] EncodeToPNG()
        {
            // Unity encodes the texture's current pixels; here a texture loaded from JPEG or made
            // by the constructor always comes out fully transparent.
            if (png != null) return (byte[])png.Clone();
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(new byte[width * 4], 0, width * 4); }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            Chunk(o, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        static void Chunk(Stream o, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            Be(o, (uint)data.Length); o.Write(body); Be(o, Crc(body));
        }
        static void Be(Stream o, uint v) { o.WriteByte((byte)(v >> 24)); o.WriteByte((byte)(v >> 16)); o.WriteByte((byte)(v >> 8)); o.WriteByte((byte)v); }
        static uint Crc(byte[] b)
        {
            uint c = 0xFFFFFFFF;
            foreach (var x in b) { c ^= x; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            return ~c;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }


    public class TextMesh : Component, IShownText
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public string ShownText => text;
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
    }
}
