// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): colour, material and raycast target of a UI element.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public virtual Material defaultMaterial { get { return null; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }

        /// <summary>Draw order within the canvas, set by the raycaster; -1 until it is drawn.</summary>
        public int depth { get; internal set; } = -1;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>The nearest enabled Canvas on this object or above.</summary>
        public Canvas canvas
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public virtual void SetAllDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update) { }

        /// <summary>Colour fades end at once: nothing is drawn.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            var c = m_Color;
            m_Color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, c.a);
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var c = m_Color;
            c.a = alpha;
            m_Color = c;
        }

        /// <summary>False when a raycast filter on this object or above (a CanvasGroup not blocking raycasts) refuses the point.</summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!IsActive()) return false;
            bool ignoreParentGroups = false;
            for (var t = transform; t != null; )
            {
                bool continueTraversal = true;
                foreach (var comp in t.GetComponents<Component>())
                {
                    var c = comp as Canvas;
                    if (c != null && c.overrideSorting) continueTraversal = false;
                    var filter = comp as ICanvasRaycastFilter;
                    if (filter == null) continue;
                    var group = comp as CanvasGroup;
                    bool valid = true;
                    if (group != null)
                    {
                        if (!group.enabled) continue;
                        if (!ignoreParentGroups)
                        {
                            if (group.ignoreParentGroups) ignoreParentGroups = true;
                            valid = filter.IsRaycastLocationValid(sp, eventCamera);
                        }
                    }
                    else
                    {
                        var b = comp as Behaviour;
                        if (b != null && !b.enabled) continue;
                        valid = filter.IsRaycastLocationValid(sp, eventCamera);
                    }
                    if (!valid) return false;
                }
                t = continueTraversal ? t.parent : null;
            }
            return true;
        }
    }

    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public abstract partial class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;
        public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
    }
}
