// Stand-in for Unity's Selectable (UnityEngine.UI): interactable state, sprite swap, selection and navigation.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>The sprites a SpriteSwap transition shows per state.</summary>
    [Serializable]
    public partial struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    /// <summary>How Tab/arrow navigation finds the next Selectable.</summary>
    [Serializable]
    public partial struct Navigation
    {
        [Flags]
        public enum Mode { None = 0, Vertical = 2, Automatic = 3, Explicit = 4 }

        public Mode mode { get; set; }
        public Selectable selectOnDown { get; set; }

        public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
    }

    public partial class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        public enum Transition { ColorTint, SpriteSwap }
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        [SerializeField] private Navigation m_Navigation = Navigation.defaultNavigation;
        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private SpriteState m_SpriteState;
        [SerializeField] private Graphic m_TargetGraphic;
        [SerializeField] private bool m_Interactable = true;

        protected bool isPointerInside { get; set; }
        protected bool isPointerDown { get; set; }
        protected bool hasSelection { get; set; }

        public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
        public SpriteState spriteState { get { return m_SpriteState; } set { m_SpriteState = value; OnSetProperty(); } }

        /// <summary>The graphic the transitions act on; the Graphic on the same object when not set, as Unity's Awake picks it.</summary>
        public Graphic targetGraphic
        {
            get { if (m_TargetGraphic == null && this != null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
            set { m_TargetGraphic = value; OnSetProperty(); }
        }

        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

        /// <summary>
        /// Switching it off leaves the object selected in the EventSystem, unlike Unity, which
        /// clears that selection first.
        /// </summary>
        public bool interactable { get { return m_Interactable; } set { if (m_Interactable == value) return; m_Interactable = value; OnSetProperty(); } }

        protected override void OnEnable()
        {
            base.OnEnable();
            var es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject == gameObject) hasSelection = true;
            isPointerDown = false;
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            InstantClearState();
            base.OnDisable();
        }

        /// <summary>
        /// Only the component's own flag counts here, unlike Unity, which also returns false under
        /// a CanvasGroup that disallows interaction.
        /// </summary>
        public virtual bool IsInteractable() { return m_Interactable; }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable()) return SelectionState.Disabled;
                if (isPointerDown) return SelectionState.Pressed;
                if (hasSelection) return SelectionState.Selected;
                if (isPointerInside) return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        private void OnSetProperty()
        {
            if (this != null && gameObject.activeInHierarchy) DoStateTransition(currentSelectionState, false);
        }

        protected virtual void InstantClearState()
        {
            isPointerInside = false;
            isPointerDown = false;
            hasSelection = false;
            if (m_Transition == Transition.SpriteSwap && image != null) image.overrideSprite = null;
        }

        /// <summary>SpriteSwap shows the state's sprite (none in Normal); tints and animations have nothing to draw.</summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (m_Transition != Transition.SpriteSwap || image == null) return;
            Sprite s = null;
            switch (state)
            {
                case SelectionState.Highlighted: s = m_SpriteState.highlightedSprite; break;
                case SelectionState.Pressed: s = m_SpriteState.pressedSprite; break;
                case SelectionState.Selected: s = m_SpriteState.selectedSprite; break;
                case SelectionState.Disabled: s = m_SpriteState.disabledSprite; break;
            }
            image.overrideSprite = s;
        }

        private void EvaluateAndTransitionToSelectionState()
        {
            if (!IsActive() || !IsInteractable()) return;
            DoStateTransition(currentSelectionState, false);
        }

        /// <summary>The nearest interactable Selectable in direction dir (world space) from this one's rect edge.</summary>
        public Selectable FindSelectable(Vector3 dir)
        {
            dir = dir.normalized;
            Vector3 localDir = Quaternion.Inverse(transform.rotation) * dir;
            Vector3 pos = transform.TransformPoint(GetPointOnRectEdge(transform as RectTransform, localDir));
            float maxScore = float.NegativeInfinity;
            Selectable best = null;
            foreach (var sel in FindObjectsOfType<Selectable>())
            {
                if (sel == this || sel == null || !sel.IsActive() || !sel.IsInteractable() || sel.navigation.mode == Navigation.Mode.None) continue;
                var selRect = sel.transform as RectTransform;
                Vector3 selCenter = selRect != null ? new Vector3(selRect.rect.center.x, selRect.rect.center.y, 0f) : Vector3.zero;
                Vector3 v = sel.transform.TransformPoint(selCenter) - pos;
                float dot = Vector3.Dot(dir, v);
                if (dot <= 0f) continue;
                float score = dot / v.sqrMagnitude;
                if (score > maxScore) { maxScore = score; best = sel; }
            }
            return best;
        }

        private static Vector3 GetPointOnRectEdge(RectTransform rect, Vector3 dir)
        {
            if (rect == null) return Vector3.zero;
            float m = Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
            float dx = m > 0f ? dir.x / m : 0f, dy = m > 0f ? dir.y / m : 0f;
            Rect r = rect.rect;
            return new Vector3(r.center.x + r.width * dx * 0.5f, r.center.y + r.height * dy * 0.5f, 0f);
        }

        public virtual Selectable FindSelectableOnDown()
        {
            if (m_Navigation.mode == Navigation.Mode.Explicit) return m_Navigation.selectOnDown;
            if ((m_Navigation.mode & Navigation.Mode.Vertical) != 0) return FindSelectable(transform.rotation * Vector3.down);
            return null;
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            EvaluateAndTransitionToSelectionState();
        }
    }
}
