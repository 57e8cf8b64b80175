// Stand-in for Unity's UI Image: the sprite shown and its fill; nothing is drawn.
namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        /// <summary>The sprite shown in place of sprite (a button's sprite swap); reads back the sprite shown.</summary>
        public Sprite overrideSprite { get { return activeSprite; } set { m_OverrideSprite = value; } }
        private Sprite activeSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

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
        public void SetNativeSize()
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
}
