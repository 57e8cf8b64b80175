// Stand-in for Unity's EventSystem: the current selection, raycasts over every enabled raycaster, and the input module's tick.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public partial class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        [SerializeField] private GameObject m_FirstSelected;
        [SerializeField] private bool m_sendNavigationEvents = true;
        [SerializeField] private int m_DragThreshold = 10;

        private GameObject m_CurrentSelected;
        private BaseInputModule m_CurrentInputModule;
        private bool m_SelectionGuard;

        /// <summary>The first enabled EventSystem (or the one last assigned).</summary>
        public static EventSystem current
        {
            get
            {
                m_EventSystems.RemoveAll(s => s == null);
                return m_EventSystems.Count > 0 ? m_EventSystems[0] : null;
            }
            set
            {
                int i = m_EventSystems.IndexOf(value);
                if (i > 0) { m_EventSystems.RemoveAt(i); m_EventSystems.Insert(0, value); }
            }
        }

        public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
        public bool sendNavigationEvents { get { return m_sendNavigationEvents; } set { m_sendNavigationEvents = value; } }
        public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }
        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
        public BaseInputModule currentInputModule { get { return m_CurrentInputModule; } }
        public bool alreadySelecting { get { return m_SelectionGuard; } }
        public bool isFocused { get { return true; } }

        /// <summary>Sends deselect to the old selection and select to the new one.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected) return;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally { m_SelectionGuard = false; }
        }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        /// <summary>Asks every enabled raycaster for the objects under eventData.position, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var module in FindObjectsOfType<BaseRaycaster>())
                if (module != null && module.IsActive()) module.Raycast(eventData, raycastResults);
            raycastResults.Sort(RaycastComparer);
        }

        private static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
        {
            if (lhs.module != rhs.module)
            {
                if (lhs.module.sortOrderPriority != rhs.module.sortOrderPriority)
                    return rhs.module.sortOrderPriority.CompareTo(lhs.module.sortOrderPriority);
                if (lhs.module.renderOrderPriority != rhs.module.renderOrderPriority)
                    return rhs.module.renderOrderPriority.CompareTo(lhs.module.renderOrderPriority);
            }
            if (lhs.sortingLayer != rhs.sortingLayer) return rhs.sortingLayer.CompareTo(lhs.sortingLayer);
            if (lhs.sortingOrder != rhs.sortingOrder) return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
            if (lhs.depth != rhs.depth && lhs.module.rootRaycaster == rhs.module.rootRaycaster) return rhs.depth.CompareTo(lhs.depth);
            if (lhs.distance != rhs.distance) return lhs.distance.CompareTo(rhs.distance);
            return lhs.index.CompareTo(rhs.index);
        }

        /// <summary>True when a UI raycast target lies under the mouse.</summary>
        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

        public bool IsPointerOverGameObject(int pointerId)
        {
            var data = new PointerEventData(this) { pointerId = pointerId, position = Input.mousePosition };
            var results = new List<RaycastResult>();
            RaycastAll(data, results);
            return results.Count > 0;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!m_EventSystems.Contains(this)) m_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            if (m_CurrentInputModule != null) { m_CurrentInputModule.DeactivateModule(); m_CurrentInputModule = null; }
            m_EventSystems.Remove(this);
            base.OnDisable();
        }

        /// <summary>Each frame the current EventSystem runs the enabled input module on its object.</summary>
        protected virtual void Update()
        {
            if (current != this) return;
            BaseInputModule module = null;
            foreach (var m in GetComponents<BaseInputModule>())
            {
                m.UpdateModule();
                if (module == null && m.IsModuleSupported() && m.ShouldActivateModule()) module = m;
            }
            if (module != m_CurrentInputModule)
            {
                if (m_CurrentInputModule != null) m_CurrentInputModule.DeactivateModule();
                m_CurrentInputModule = module;
                if (module != null) module.ActivateModule();
            }
            if (m_CurrentInputModule != null) m_CurrentInputModule.Process();
        }

        public override string ToString()
        {
            return "<b>Selected:</b>" + currentSelectedGameObject + "\n" + (m_CurrentInputModule != null ? m_CurrentInputModule.ToString() : "No module");
        }
    }
}
