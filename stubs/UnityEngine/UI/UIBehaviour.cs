// Stand-in for Unity's UIBehaviour, BaseRaycaster and BaseInputModule (UnityEngine.EventSystems): the bases of the UI components.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of every UI component: the lifecycle messages as overridable methods.</summary>
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        /// <summary>True while the component is enabled and its object active in the hierarchy.</summary>
        public virtual bool IsActive() { return this != null && enabled && gameObject.activeInHierarchy; }
        public bool IsDestroyed() { return this == null; }
    }

    /// <summary>Finds the objects under a pointer for the EventSystem.</summary>
    public abstract partial class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
        public abstract Camera eventCamera { get; }
        public virtual int sortOrderPriority { get { return int.MinValue; } }
        public virtual int renderOrderPriority { get { return int.MinValue; } }

        /// <summary>The raycaster of the outermost parent that has one.</summary>
        public BaseRaycaster rootRaycaster
        {
            get
            {
                BaseRaycaster root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var r = t.GetComponent<BaseRaycaster>();
                    if (r != null) root = r;
                }
                return root;
            }
        }

        public override string ToString() { return "Name: " + gameObject + "\neventCamera: " + eventCamera; }
    }

    /// <summary>Turns a device's state into UI events each frame, run by the EventSystem on the same object.</summary>
    public abstract partial class BaseInputModule : UIBehaviour
    {
        protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

        protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }

        public abstract void Process();
        public virtual bool IsModuleSupported() { return true; }
        public virtual bool ShouldActivateModule() { return enabled && gameObject.activeInHierarchy; }
        public virtual void ActivateModule() { }
        public virtual void DeactivateModule() { }
        public virtual void UpdateModule() { }
        public virtual bool IsPointerOverGameObject(int pointerId) { return false; }

        protected override void OnEnable() { base.OnEnable(); }
        protected override void OnDisable() { base.OnDisable(); }

        protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
        {
            foreach (var r in candidates)
                if (r.gameObject != null) return r;
            return new RaycastResult();
        }

        protected virtual BaseEventData GetBaseEventData() { return new BaseEventData(eventSystem); }

        /// <summary>The nearest object that is a parent of (or is) both g1 and g2.</summary>
        protected static GameObject FindCommonRoot(GameObject g1, GameObject g2)
        {
            if (g1 == null || g2 == null) return null;
            for (var t1 = g1.transform; t1 != null; t1 = t1.parent)
                for (var t2 = g2.transform; t2 != null; t2 = t2.parent)
                    if (t1 == t2) return t1.gameObject;
            return null;
        }

        /// <summary>Sends exit to the objects the pointer left and enter to the ones it entered, up to their common parent.</summary>
        protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
        {
            if (newEnterTarget == null || currentPointerData.pointerEnter == null)
            {
                foreach (var h in currentPointerData.hovered.ToArray())
                    ExecuteEvents.Execute(h, currentPointerData, ExecuteEvents.pointerExitHandler);
                currentPointerData.hovered.Clear();
                if (newEnterTarget == null)
                {
                    currentPointerData.pointerEnter = null;
                    return;
                }
            }
            if (currentPointerData.pointerEnter == newEnterTarget) return;

            var commonRoot = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
            if (currentPointerData.pointerEnter != null)
            {
                for (var t = currentPointerData.pointerEnter.transform; t != null; t = t.parent)
                {
                    if (commonRoot != null && commonRoot.transform == t) break;
                    ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
                    currentPointerData.hovered.Remove(t.gameObject);
                }
            }
            currentPointerData.pointerEnter = newEnterTarget;
            for (var t = newEnterTarget.transform; t != null && t.gameObject != commonRoot; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
                currentPointerData.hovered.Add(t.gameObject);
            }
        }
    }
}
