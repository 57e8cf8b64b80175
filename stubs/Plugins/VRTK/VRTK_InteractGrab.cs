// Stand-in for VRTK's VRTK_InteractGrab (Virtual Reality Toolkit plug-in): a controller grabbing and
// releasing interactable objects. A grabbed object becomes a child of the attach point (keeping its
// world pose) and goes back under its old parent on release. The host calls Grab/Release, or raises
// GripPressed/GripReleased on the controller's VRTK_ControllerEvents, which grab the touched object.
using UnityEngine;

namespace VRTK
{
    public class VRTK_InteractGrab : MonoBehaviour
    {
        /// <summary>Where grabbed objects attach; the controller itself when empty.</summary>
        public Rigidbody controllerAttachPoint;
        public VRTK_ControllerEvents controllerEvents;
        public VRTK_InteractTouch interactTouch;

        protected GameObject grabbedObject;
        private VRTK_ControllerEvents hooked;

        public GameObject GetGrabbedObject() { return grabbedObject; }

        public Transform AttachTransform
        {
            get { return controllerAttachPoint != null ? controllerAttachPoint.transform : transform; }
        }

        /// <summary>
        /// Touches and grabs obj (or the interactable above it), as a controller pressing grab on it.
        /// Another controller holding it lets go first. False when it is missing or not grabbable.
        /// </summary>
        public bool Grab(GameObject obj)
        {
            VRTK_InteractableObject io = VRTK_InteractableObject.Find(obj);
            if (io == null || !io.isGrabbable || !io.enabled || !io.gameObject.activeInHierarchy) return false;
            if (grabbedObject == io.gameObject) return true;
            if (grabbedObject != null) Release();
            GameObject other = io.GetGrabbingObject();
            VRTK_InteractGrab otherGrab = other != null ? other.GetComponent<VRTK_InteractGrab>() : null;
            if (otherGrab != null) otherGrab.ForceRelease();

            VRTK_InteractTouch touch = Touch();
            if (touch != null) touch.Touch(io.gameObject);

            grabbedObject = io.gameObject;
            io.parentBeforeGrab = io.transform.parent;
            io.transform.SetParent(AttachTransform, true);
            io.Grabbed(this);
            return true;
        }

        /// <summary>Lets go of the held object: back under its old parent, then Ungrabbed.</summary>
        public void Release()
        {
            if (grabbedObject == null) { grabbedObject = null; return; } // also drops a destroyed one
            GameObject previous = grabbedObject;
            grabbedObject = null;
            VRTK_InteractableObject io = previous.GetComponent<VRTK_InteractableObject>();
            if (io != null)
            {
                if (previous.transform.parent == AttachTransform) previous.transform.SetParent(io.parentBeforeGrab, true);
                io.parentBeforeGrab = null;
                io.Ungrabbed(this);
            }
        }

        public void ForceRelease() { Release(); }

        public void AttemptGrab()
        {
            VRTK_InteractTouch touch = Touch();
            if (touch != null && touch.GetTouchedObject() != null) Grab(touch.GetTouchedObject());
        }

        /// <summary>The grab button went down: grab the touched object, or let go of a toggle-held one.</summary>
        public void PressGrab()
        {
            if (grabbedObject != null)
            {
                VRTK_InteractableObject io = grabbedObject.GetComponent<VRTK_InteractableObject>();
                if (io == null || !io.holdButtonToGrab) Release();
                return;
            }
            AttemptGrab();
        }

        /// <summary>The grab button came up: let go if the object is held only while the button is.</summary>
        public void ReleaseGrab()
        {
            if (grabbedObject == null) return;
            VRTK_InteractableObject io = grabbedObject.GetComponent<VRTK_InteractableObject>();
            if (io == null || io.holdButtonToGrab) Release();
        }

        protected virtual void OnEnable() { Hook(); }
        protected virtual void Start() { Hook(); }

        protected virtual void OnDisable()
        {
            if (hooked != null)
            {
                hooked.GripPressed -= HandleGripPressed;
                hooked.GripReleased -= HandleGripReleased;
                hooked = null;
            }
            ForceRelease();
        }

        private VRTK_InteractTouch Touch()
        {
            return interactTouch != null ? interactTouch : GetComponent<VRTK_InteractTouch>();
        }

        private void Hook()
        {
            VRTK_ControllerEvents events = controllerEvents != null ? controllerEvents : GetComponent<VRTK_ControllerEvents>();
            if (events == null || events == hooked) return;
            if (hooked != null) { hooked.GripPressed -= HandleGripPressed; hooked.GripReleased -= HandleGripReleased; }
            hooked = events;
            hooked.GripPressed += HandleGripPressed;
            hooked.GripReleased += HandleGripReleased;
        }

        private void HandleGripPressed(object sender, ControllerInteractionEventArgs e) { PressGrab(); }
        private void HandleGripReleased(object sender, ControllerInteractionEventArgs e) { ReleaseGrab(); }
    }
}
