/*
 * VRTK interactable door handle that records how the user handles it. Grabbing sets GrabbingNow,
 * and releasing clears it and sets GrabbedAndReleased. Using it sets UsedOnce and tells the
 * TutorialManager on VRSceneManager that the handle was used.
 */
using UnityEngine;

namespace VRTK.Examples
{
    using UnityEngine;

    public class TutorialDoorHandleScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased;
        public bool GrabbingNow;
        public bool UsedOnce;
        public int SelectedMSDSPage;

        public GameObject VRSceneManager;

        private Color color1;
        private Color color2;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);
            UsedOnce = true;

            // VRSceneManager must be assigned and carry a TutorialManager component, or this line
            // throws.
            VRSceneManager.GetComponent<TutorialManager>().bDoorHandleUsed = true;
            Debug.Log("StartUsing ");
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }


        // Use this for initialization
        protected void Start()
        {
            color1 = transform.GetComponent<Renderer>().material.color;
            color2 = Color.blue;
           
        }

        // Update is called once per frame
        protected override void Update()
        {
            // Calls the base so that the per-frame handling of VRTK_InteractableObject still runs.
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
            // Stays true after the release, because nothing in this class resets it.
            GrabbedAndReleased = true;
            base.Ungrabbed(previousGrabbingObject);
        }
    }

    //도어 핸들은 USE 버튼으로 OPEN

}
