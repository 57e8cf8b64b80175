// Stand-in for VRTK's VRTK_InteractTouch (Virtual Reality Toolkit plug-in): which interactable object
// a controller touches. There is no collider detection: the host calls Touch(obj) as the
// controller's collider would.
using UnityEngine;

namespace VRTK
{
    public struct ObjectInteractEventArgs
    {
        public GameObject target;
    }

    public delegate void ObjectInteractEventHandler(object sender, ObjectInteractEventArgs e);

    public class VRTK_InteractTouch : MonoBehaviour
    {
        /// <summary>Colliders that stand for the controller (a hand model), as the scene assigns them.</summary>
        public GameObject customColliderContainer;

        public event ObjectInteractEventHandler ControllerTouchInteractableObject;
        public event ObjectInteractEventHandler ControllerUntouchInteractableObject;

        protected GameObject touchedObject;

        public GameObject GetTouchedObject() { return touchedObject; }

        public bool IsObjectInteractable(GameObject obj)
        {
            VRTK_InteractableObject io = VRTK_InteractableObject.Find(obj);
            return io != null && io.enabled && (io.isGrabbable || io.isUsable);
        }

        /// <summary>
        /// Starts touching obj (or the interactable above it), leaving a previous one first.
        /// False when there is no touchable interactable.
        /// </summary>
        public bool Touch(GameObject obj)
        {
            VRTK_InteractableObject io = VRTK_InteractableObject.Find(obj);
            if (io == null || !io.isTouchable) return false;
            if (touchedObject == io.gameObject) return true;
            ForceStopTouching();
            touchedObject = io.gameObject;
            io.StartTouching(this);
            if (ControllerTouchInteractableObject != null) ControllerTouchInteractableObject(this, Args(touchedObject));
            return true;
        }

        /// <summary>Stops touching the current object, unless it is grabbed or used through this controller.</summary>
        public void Untouch()
        {
            if (touchedObject == null) return;
            VRTK_InteractGrab grab = GetComponent<VRTK_InteractGrab>();
            VRTK_InteractUse use = GetComponent<VRTK_InteractUse>();
            if (grab != null && grab.GetGrabbedObject() == touchedObject) return;
            if (use != null && use.GetUsingObject() == touchedObject) return;
            ForceStopTouching();
        }

        public void ForceStopTouching()
        {
            if (touchedObject == null) { touchedObject = null; return; } // also drops a destroyed one
            GameObject previous = touchedObject;
            touchedObject = null;
            VRTK_InteractableObject io = previous.GetComponent<VRTK_InteractableObject>();
            if (io != null) io.StopTouching(this);
            if (ControllerUntouchInteractableObject != null) ControllerUntouchInteractableObject(this, Args(previous));
        }

        public void ForceTouch(GameObject obj) { Touch(obj); }

        protected virtual void OnDisable() { ForceStopTouching(); }

        internal static ObjectInteractEventArgs Args(GameObject target)
        {
            ObjectInteractEventArgs e;
            e.target = target;
            return e;
        }
    }
}
