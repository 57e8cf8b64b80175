// Stand-in for VRTK's VRTK_InteractUse (Virtual Reality Toolkit plug-in): a controller using and
// un-using interactable objects. The host calls Use/StopUse, or raises TriggerPressed/TriggerReleased
// on the controller's VRTK_ControllerEvents, which use the touched object.
using UnityEngine;

namespace VRTK
{
    public class VRTK_InteractUse : MonoBehaviour
    {
        public VRTK_ControllerEvents controllerEvents;
        public VRTK_InteractTouch interactTouch;
        public VRTK_InteractGrab interactGrab;

        protected GameObject usingObject;
        private VRTK_ControllerEvents hooked;

        /// <summary>
        /// Touches and starts using obj (or the interactable above it). False when it is missing, not
        /// usable, or usable only while grabbed and this controller does not hold it.
        /// </summary>
        public bool Use(GameObject obj)
        {
            VRTK_InteractableObject io = VRTK_InteractableObject.Find(obj);
            if (io == null || !io.isUsable || !io.enabled || !io.gameObject.activeInHierarchy) return false;
            if (io.useOnlyIfGrabbed && !io.IsGrabbed(gameObject)) return false;
            if (usingObject == io.gameObject) return true;
            if (usingObject != null) StopUse();
            VRTK_InteractUse other = io.GetUsingScript();
            if (other != null && other != this) other.ForceStopUsing();

            VRTK_InteractTouch touch = Touch();
            if (touch != null && !io.IsGrabbed(gameObject)) touch.Touch(io.gameObject);

            usingObject = io.gameObject;
            io.StartUsing(this);
            return true;
        }

        public void StopUse()
        {
            if (usingObject == null) { usingObject = null; return; } // also drops a destroyed one
            GameObject previous = usingObject;
            usingObject = null;
            VRTK_InteractableObject io = previous.GetComponent<VRTK_InteractableObject>();
            if (io != null) io.StopUsing(this);
        }

        public void ForceStopUsing() { StopUse(); }

        /// <summary>Uses the object held by this controller, else the touched one.</summary>
        public void AttemptUse()
        {
            VRTK_InteractGrab grab = interactGrab != null ? interactGrab : GetComponent<VRTK_InteractGrab>();
            VRTK_InteractTouch touch = Touch();
            GameObject target = grab != null ? grab.GetGrabbedObject() : null;
            if (target == null && touch != null) target = touch.GetTouchedObject();
            if (target != null) Use(target);
        }

        /// <summary>The use button went down: use, or stop a use that was toggled on (holdButtonToUse off).</summary>
        public void PressUse()
        {
            if (usingObject != null)
            {
                VRTK_InteractableObject io = usingObject.GetComponent<VRTK_InteractableObject>();
                if (io == null || !io.holdButtonToUse) StopUse();
                return;
            }
            AttemptUse();
        }

        /// <summary>The use button came up: stop using if the object is used only while the button is held.</summary>
        public void ReleaseUse()
        {
            if (usingObject == null) return;
            VRTK_InteractableObject io = usingObject.GetComponent<VRTK_InteractableObject>();
            if (io == null || io.holdButtonToUse) StopUse();
        }

        protected virtual void OnEnable() { Hook(); }
        protected virtual void Start() { Hook(); }

        protected virtual void OnDisable()
        {
            if (hooked != null)
            {
                hooked.TriggerPressed -= HandleTriggerPressed;
                hooked.TriggerReleased -= HandleTriggerReleased;
                hooked = null;
            }
            ForceStopUsing();
        }

        private VRTK_InteractTouch Touch()
        {
            return interactTouch != null ? interactTouch : GetComponent<VRTK_InteractTouch>();
        }

        private void Hook()
        {
            VRTK_ControllerEvents events = controllerEvents != null ? controllerEvents : GetComponent<VRTK_ControllerEvents>();
            if (events == null || events == hooked) return;
            if (hooked != null) { hooked.TriggerPressed -= HandleTriggerPressed; hooked.TriggerReleased -= HandleTriggerReleased; }
            hooked = events;
            hooked.TriggerPressed += HandleTriggerPressed;
            hooked.TriggerReleased += HandleTriggerReleased;
        }

        private void HandleTriggerPressed(object sender, ControllerInteractionEventArgs e) { PressUse(); }
        private void HandleTriggerReleased(object sender, ControllerInteractionEventArgs e) { ReleaseUse(); }
    }
}
