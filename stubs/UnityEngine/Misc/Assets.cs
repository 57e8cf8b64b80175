// Stand-in for Unity's asset types (text, textures, sprites, shaders, materials). The art is missing,
// so these hold their settings and values and render nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        public TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }

        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() { return text; }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 4;
        public virtual int height { get; set; } = 4;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, DefaultHDR = 9 }

    public partial class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        public void Apply() { }
    }

    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool IsCreated() { return created; }
        public bool Create() { created = true; return true; }
        public void Release() { created = false; }

        bool created;
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect => texture == null ? new Rect(0, 0, 4, 4) : new Rect(0, 0, texture.width, texture.height);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture == null ? "" : texture.name };
        }
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>The shader of that name; every name exists here, since the shaders are missing.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }

        public static string NameOfID(int id)
        {
            lock (ids) foreach (var kv in ids) if (kv.Value == id) return kv.Key;
            return null;
        }
    }

    /// <summary>A material holds its shader and property values so that they can be read back.</summary>
    public partial class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "Material" : shader.name;
            values["_Color"] = Color.white;
            values["_MainTex"] = null;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var kv in source.values) values[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        /// <summary>True for properties the material holds (its colour and main texture, and any set).</summary>
        public bool HasProperty(string name) { return values.ContainsKey(name); }
        public bool HasProperty(int nameID) { return HasProperty(Shader.NameOfID(nameID) ?? ""); }

        T Get<T>(string name) { return values.TryGetValue(name, out object v) && v is T t ? t : default(T); }

        public void SetColor(string name, Color value) { values[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is int i ? i : Get<float>(name); }
        public void SetInt(string name, int value) { values[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public Vector4 GetVector(string name) { return Get<Vector4>(name); }
        public void SetTexture(string name, Texture value) { values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOfID(nameID) ?? "", value); }
        public void SetColor(int nameID, Color value) { SetColor(Shader.NameOfID(nameID) ?? "", value); }
    }
}
