// Stand-in for VRTK's VRTK_InteractTouch (Virtual Reality Toolkit plug-in): which interactable object
// a controller touches. There is no collider detection: the host calls Touch(obj) as the
// controller's collider would.
using UnityEngine;

namespace VRTK
{
    public class VRTK_InteractTouch : MonoBehaviour
    {
        /// <summary>Colliders that stand for the controller (a hand model), as the scene assigns them.</summary>
        public GameObject customColliderContainer;

        protected GameObject touchedObject;

        public GameObject GetTouchedObject() { return touchedObject; }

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
            return true;
        }

        public void ForceStopTouching()
        {
            if (touchedObject == null) { touchedObject = null; return; } // also drops a destroyed one
            GameObject previous = touchedObject;
            touchedObject = null;
            VRTK_InteractableObject io = previous.GetComponent<VRTK_InteractableObject>();
            if (io != null) io.StopTouching(this);
        }

        protected virtual void OnDisable() { ForceStopTouching(); }
    }
}
