// Stand-in for VRTK's VRTK_ControllerEvents (Virtual Reality Toolkit plug-in): a controller's button
// events and state. No device is read: the host raises each event, through On<Event>(args) or
// Raise("EventName"), and sets the axes with SetTriggerAxis/SetGripAxis/SetTouchpadAxis.
using System;
using System.Reflection;
using UnityEngine;

namespace VRTK
{
    public struct ControllerInteractionEventArgs
    {
        public float buttonPressure;
        public Vector2 touchpadAxis;
        public float touchpadAngle;
    }

    public delegate void ControllerInteractionEventHandler(object sender, ControllerInteractionEventArgs e);

    public class VRTK_ControllerEvents : MonoBehaviour
    {
        public event ControllerInteractionEventHandler TriggerPressed;
        public event ControllerInteractionEventHandler TriggerReleased;
        public event ControllerInteractionEventHandler TriggerTouchStart;
        public event ControllerInteractionEventHandler TriggerTouchEnd;
        public event ControllerInteractionEventHandler TriggerClicked;
        public event ControllerInteractionEventHandler TriggerUnclicked;
        public event ControllerInteractionEventHandler TriggerAxisChanged;
        public event ControllerInteractionEventHandler GripPressed;
        public event ControllerInteractionEventHandler GripReleased;
        public event ControllerInteractionEventHandler GripTouchStart;
        public event ControllerInteractionEventHandler GripTouchEnd;
        public event ControllerInteractionEventHandler GripClicked;
        public event ControllerInteractionEventHandler GripUnclicked;
        public event ControllerInteractionEventHandler GripAxisChanged;
        public event ControllerInteractionEventHandler TouchpadPressed;
        public event ControllerInteractionEventHandler TouchpadReleased;
        public event ControllerInteractionEventHandler TouchpadTouchStart;
        public event ControllerInteractionEventHandler TouchpadTouchEnd;
        public event ControllerInteractionEventHandler TouchpadAxisChanged;
        public event ControllerInteractionEventHandler ButtonOnePressed;
        public event ControllerInteractionEventHandler ButtonOneReleased;
        public event ControllerInteractionEventHandler ButtonOneTouchStart;
        public event ControllerInteractionEventHandler ButtonOneTouchEnd;
        public event ControllerInteractionEventHandler ButtonTwoPressed;
        public event ControllerInteractionEventHandler ButtonTwoReleased;
        public event ControllerInteractionEventHandler ButtonTwoTouchStart;
        public event ControllerInteractionEventHandler ButtonTwoTouchEnd;
        public event ControllerInteractionEventHandler StartMenuPressed;
        public event ControllerInteractionEventHandler StartMenuReleased;

        public bool triggerPressed;
        public bool triggerTouched;
        public bool triggerClicked;
        public bool gripPressed;
        public bool gripTouched;
        public bool gripClicked;
        public bool touchpadPressed;
        public bool touchpadTouched;
        public bool buttonOnePressed;
        public bool buttonOneTouched;
        public bool buttonTwoPressed;
        public bool buttonTwoTouched;
        public bool startMenuPressed;

        /// <summary>Trigger pull in x (0 to 1); y stays 0.</summary>
        public Vector2 triggerAxis;
        /// <summary>Grip squeeze in x (0 to 1); y stays 0.</summary>
        public Vector2 gripAxis;
        public Vector2 touchpadAxis;

        public float GetTriggerAxis() { return triggerAxis.x; }
        public float GetGripAxis() { return gripAxis.x; }
        public Vector2 GetTouchpadAxis() { return touchpadAxis; }
        public float GetTouchpadAxisAngle() { return AxisAngle(touchpadAxis); }

