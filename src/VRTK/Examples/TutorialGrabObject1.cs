/*
 * VRTK interactable used in the tutorial that tracks grab state the same way as the door handle.
 * It reacts to the use button only while tobeStep on TutorialManager is 5, marking UsedOnce and
 * turning its material red.
 */
using UnityEngine;

namespace VRTK.Examples
{
    using UnityEngine;

    public class TutorialGrabObject1 : VRTK_InteractableObject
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

            //튜토리얼 5단계일때만
            int nowStep = VRSceneManager.GetComponent<TutorialManager>().tobeStep;
            if(nowStep == 5)
            {
                UsedOnce = true;

                // Saves the current colour before painting the material red. StopUsing does not
                // restore it, so the object stays red.
                color1 = transform.GetComponent<Renderer>().material.color;
                transform.GetComponent<Renderer>().material.color = Color.red;

                Debug.Log("StartUsing ");
            }


        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }


        // Use this for initialization
        protected void Start()
        {
            
            color2 = Color.red;
        }

        // Update is called once per frame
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
            // Set on release and never reset in this class.
            GrabbedAndReleased = true;
            base.Ungrabbed(previousGrabbingObject);
        }
    }
}
