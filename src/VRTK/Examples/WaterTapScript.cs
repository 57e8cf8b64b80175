/*
 * An interactable VRTK water tap. Using it spins the tap for 1.5 s, and after the first second it
 * sets WaterValveOpened on the scene's PracticeScenario8Manager once per use. Grab and release are
 * recorded in public flags for other objects to read.
 */
using UnityEngine;
using VRTK;

namespace VRTK.Examples
{
    public class WaterTapScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased;
        public bool GrabbingNow;
        private float spinSpeed = 150;
        public bool UsedOnce;
        private float rotateTimer;
        public GameObject WaterFlow;
        public bool TapOpened;

        public GameObject VRSceneManager;
        Color color1, color2;
        Transform rotator;

        public GameObject CameraRig;

        public bool WearThis;
        private float journeyLength;
        private float moveStartTime;
        private Vector3 currentPosition;

        public GameObject ToolTips;
        private float wearingTimer;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);

            // Each use restarts the timer and clears TapOpened, so the tap spins and reports the
            // valve again on every use.
            UsedOnce = true;
            rotateTimer = 0f;
            TapOpened = false;
            Debug.Log("StartUsing ");
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }

        protected void Start()
        {
            rotator = transform;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Clearing UsedOnce on enable stops a re-enabled tap from going on with an unfinished
            // spin.
            UsedOnce = false;
            WearThis = false;
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
            if (UsedOnce == true)
            {
                rotateTimer += Time.deltaTime;
                // Rotates about the local z axis at 150 degrees per second, so one 1.5 s use turns
                // the tap about 225 degrees.
                rotator.transform.Rotate(new Vector3(0, 0, -spinSpeed * Time.deltaTime));

                // TapOpened makes sure the manager flag is written once per use, on the first
                // frame after 1 s.
                if (rotateTimer > 1.0f && TapOpened == false)
                {
                    VRSceneManager.GetComponent<PracticeScenario8Manager>().WaterValveOpened = true;
                    TapOpened = true;
                }
                if (rotateTimer > 1.5f)
                {
                    UsedOnce = false;
                }
            }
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
            // GrabbedAndReleased stays true after the first release. Nothing here sets it back to
            // false.
            GrabbedAndReleased = true;
            base.Ungrabbed(previousGrabbingObject);
        }

        private void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition)
        {
            float movingSpeedMultiplyValue = 1.5f;
            // Covered distance grows at 1.5 units per second. For example, with JourLength 3, one
            // second in gives fracJourney 0.5, which is halfway. Vector3.Lerp clamps values above
            // 1 to the end position.
            float distCovered = (Time.time - startingTime) * movingSpeedMultiplyValue;    //Slow!
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        }

        // DisableObject by this value.
        private void DisableTransform()
        {
            transform.gameObject.SetActive(false);
        }
    }
}
