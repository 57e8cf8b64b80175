// Stand-in for Unity's asset types (text, textures, sprites, shaders, materials). The art is missing,
// so these hold their settings and values and render nothing.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }

        public string text => Encoding.UTF8.GetString(data);
        public override string ToString() { return text; }
    }

    public partial class Texture : Object
    {
        /// <summary>
        /// The size defaults to 4 by 4 and keeps whatever is set, whereas Unity reports the real
        /// size of the texture.
        /// </summary>
        public virtual int width { get; set; } = 4;
        public virtual int height { get; set; } = 4;
    }

    public enum RenderTextureFormat { Default = 7 }

    public partial class Texture2D : Texture { }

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
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; set; }
        /// <summary>
        /// The rect spans the whole texture (or a 4 by 4 square without one), whereas Unity gives
        /// the sprite's own area within its texture.
        /// </summary>
        public Rect rect => texture == null ? new Rect(0, 0, 4, 4) : new Rect(0, 0, texture.width, texture.height);
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>The shader of that name; every name exists here, since the shaders are missing.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Unity returns null for a name it cannot find; here an unknown name gets a new shader
            // that is kept, so later calls return the same object.
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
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
            foreach (var kv in source.values) values[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        /// <summary>True for properties the material holds (its colour and main texture, and any set).</summary>
        public bool HasProperty(string name) { return values.ContainsKey(name); }

        T Get<T>(string name) { return values.TryGetValue(name, out object v) && v is T t ? t : default(T); }

        public void SetColor(string name, Color value) { values[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInt(string name, int value) { values[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public Vector4 GetVector(string name) { return Get<Vector4>(name); }
        public void SetTexture(string name, Texture value) { values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
    }
}
