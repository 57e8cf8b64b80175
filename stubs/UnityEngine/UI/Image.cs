// Stand-in for Unity's UI Image and RawImage: the sprite or texture shown, fill and type; nothing is drawn.
namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private bool m_PreserveAspect;
        [SerializeField] private bool m_FillCenter = true;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private bool m_FillClockwise = true;
        [SerializeField] private int m_FillOrigin;
        private Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        /// <summary>The sprite shown in place of sprite (a button's sprite swap); reads back the sprite shown.</summary>
        public Sprite overrideSprite { get { return activeSprite; } set { m_OverrideSprite = value; } }
        private Sprite activeSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } }

        public Type type { get { return m_Type; } set { m_Type = value; } }
        public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
        public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; } }
        public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
        public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }
        public float alphaHitTestMinimumThreshold { get; set; }

        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = 100f; // the placeholder sprites' pixels per unit
                var c = canvas;
                float refPpu = c != null ? c.referencePixelsPerUnit : 100f;
                return refPpu > 0f ? spritePpu / refPpu : 1f;
            }
        }

        /// <summary>Sizes the rect to the sprite's pixel size (a blank placeholder sprite of no size leaves it as is).</summary>
        public override void SetNativeSize()
        {
            var s = activeSprite;
            var rt = rectTransform;
            if (s == null || rt == null) return;
            float ppu = pixelsPerUnit;
            float w = s.rect.width / ppu, h = s.rect.height / ppu;
            if (w <= 0f || h <= 0f) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(w, h);
        }
    }

    public partial class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }

        public override void SetNativeSize()
        {
            var rt = rectTransform;
            if (m_Texture == null || rt == null) return;
            float w = m_Texture.width * m_UVRect.width, h = m_Texture.height * m_UVRect.height;
            if (w <= 0f || h <= 0f) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(w, h);
        }
    }
}
