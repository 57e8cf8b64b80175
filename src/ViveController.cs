/*
 * Switches a VR controller between two modes with the second button. With the menu closed, a
 * curved pointer and teleport are on; with it open, a straight pointer is used and teleport is
 * off. menuState tracks the mode, and touchpad events turn the object being placed through
 * GroundPlacementController.
 */
using UnityEngine;
using VRTK;

public class ViveController : MonoBehaviour
{
    public VRTK_ControllerEvents controllerEvents;
    public VRTK_Pointer pointer;
    public VRTK_BezierPointerRenderer bezier;
    public VRTK_StraightPointerRenderer basic;
    public VRTK_BasicTeleport teleport;
    public GameObject menu;

    private GameObject m_selectable_Object;
    /// <summary>
    /// False means the menu is closed; Awake and ButtonTwoReleased set the pointer from it.
    /// </summary>
    private

    bool menuState = false;

    void Awake()
    {
        bezier.enabled = !menuState;
        pointer.pointerRenderer = bezier; //Assigning pointer renderer
        teleport.ToggleTeleportEnabled(true);
    }

    private void OnEnable()
    {
        // Handlers are added on enable and removed in OnDisable; removing a new delegate works
        // because delegates for the same method and target compare equal.
        controllerEvents.ButtonTwoReleased += new ControllerInteractionEventHandler(ControllerEvents_ButtonTwoReleased);
        controllerEvents.TriggerTouchEnd += new ControllerInteractionEventHandler(ControllerEvents_TriggerTouchEnd);
        controllerEvents.TouchpadAxisChanged += new ControllerInteractionEventHandler(ControllerEvents_TouchpadAxisChanged);
        controllerEvents.TouchpadTouchEnd += new ControllerInteractionEventHandler(ControllerEvents_TouchpadTouchEnd);
        controllerEvents.TouchpadReleased += new ControllerInteractionEventHandler(ControllerEvents_TouchpadReleased);
    }


    private void OnDisable()
    {
        controllerEvents.ButtonTwoReleased -= new ControllerInteractionEventHandler(ControllerEvents_ButtonTwoReleased);
        controllerEvents.TriggerTouchEnd -= new ControllerInteractionEventHandler(ControllerEvents_TriggerTouchEnd);
        controllerEvents.TouchpadAxisChanged -= new ControllerInteractionEventHandler(ControllerEvents_TouchpadAxisChanged);
        controllerEvents.TouchpadTouchEnd -= new ControllerInteractionEventHandler(ControllerEvents_TouchpadTouchEnd);
        controllerEvents.TouchpadReleased -= new ControllerInteractionEventHandler(ControllerEvents_TouchpadReleased);
    }

    private void ControllerEvents_TouchpadAxisChanged(object sender, ControllerInteractionEventArgs e)
    {
        // The turn angle in degrees scales with touchpad x and frame time, e.g. x = 0.5 at 0.02 s
        // per frame gives 1 degree about the z axis.
        float rot = e.touchpadAxis.x * 100.0F * Time.deltaTime;
        Quaternion rotate_direction = Quaternion.Euler(0, 0, rot);
        GroundPlacementController.Instance.TurnPlaceObject(rotate_direction);
    }
    private void ControllerEvents_TouchpadTouchEnd(object sender, ControllerInteractionEventArgs e)
    {
        GroundPlacementController.Instance.TurnPlaceObjectStop();
    }

    private void ControllerEvents_TouchpadReleased(object sender, ControllerInteractionEventArgs e)
    {
        pointer.enabled = true;
        teleport.ToggleTeleportEnabled(true);
    }

    private void ControllerEvents_TriggerTouchEnd(object sender, ControllerInteractionEventArgs e)
    {
        
    }

    private void ControllerEvents_ButtonTwoReleased(object sender, ControllerInteractionEventArgs e)
    {
        // Opening is refused while the menu is hidden and isCPO is set; closing an open menu still
        // goes through.
        if ((!menu.activeSelf) && GroundPlacementController.Instance.isCPO)
        {
            return;
        }

        menuState = !menuState;

        menu.SetActive(menuState);

        if (menuState)
        {
            bezier.enabled = !menuState;
            // Only one renderer is enabled at a time, and the pointer is set to use that one.
            basic.enabled = menuState;
            pointer.pointerRenderer = basic; //Switch pointer
            teleport.ToggleTeleportEnabled(false);
        }
        else
        {
            basic.enabled = menuState;
            bezier.enabled = !menuState;
            pointer.pointerRenderer = bezier; //Switch pointer
            teleport.ToggleTeleportEnabled(true);
        }
    }

    /// <summary>
    /// Sets the closed-menu pointer and teleport directly, without going through the toggle.
    /// </summary>
    public void CriticalMenuHide()
    {
        menu.SetActive(false);
        basic.enabled = false;

        bezier.enabled = true;
        pointer.pointerRenderer = bezier; //Assigning pointer renderer
        teleport.ToggleTeleportEnabled(true);
    }

    public void SetSelectableObject()
    {
    }
}