        /// <summary>Args from the current state, as VRTK fills them: pressure is the trigger pull.</summary>
        public ControllerInteractionEventArgs SetControllerEvent()
        {
            ControllerInteractionEventArgs e;
            e.buttonPressure = triggerAxis.x;
            e.touchpadAxis = touchpadAxis;
            e.touchpadAngle = AxisAngle(touchpadAxis);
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

        /// <summary>Sets the trigger pull and raises TriggerAxisChanged.</summary>
        public void SetTriggerAxis(float value)
        {
            triggerAxis = new Vector2(value, 0f);
            ControllerInteractionEventArgs e = SetControllerEvent();
            e.buttonPressure = value;
            OnTriggerAxisChanged(e);
        }

        /// <summary>Sets the grip squeeze and raises GripAxisChanged.</summary>
        public void SetGripAxis(float value)
        {
            gripAxis = new Vector2(value, 0f);
            ControllerInteractionEventArgs e = SetControllerEvent();
            e.buttonPressure = value;
            OnGripAxisChanged(e);
        }

        /// <summary>Sets the touchpad position (-1..1 each way) and raises TouchpadAxisChanged.</summary>
        public void SetTouchpadAxis(Vector2 axis)
        {
            touchpadAxis = axis;
            OnTouchpadAxisChanged(SetControllerEvent());
        }

        public virtual void OnTriggerPressed(ControllerInteractionEventArgs e) { triggerPressed = true; if (TriggerPressed != null) TriggerPressed(this, e); }
        public virtual void OnTriggerReleased(ControllerInteractionEventArgs e) { triggerPressed = false; if (TriggerReleased != null) TriggerReleased(this, e); }
        public virtual void OnTriggerTouchStart(ControllerInteractionEventArgs e) { triggerTouched = true; if (TriggerTouchStart != null) TriggerTouchStart(this, e); }
        public virtual void OnTriggerTouchEnd(ControllerInteractionEventArgs e) { triggerTouched = false; if (TriggerTouchEnd != null) TriggerTouchEnd(this, e); }
        public virtual void OnTriggerClicked(ControllerInteractionEventArgs e) { triggerClicked = true; if (TriggerClicked != null) TriggerClicked(this, e); }
        public virtual void OnTriggerUnclicked(ControllerInteractionEventArgs e) { triggerClicked = false; if (TriggerUnclicked != null) TriggerUnclicked(this, e); }
        public virtual void OnTriggerAxisChanged(ControllerInteractionEventArgs e) { if (TriggerAxisChanged != null) TriggerAxisChanged(this, e); }
        public virtual void OnGripPressed(ControllerInteractionEventArgs e) { gripPressed = true; if (GripPressed != null) GripPressed(this, e); }
        public virtual void OnGripReleased(ControllerInteractionEventArgs e) { gripPressed = false; if (GripReleased != null) GripReleased(this, e); }
        public virtual void OnGripTouchStart(ControllerInteractionEventArgs e) { gripTouched = true; if (GripTouchStart != null) GripTouchStart(this, e); }
        public virtual void OnGripTouchEnd(ControllerInteractionEventArgs e) { gripTouched = false; if (GripTouchEnd != null) GripTouchEnd(this, e); }
        public virtual void OnGripClicked(ControllerInteractionEventArgs e) { gripClicked = true; if (GripClicked != null) GripClicked(this, e); }
        public virtual void OnGripUnclicked(ControllerInteractionEventArgs e) { gripClicked = false; if (GripUnclicked != null) GripUnclicked(this, e); }
        public virtual void OnGripAxisChanged(ControllerInteractionEventArgs e) { if (GripAxisChanged != null) GripAxisChanged(this, e); }
        public virtual void OnTouchpadPressed(ControllerInteractionEventArgs e) { touchpadPressed = true; if (TouchpadPressed != null) TouchpadPressed(this, e); }
        public virtual void OnTouchpadReleased(ControllerInteractionEventArgs e) { touchpadPressed = false; if (TouchpadReleased != null) TouchpadReleased(this, e); }
        public virtual void OnTouchpadTouchStart(ControllerInteractionEventArgs e) { touchpadTouched = true; if (TouchpadTouchStart != null) TouchpadTouchStart(this, e); }
        public virtual void OnTouchpadTouchEnd(ControllerInteractionEventArgs e) { touchpadTouched = false; if (TouchpadTouchEnd != null) TouchpadTouchEnd(this, e); }
        public virtual void OnTouchpadAxisChanged(ControllerInteractionEventArgs e) { if (TouchpadAxisChanged != null) TouchpadAxisChanged(this, e); }
        public virtual void OnButtonOnePressed(ControllerInteractionEventArgs e) { buttonOnePressed = true; if (ButtonOnePressed != null) ButtonOnePressed(this, e); }
        public virtual void OnButtonOneReleased(ControllerInteractionEventArgs e) { buttonOnePressed = false; if (ButtonOneReleased != null) ButtonOneReleased(this, e); }
        public virtual void OnButtonOneTouchStart(ControllerInteractionEventArgs e) { buttonOneTouched = true; if (ButtonOneTouchStart != null) ButtonOneTouchStart(this, e); }
        public virtual void OnButtonOneTouchEnd(ControllerInteractionEventArgs e) { buttonOneTouched = false; if (ButtonOneTouchEnd != null) ButtonOneTouchEnd(this, e); }
        public virtual void OnButtonTwoPressed(ControllerInteractionEventArgs e) { buttonTwoPressed = true; if (ButtonTwoPressed != null) ButtonTwoPressed(this, e); }
        public virtual void OnButtonTwoReleased(ControllerInteractionEventArgs e) { buttonTwoPressed = false; if (ButtonTwoReleased != null) ButtonTwoReleased(this, e); }
        public virtual void OnButtonTwoTouchStart(ControllerInteractionEventArgs e) { buttonTwoTouched = true; if (ButtonTwoTouchStart != null) ButtonTwoTouchStart(this, e); }
        public virtual void OnButtonTwoTouchEnd(ControllerInteractionEventArgs e) { buttonTwoTouched = false; if (ButtonTwoTouchEnd != null) ButtonTwoTouchEnd(this, e); }
        public virtual void OnStartMenuPressed(ControllerInteractionEventArgs e) { startMenuPressed = true; if (StartMenuPressed != null) StartMenuPressed(this, e); }
        public virtual void OnStartMenuReleased(ControllerInteractionEventArgs e) { startMenuPressed = false; if (StartMenuReleased != null) StartMenuReleased(this, e); }

        /// <summary>Degrees clockwise from touchpad up: up 0, right 90, down 180, left 270.</summary>
        public static float AxisAngle(Vector2 axis)
        {
            float angle = 90f - Mathf.Atan2(axis.y, axis.x) * Mathf.Rad2Deg;
            return angle < 0f ? angle + 360f : angle;
        }

        protected virtual void OnDisable()
        {
            triggerPressed = false;
            triggerTouched = false;
            triggerClicked = false;
            gripPressed = false;
            gripTouched = false;
            gripClicked = false;
            touchpadPressed = false;
            touchpadTouched = false;
            buttonOnePressed = false;
            buttonOneTouched = false;
            buttonTwoPressed = false;
            buttonTwoTouched = false;
            startMenuPressed = false;
            triggerAxis = gripAxis = touchpadAxis = Vector2.zero;
        }
    }
}
