// Stand-in for VRTK's VRTK_ControllerEvents (Virtual Reality Toolkit plug-in): a controller's button
// events and axes. No device is read: the host raises each event, through On<Event>(args) or
// Raise("EventName"), and sets the touchpad axis with SetTouchpadAxis.
using System;
using System.Reflection;
using UnityEngine;

namespace VRTK
{
    public struct ControllerInteractionEventArgs
    {
        public Vector2 touchpadAxis;
    }

    public delegate void ControllerInteractionEventHandler(object sender, ControllerInteractionEventArgs e);

    public class VRTK_ControllerEvents : MonoBehaviour
    {
        public event ControllerInteractionEventHandler TriggerPressed;
        public event ControllerInteractionEventHandler TriggerReleased;
        public event ControllerInteractionEventHandler TriggerTouchEnd;
        public event ControllerInteractionEventHandler GripPressed;
        public event ControllerInteractionEventHandler GripReleased;
        public event ControllerInteractionEventHandler TouchpadReleased;
        public event ControllerInteractionEventHandler TouchpadTouchEnd;
        public event ControllerInteractionEventHandler TouchpadAxisChanged;
        public event ControllerInteractionEventHandler ButtonTwoReleased;

        /// <summary>Trigger pull in x (0 to 1); y stays 0.</summary>
        public Vector2 triggerAxis;
        public Vector2 touchpadAxis;

        /// <summary>Args from the current state, as VRTK fills them.</summary>
        public ControllerInteractionEventArgs SetControllerEvent()
        {
            ControllerInteractionEventArgs e;
            e.touchpadAxis = touchpadAxis;
            return e;
        }

        /// <summary>Raises the event of that name (e.g. "TriggerPressed") with args from the current state.</summary>
        public void Raise(string eventName)
        {
            Raise(eventName, SetControllerEvent());
        }

        /// <summary>Raises the event of that name (e.g. "ButtonTwoReleased") through its On&lt;Event&gt; method.</summary>
        public void Raise(string eventName, ControllerInteractionEventArgs e)
        {
            MethodInfo m = typeof(VRTK_ControllerEvents).GetMethod("On" + eventName, new[] { typeof(ControllerInteractionEventArgs) });
            if (m == null) throw new ArgumentException("No controller event " + eventName);
            m.Invoke(this, new object[] { e });
        }

        /// <summary>Sets the touchpad position (-1..1 each way) and raises TouchpadAxisChanged.</summary>
        public void SetTouchpadAxis(Vector2 axis)
        {
            touchpadAxis = axis;
            OnTouchpadAxisChanged(SetControllerEvent());
        }

        public virtual void OnTriggerPressed(ControllerInteractionEventArgs e) { if (TriggerPressed != null) TriggerPressed(this, e); }
        public virtual void OnTriggerReleased(ControllerInteractionEventArgs e) { if (TriggerReleased != null) TriggerReleased(this, e); }
        public virtual void OnTriggerTouchEnd(ControllerInteractionEventArgs e) { if (TriggerTouchEnd != null) TriggerTouchEnd(this, e); }
        public virtual void OnGripPressed(ControllerInteractionEventArgs e) { if (GripPressed != null) GripPressed(this, e); }
        public virtual void OnGripReleased(ControllerInteractionEventArgs e) { if (GripReleased != null) GripReleased(this, e); }
        public virtual void OnTouchpadReleased(ControllerInteractionEventArgs e) { if (TouchpadReleased != null) TouchpadReleased(this, e); }
        public virtual void OnTouchpadTouchEnd(ControllerInteractionEventArgs e) { if (TouchpadTouchEnd != null) TouchpadTouchEnd(this, e); }
        public virtual void OnTouchpadAxisChanged(ControllerInteractionEventArgs e) { if (TouchpadAxisChanged != null) TouchpadAxisChanged(this, e); }
        public virtual void OnButtonTwoReleased(ControllerInteractionEventArgs e) { if (ButtonTwoReleased != null) ButtonTwoReleased(this, e); }

        protected virtual void OnDisable()
        {
            triggerAxis = touchpadAxis = Vector2.zero;
        }
    }
}
