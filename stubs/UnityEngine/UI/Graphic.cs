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

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>The nearest enabled Canvas on this object or above.</summary>
        public Canvas canvas { get { return Canvas.Nearest(transform); } }
    }

    public abstract partial class MaskableGraphic : Graphic { }
}
