/*
 * Flies a piece of protective equipment into the player when it is used at the right step, then
 * hides it. StartUsing compares the object's name with PracticeScenario1Manager.tobeStep: coat at
 * 3, gloves at 4, mask at 5, goggle at 6. Only on a match does it record the start point, set the
 * spin speed and set UsedOnce. Update spins the object every frame and, while UsedOnce is set and
 * WearThis is not, moves it toward CameraRig with its collider off. On arrival it sets WearThis
 * and deactivates the object shortly after, and OnEnable clears that state when the object is
 * shown again.
 */
using UnityEngine;


namespace VRTK.Examples
{
    public class Scenario1ProtectEquipScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased;
        public bool GrabbingNow = false;
        public bool UsedOnce = false;

        public GameObject VRSceneManager;
        Color color1;
        Color color2;
        float spinSpeed;
        Transform rotator;

        public GameObject CameraRig;
        public bool WearThis = false; // for showing protect equipments

        private float journeyLength;
        private float moveStartTime;
        private Vector3 currentPosition;


        public GameObject ToolTips;

        private float wearingTimer = 0;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);

            // At any other step, using the item does nothing beyond the base VRTK handling. Each
            // matching branch also hides that item's own tooltip.
            if (transform.name == "ProtectCoat" && VRSceneManager.GetComponent<PracticeScenario1Manager>().tobeStep == 3)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                // Degrees per second about the local z axis. The spin in Update stays at 0 until a
                // matching use sets this.
                spinSpeed = 360f;
                wearingTimer = 0;

                ToolTips.transform.Find("ProtectCoatTooltip").gameObject.SetActive(false);

            }

            if (transform.name == "ExperimentGloves" && VRSceneManager.GetComponent<PracticeScenario1Manager>().tobeStep == 4)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0;

                ToolTips.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(false);

            }

            if (transform.name == "ExperimentMask" && VRSceneManager.GetComponent<PracticeScenario1Manager>().tobeStep == 5)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0;

                ToolTips.transform.Find("ProtectMaskTooltip").gameObject.SetActive(false);

            }

            if (transform.name == "ExperimentGoggle" && VRSceneManager.GetComponent<PracticeScenario1Manager>().tobeStep == 6)
            {
                journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = transform.position;
                UsedOnce = true;
                spinSpeed = 360f;
                wearingTimer = 0;

                ToolTips.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(false);

            }
            Debug.Log("StartUsing ");


        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);

        }


        // Use this for initialization
        new void Start()
        {
            // Update rotates through rotator, which is this same transform.
            rotator = transform;

        }

        /// <summary>
        /// Resets the wear state and the collider the flight turned off when the object is enabled
        /// again, because DisableTransform only deactivates it.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (UsedOnce)
                transform.GetComponent<Collider>().enabled = true;
            UsedOnce = false;
            WearThis = false;
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
            rotator.transform.Rotate(new Vector3(0, 0, spinSpeed * Time.deltaTime));
            if (UsedOnce && WearThis == false)
            {
                // The collider stays off for the whole flight and is turned back on only by
                // OnEnable when the object is enabled again.
                transform.GetComponent<Collider>().enabled = false;
                // CameraRig's position is read every frame, so the flight follows a moving rig.
                // The start point and length stay fixed from StartUsing.
                moveToCertainPlace(moveStartTime, journeyLength, currentPosition, CameraRig.transform.position);

                // Arrival means within 0.05 units on each axis separately, which tests a small box
                // around the rig rather than a distance.
                if (Mathf.Abs(transform.position.x - CameraRig.transform.position.x) < 0.05f
                    && Mathf.Abs(transform.position.y - CameraRig.transform.position.y) < 0.05f
                    && Mathf.Abs(transform.position.z - CameraRig.transform.position.z) < 0.05f)
                {
                    WearThis = true;
                    // Deactivation goes through Invoke by name, so renaming DisableTransform would
                    // stop the object from being hidden without any compile error.
                    Invoke("DisableTransform", 0.05f);
                    return;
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

        void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition)
        {
            // At 1.5 units per second, a 0.9-unit journey reaches a fraction of 1 after 0.6
            // seconds. Lerp clamps anything past that, so the object rests on the target.
            float distCovered = (Time.time - startingTime) * 1.5f;//1.5f is speed
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);

        }

        void DisableTransform()
        {
            transform.gameObject.SetActive(false);
        }

    }

}
