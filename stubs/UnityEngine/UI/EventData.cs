// Stand-in for Unity's UnityEngine.EventSystems event data: BaseEventData, PointerEventData, RaycastResult.

namespace UnityEngine.EventSystems
{
    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    /// <summary>One pointer's state: where it is, what it entered, pressed and drags.</summary>
    public partial class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public InputButton button = InputButton.Left;
        public RaycastResult pointerPressRaycast;

        public Camera pressEventCamera { get { return pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null; } }

        public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
    }

    /// <summary>One hit of a raycaster: the object, the module that found it and its sort keys.</summary>
    public partial struct RaycastResult
    {
        private GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } set { m_GameObject = value; } }
        public BaseRaycaster module;
    }
}
