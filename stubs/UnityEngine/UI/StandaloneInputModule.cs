// Stand-in for Unity's StandaloneInputModule: the left mouse button as a pointer (enter/exit, down/up, click, drag).
namespace UnityEngine.EventSystems
{
    public partial class StandaloneInputModule : BaseInputModule
    {
        private PointerEventData m_Pointer;
        private bool m_HasPosition;

        public override void ActivateModule()
        {
            var es = eventSystem;
            if (es == null) return;
            var toSelect = es.currentSelectedGameObject;
            if (toSelect == null) toSelect = es.firstSelectedGameObject;
            es.SetSelectedGameObject(toSelect, GetBaseEventData());
        }

        public override void DeactivateModule()
        {
            if (m_Pointer != null) HandlePointerExitAndEnter(m_Pointer, null);
        }

        public override bool IsPointerOverGameObject(int pointerId) { return m_Pointer != null && m_Pointer.pointerEnter != null; }

        public override void Process()
        {
            var es = eventSystem;
            if (es == null) return;
            if (m_Pointer == null) m_Pointer = new PointerEventData(es) { pointerId = -1 };

            Vector2 pos = Input.mousePosition;
            m_Pointer.Reset();
            m_Pointer.delta = m_HasPosition ? pos - m_Pointer.position : Vector2.zero;
            m_Pointer.position = pos;
            m_Pointer.button = PointerEventData.InputButton.Left;
            m_HasPosition = true;

            es.RaycastAll(m_Pointer, m_RaycastResultCache);
            m_Pointer.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
            m_RaycastResultCache.Clear();
            var over = m_Pointer.pointerCurrentRaycast.gameObject;

            if (Input.GetMouseButtonDown(0)) Press(es, over);
            if (Input.GetMouseButtonUp(0)) Release(over);
            HandlePointerExitAndEnter(m_Pointer, over);
            ProcessDrag(es);
        }

        private void Press(EventSystem es, GameObject over)
        {
            var p = m_Pointer;
            p.eligibleForClick = true;
            p.delta = Vector2.zero;
            p.dragging = false;
            p.useDragThreshold = true;
            p.pressPosition = p.position;
            p.pointerPressRaycast = p.pointerCurrentRaycast;

            // A press outside the selected object's handlers clears the selection.
            if (ExecuteEvents.GetEventHandler<ISelectHandler>(over) != es.currentSelectedGameObject)
                es.SetSelectedGameObject(null, p);

            var newPressed = ExecuteEvents.ExecuteHierarchy(over, p, ExecuteEvents.pointerDownHandler);
            if (newPressed == null) newPressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);

            float time = Time.unscaledTime;
            if (newPressed != null && newPressed == p.lastPress && time - p.clickTime < 0.3f) p.clickCount++;
            else p.clickCount = 1;
            p.clickTime = time;

            p.pointerPress = newPressed;
            p.rawPointerPress = over;
            p.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
        }

        private void Release(GameObject over)
        {
            var p = m_Pointer;
            ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
            var upHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (p.pointerPress != null && p.pointerPress == upHandler && p.eligibleForClick)
                ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerClickHandler);
            else if (p.pointerDrag != null && p.dragging)
                ExecuteEvents.ExecuteHierarchy(over, p, ExecuteEvents.dropHandler);

            p.eligibleForClick = false;
            p.pointerPress = null;
            p.rawPointerPress = null;
            if (p.pointerDrag != null && p.dragging) ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.endDragHandler);
            p.dragging = false;
            p.pointerDrag = null;
        }

        private void ProcessDrag(EventSystem es)
        {
            var p = m_Pointer;
            if (!p.IsPointerMoving() || p.pointerDrag == null) return;
            if (!p.dragging)
            {
                float threshold = es.pixelDragThreshold;
                if (!p.useDragThreshold || (p.position - p.pressPosition).sqrMagnitude >= threshold * threshold)
                {
                    ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.beginDragHandler);
                    p.dragging = true;
                }
            }
            if (!p.dragging) return;
            if (p.pointerPress != p.pointerDrag)
            {
                ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
                p.eligibleForClick = false;
                p.pointerPress = null;
                p.rawPointerPress = null;
            }
            ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.dragHandler);
        }
    }
}
