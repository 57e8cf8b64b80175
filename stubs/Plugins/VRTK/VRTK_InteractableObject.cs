// Stand-in for VRTK's VRTK_InteractableObject (Virtual Reality Toolkit plug-in): the touch, grab and
// use state of an object that controllers interact with, and its events. No physics attach,
// highlighting or haptics. Controllers drive it through VRTK_InteractTouch/Grab/Use.
using System.Collections.Generic;
using UnityEngine;

namespace VRTK
{
    public struct InteractableObjectEventArgs
    {
        public GameObject interactingObject;
    }

    public delegate void InteractableObjectEventHandler(object sender, InteractableObjectEventArgs e);

    public class VRTK_InteractableObject : MonoBehaviour
    {
        public bool isTouchable = true;
        public Color touchHighlightColor = Color.clear;
        public bool isGrabbable = false;
        public bool holdButtonToGrab = true;
        public bool stayGrabbedOnTeleport = true;
        public bool isUsable = false;
        public bool holdButtonToUse = true;
        public bool useOnlyIfGrabbed = false;
        public bool pointerActivatesUseAction = false;

        public event InteractableObjectEventHandler InteractableObjectTouched;
        public event InteractableObjectEventHandler InteractableObjectUntouched;
        public event InteractableObjectEventHandler InteractableObjectGrabbed;
        public event InteractableObjectEventHandler InteractableObjectUngrabbed;
        public event InteractableObjectEventHandler InteractableObjectUsed;
        public event InteractableObjectEventHandler InteractableObjectUnused;

        protected List<GameObject> touchingObjects = new List<GameObject>();
        protected List<GameObject> grabbingObjects = new List<GameObject>();
        protected VRTK_InteractUse usingController;

        // Parent before the grab; VRTK_InteractGrab puts the object back under it on release.
        internal Transform parentBeforeGrab;

        public bool IsTouched() { return touchingObjects.Count > 0; }

        public bool IsGrabbed(GameObject grabbedBy = null)
        {
            return grabbedBy == null ? grabbingObjects.Count > 0 : grabbingObjects.Contains(grabbedBy);
        }

        public bool IsUsing(GameObject usedBy = null)
        {
            if (usingController == null) return false;
            return usedBy == null || usingController.gameObject == usedBy;
        }

        public List<GameObject> GetTouchingObjects() { return new List<GameObject>(touchingObjects); }
        public List<GameObject> GetGrabbingObjects() { return new List<GameObject>(grabbingObjects); }
        public GameObject GetGrabbingObject() { return grabbingObjects.Count > 0 ? grabbingObjects[0] : null; }
        public GameObject GetUsingObject() { return usingController != null ? usingController.gameObject : null; }
        public VRTK_InteractUse GetUsingScript() { return usingController; }

        public virtual bool IsValidInteractableController(GameObject actualController, List<string> disallowed) { return true; }

        public virtual void StartTouching(VRTK_InteractTouch currentTouchingObject = null)
        {
            GameObject who = currentTouchingObject != null ? currentTouchingObject.gameObject : null;
            if (who != null && !touchingObjects.Contains(who)) touchingObjects.Add(who);
            OnInteractableObjectTouched(Args(who));
        }

        public virtual void StopTouching(VRTK_InteractTouch previousTouchingObject = null)
        {
            GameObject who = previousTouchingObject != null ? previousTouchingObject.gameObject : null;
            if (who != null) touchingObjects.Remove(who);
            OnInteractableObjectUntouched(Args(who));
        }

        public virtual void Grabbed(VRTK_InteractGrab currentGrabbingObject = null)
        {
            GameObject who = currentGrabbingObject != null ? currentGrabbingObject.gameObject : null;
            if (who != null && !grabbingObjects.Contains(who)) grabbingObjects.Add(who);
            OnInteractableObjectGrabbed(Args(who));
        }

        public virtual void Ungrabbed(VRTK_InteractGrab previousGrabbingObject = null)
        {
            GameObject who = previousGrabbingObject != null ? previousGrabbingObject.gameObject : null;
            if (who != null) grabbingObjects.Remove(who);
            OnInteractableObjectUngrabbed(Args(who));
        }

        public virtual void StartUsing(VRTK_InteractUse currentUsingObject = null)
        {
            usingController = currentUsingObject;
            OnInteractableObjectUsed(Args(currentUsingObject != null ? currentUsingObject.gameObject : null));
        }

        public virtual void StopUsing(VRTK_InteractUse previousUsingObject = null)
        {
            if (previousUsingObject == null || usingController == previousUsingObject) usingController = null;
            OnInteractableObjectUnused(Args(previousUsingObject != null ? previousUsingObject.gameObject : null));
        }

        public virtual void OnInteractableObjectTouched(InteractableObjectEventArgs e) { if (InteractableObjectTouched != null) InteractableObjectTouched(this, e); }
        public virtual void OnInteractableObjectUntouched(InteractableObjectEventArgs e) { if (InteractableObjectUntouched != null) InteractableObjectUntouched(this, e); }
        public virtual void OnInteractableObjectGrabbed(InteractableObjectEventArgs e) { if (InteractableObjectGrabbed != null) InteractableObjectGrabbed(this, e); }
        public virtual void OnInteractableObjectUngrabbed(InteractableObjectEventArgs e) { if (InteractableObjectUngrabbed != null) InteractableObjectUngrabbed(this, e); }
        public virtual void OnInteractableObjectUsed(InteractableObjectEventArgs e) { if (InteractableObjectUsed != null) InteractableObjectUsed(this, e); }
        public virtual void OnInteractableObjectUnused(InteractableObjectEventArgs e) { if (InteractableObjectUnused != null) InteractableObjectUnused(this, e); }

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

        protected virtual void Awake() { }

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

        protected InteractableObjectEventArgs Args(GameObject interactingObject)
        {
            InteractableObjectEventArgs e;
            e.interactingObject = interactingObject;
            return e;
        }

        /// <summary>The interactable on obj or its nearest ancestor, as VRTK finds it from a collider.</summary>
        internal static VRTK_InteractableObject Find(GameObject obj)
        {
            for (Transform t = obj != null ? obj.transform : null; t != null; t = t.parent)
            {
                VRTK_InteractableObject io = t.GetComponent<VRTK_InteractableObject>();
                if (io != null) return io;
            }
            return null;
        }
    }
}
