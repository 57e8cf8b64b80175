/*
 * Makes a cabinet door toggle its CabinetDoorManager each time it is used: a closed cabinet is
 * opened and an open one is closed. It also records whether it has been used and its grab and
 * release state.
 */
namespace VRTK.Examples
{
    using UnityEngine;

    public class Scenario1DoorScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased = false;
        public bool GrabbingNow = false;
        public GameObject DoorManager;

        public bool UsedOnce = false;

        //Temporay variable for highlighting objet
        private Color color1;
        private Color color2;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);
            UsedOnce = true;
            // The manager's isOpened flag is read on every use to decide the direction, so two
            // uses in a row open the cabinet and then close it.
            if (DoorManager.GetComponent<CabinetDoorManager>().isOpened == false)
            {
                DoorManager.GetComponent<CabinetDoorManager>().OpenTheDoor();
            }
            else
            {
                DoorManager.GetComponent<CabinetDoorManager>().CloseTheDoor();
            }
            Debug.Log("StartUsing ");
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);

            
        }

        protected void Start()
        {
            // Reads the renderer's material colour at start, so the door needs a Renderer. color2
            // is fixed to blue.
            color1 = transform.GetComponent<Renderer>().material.color;
            color2 = Color.blue;
        }

        protected override void Update()
        {
            base.Update();
            
        }

        public override void Grabbed(VRTK_InteractGrab currentGrabbingObject)
        {
            GrabbingNow = true;
            Debug.Log("Grabbed");
            base.Grabbed(currentGrabbingObject);
        }

        public override void Ungrabbed(VRTK_InteractGrab previousGrabbingObject)
        {
            Debug.Log("Ungrabbed MSDS");
            GrabbingNow = false;
            GrabbedAndReleased = true;
            base.Ungrabbed(previousGrabbingObject);
        }
    }
}
