// Stand-in for Unity's renderers and lights: they hold their materials and colours and draw
// nothing. A renderer starts with one default material, as the scene's renderers have one.

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] shared = { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
        bool[] instanced = { false };

        public bool enabled { get; set; } = true;

        /// <summary>The first shared material; setting it replaces all the materials with that one.</summary>
        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instanced = new bool[shared.Length]; }
        }

        /// <summary>This renderer's own copy of its first material (made on first access, as in Unity).</summary>
        public Material material
        {
            get { return shared.Length > 0 ? Instance(0) : null; }
            set { sharedMaterial = value; if (shared.Length > 0) instanced[0] = true; }
        }

        /// <summary>This renderer's own copies of all its materials.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++) Instance(i);
                return (Material[])shared.Clone();
            }
            set { sharedMaterials = value; for (int i = 0; i < instanced.Length; i++) instanced[i] = true; }
        }

        Material Instance(int i)
        {
            if (!instanced[i] && shared[i] != null)
            {
                shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                instanced[i] = true;
            }
            return shared[i];
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SkinnedMeshRenderer : Renderer { }

    public partial class SpriteRenderer : Renderer { }

    public partial class LineRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        /// <summary>Nothing is drawn, so the line's points are not kept.</summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public partial class Light : Behaviour { }
}
