// Stand-in for VRTK's VRTK_InteractableObject (Virtual Reality Toolkit plug-in): the touch, grab and
// use state of an object that controllers interact with. No physics attach, highlighting or haptics.
// Controllers drive it through VRTK_InteractTouch/Grab/Use.
using System.Collections.Generic;
using UnityEngine;

namespace VRTK
{
    public class VRTK_InteractableObject : MonoBehaviour
    {
        public bool isTouchable = true;
        public bool isGrabbable = false;
        public bool holdButtonToGrab = true;
        public bool isUsable = false;
        public bool holdButtonToUse = true;
        public bool useOnlyIfGrabbed = false;

        protected List<GameObject> touchingObjects = new List<GameObject>();
        protected List<GameObject> grabbingObjects = new List<GameObject>();
        protected VRTK_InteractUse usingController;

        // Parent before the grab; VRTK_InteractGrab puts the object back under it on release.
        internal Transform parentBeforeGrab;

        public bool IsGrabbed(GameObject grabbedBy = null)
        {
            return grabbedBy == null ? grabbingObjects.Count > 0 : grabbingObjects.Contains(grabbedBy);
        }

        public bool IsUsing()
        {
            return usingController != null;
        }

        public GameObject GetGrabbingObject() { return grabbingObjects.Count > 0 ? grabbingObjects[0] : null; }
        public VRTK_InteractUse GetUsingScript() { return usingController; }

        /// <summary>
        /// Touching, grabbing and using here only change the lists and the using controller, and no
        /// event is raised; VRTK's InteractableObject also raises events such as
        /// InteractableObjectTouched, InteractableObjectGrabbed and InteractableObjectUsed at these
        /// points.
        /// </summary>
        public virtual void StartTouching(VRTK_InteractTouch currentTouchingObject = null)
        {
            GameObject who = currentTouchingObject != null ? currentTouchingObject.gameObject : null;
            if (who != null && !touchingObjects.Contains(who)) touchingObjects.Add(who);
        }

        public virtual void StopTouching(VRTK_InteractTouch previousTouchingObject = null)
        {
            GameObject who = previousTouchingObject != null ? previousTouchingObject.gameObject : null;
            if (who != null) touchingObjects.Remove(who);
        }

        public virtual void Grabbed(VRTK_InteractGrab currentGrabbingObject = null)
        {
            GameObject who = currentGrabbingObject != null ? currentGrabbingObject.gameObject : null;
            if (who != null && !grabbingObjects.Contains(who)) grabbingObjects.Add(who);
        }

        public virtual void Ungrabbed(VRTK_InteractGrab previousGrabbingObject = null)
        {
            GameObject who = previousGrabbingObject != null ? previousGrabbingObject.gameObject : null;
            if (who != null) grabbingObjects.Remove(who);
        }

        public virtual void StartUsing(VRTK_InteractUse currentUsingObject = null)
        {
            usingController = currentUsingObject;
        }

        public virtual void StopUsing(VRTK_InteractUse previousUsingObject = null)
        {
            if (previousUsingObject == null || usingController == previousUsingObject) usingController = null;
        }

        /// <summary>Makes every controller let go: stop using, release, stop touching.</summary>
        public virtual void ForceStopInteracting()
        {
            if (usingController != null) usingController.ForceStopUsing();
            foreach (GameObject g in grabbingObjects.ToArray())
            {
                VRTK_InteractGrab grab = g != null ? g.GetComponent<VRTK_InteractGrab>() : null;
                if (grab != null) grab.ForceRelease(); else grabbingObjects.Remove(g);
            }
            foreach (GameObject t in touchingObjects.ToArray())
            {
                VRTK_InteractTouch touch = t != null ? t.GetComponent<VRTK_InteractTouch>() : null;
                if (touch != null && touch.GetTouchedObject() == gameObject) touch.ForceStopTouching(); else touchingObjects.Remove(t);
            }
        }

        protected virtual void OnEnable() { }

        protected virtual void OnDisable()
        {
            ForceStopInteracting();
        }

        /// <summary>Forgets controllers that were destroyed meanwhile.</summary>
        protected virtual void Update()
        {
            touchingObjects.RemoveAll(g => g == null);
            grabbingObjects.RemoveAll(g => g == null);
        }

        /// <summary>The interactable on obj or its nearest ancestor, as VRTK finds it from a collider.</summary>
        internal static VRTK_InteractableObject Find(GameObject obj)
        {
            return obj != null ? obj.GetComponentInParent<VRTK_InteractableObject>(true) : null;
        }
    }
}
