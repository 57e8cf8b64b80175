// Stand-in for Unity's UIBehaviour and BaseRaycaster (UnityEngine.EventSystems): the bases of the UI components.

namespace UnityEngine.EventSystems
{
    /// <summary>Base of every UI component: the lifecycle messages as overridable methods.</summary>
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }

        /// <summary>True while the component is enabled and its object active in the hierarchy.</summary>
        public virtual bool IsActive() { return this != null && enabled && gameObject.activeInHierarchy; }
    }

    /// <summary>Finds the objects under a pointer for the EventSystem.</summary>
    public abstract partial class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
    }
}
