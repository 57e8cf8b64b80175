/*
 * Makes a protective-equipment item that, when used at the manager's matching step, flies to the
 * camera rig and counts as worn. StartUsing checks the object's name against the manager's
 * tobeStep: coat at 3, gloves at 4, mask at 5, goggle at 6. On a match it hides the item's
 * tooltip, records the start point and distance, and starts a spin of 360 degrees per second.
 * Update then moves the item toward the rig each frame with its collider off, sets WearThis once
 * it is within 0.05 on every axis, and deactivates it shortly after. The manager polls WearThis,
 * and OnEnable clears it along with UsedOnce.
 */
namespace VRTK.Examples
{
    using UnityEngine;

    public class Scenario3ProtectEquipScript : VRTK_InteractableObject
    {


        //flags
        public bool GrabbedAndReleased = false;
        public bool GrabbingNow = false;
        public bool UsedOnce = false;

        /// <summary>
        /// Must hold the PracticeScenario3Manager whose tobeStep gates StartUsing.
        /// </summary>
        public GameObject VRSceneManager;




        private Color color1;
        private Color color2;

        /// <summary>
        /// Stays zero until the item is used, so an unused item does not spin.
        /// </summary>
        private float spinSpeed = 0.0f;
        private Transform rotator;
        public GameObject CameraRig;
        /// <summary>
        /// The manager reads this flag to finish a wearing step.
        /// </summary>
        public bool WearThis = false;
        private float journeyLength = 0.0f;
        private float moveStartTime = 0.0f;
        private Vector3 currentPosition;
        public GameObject ToolTips;

        float wearingTimer = 0.0f;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);

            // A use at any other step, or by any other object name, only runs the base behaviour.
            if (transform.name == "ProtectCoat" && VRSceneManager.GetComponent<PracticeScenario3Manager>().tobeStep == 3)
            {
                // The journey length is measured to where the rig is at this moment. The end point
                // itself follows the rig each frame in Update.
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0.0f;

                ToolTips.transform.Find("ProtectCoatTooltip").gameObject.SetActive(false);
            }

            if (transform.name == "ExperimentGloves" && VRSceneManager.GetComponent<PracticeScenario3Manager>().tobeStep == 4)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0.0f;


                ToolTips.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(false);
            }

            if (transform.name == "ExperimentMask" && VRSceneManager.GetComponent<PracticeScenario3Manager>().tobeStep == 5)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0.0f;


                ToolTips.transform.Find("ProtectMaskTooltip").gameObject.SetActive(false);
            }

            if (transform.name == "ExperimentGoggle" && VRSceneManager.GetComponent<PracticeScenario3Manager>().tobeStep == 6)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0.0f;

                ToolTips.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(false);
            }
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
            // Gives back the collider the flight turned off, so the item can be used again.
            if (UsedOnce)
                GetComponent<Collider>().enabled = true;
            UsedOnce = false;
            WearThis = false;
        }

        protected override void Update()
        {
            base.Update();

            // Spins the item about its local z axis at spinSpeed degrees per second.
            rotator.transform.Rotate(new Vector3(0, 0, spinSpeed * Time.deltaTime));
            if (UsedOnce && WearThis == false)
            {
                // The collider stays off during the flight, so the item cannot be grabbed or used
                // again on the way.
                GetComponent<Collider>().enabled = false;
                moveToCertainPlace(moveStartTime, journeyLength, currentPosition, CameraRig.transform.position);

                // Each axis must be within 0.05 of the rig. For example, offsets of 0.03, 0.01 and
                // 0.04 count as arrived.
                if (Mathf.Abs(transform.position.x - CameraRig.transform.position.x) < 0.05f)
                {
                    if (Mathf.Abs(transform.position.y - CameraRig.transform.position.y) < 0.05f)
                    {
                        if (Mathf.Abs(transform.position.z - CameraRig.transform.position.z) < 0.05f)
                        {
                            WearThis = true;

                            // WearThis is already true here, so the flight stops before the object
                            // is deactivated 0.05 seconds later.
                            Invoke("DisableTransform", 0.05f);

                        }
                    }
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
            GrabbedAndReleased = true;

            base.Ungrabbed(previousGrabbingObject);
        }

        private void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition)
        {
            float speed = 1.5f;

            // Progress is distance-based at 1.5 units per second. With a 3 m journey the item is
            // halfway after 1 second, and because Vector3.Lerp clamps at 1 it stays on the target
            // from 2 seconds on.
            float distCovered = (Time.time - startingTime) * speed;
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        }

        private void DisableTransform()
        {
            transform.gameObject.SetActive(false);
        }
    }
}
