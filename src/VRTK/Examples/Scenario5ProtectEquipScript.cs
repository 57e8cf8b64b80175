/*
 * A protective item that, when used at the matching scenario step, spins and flies to the camera
 * rig, then deactivates itself as if worn. StartUsing checks the object's name against the
 * manager's tobeStep and, on a match, records the start point and time, sets UsedOnce and hides
 * that item's tooltip. Update then moves the item each frame until every axis is within 0.05 of
 * the rig, sets WearThis and disables the object shortly after. Re-enabling the object clears both
 * flags and restores its collider.
 */
namespace VRTK.Examples
{
    using UnityEngine;

    public class Scenario5ProtectEquipScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased;
        public bool GrabbingNow;
        public bool UsedOnce;

        public GameObject VRSceneManager;

        private Color color1;
        private Color color2;
        private float spinSpeed;
        private Transform rotator;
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
            // Each item responds only at its own step: ProtectCoat at 3, ExperimentGloves at 4,
            // ExperimentMask at 5 and ExperimentGoggle at 6. At any other step, the use does
            // nothing beyond the base call.
            if (this.transform.name == "ProtectCoat" && VRSceneManager.GetComponent<PracticeScenario5Manager>().tobeStep == 3)
            {
                // The distance is measured to the rig's position at this moment. It sets how long
                // the flight takes, not its end point.
                journeyLength = Vector3.Distance(this.transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = this.transform.position;
                UsedOnce = true;

                // spinSpeed is 0 until a matching use, so the item does not turn before then.
                // Nothing shown resets it afterwards.
                spinSpeed = 360; // Changing speed
                wearingTimer = 0;

                this.ToolTips.transform.Find("ProtectCoatTooltip").gameObject.SetActive(false);
            }
            if (this.transform.name == "ExperimentGloves" && VRSceneManager.GetComponent<PracticeScenario5Manager>().tobeStep == 4)
            {
                journeyLength = Vector3.Distance(this.transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = this.transform.position;
                UsedOnce = true;

                spinSpeed = 360; // Changing speed
                wearingTimer = 0;

                this.ToolTips.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(false);
            }
            if (this.transform.name == "ExperimentMask" && VRSceneManager.GetComponent<PracticeScenario5Manager>().tobeStep == 5)
            {
                journeyLength = Vector3.Distance(this.transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = this.transform.position;
                UsedOnce = true;

                spinSpeed = 360; // Changing speed
                wearingTimer = 0;

                this.ToolTips.transform.Find("ProtectMaskTooltip").gameObject.SetActive(false);
            }
            if (this.transform.name == "ExperimentGoggle" && VRSceneManager.GetComponent<PracticeScenario5Manager>().tobeStep == 6)
            {
                journeyLength = Vector3.Distance(this.transform.position, CameraRig.transform.position);
                moveStartTime = Time.time;
                currentPosition = this.transform.position;
                UsedOnce = true;

                spinSpeed = 360; // Changing speed
                wearingTimer = 0;

                this.ToolTips.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(false);
            }

            Debug.Log("StartUsing ");
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }

        protected void Start()
        {
            color1 = transform.GetComponent<Renderer>().material.color;
            color2 = Color.blue;
            // Update relies on rotator, which is set here. Start runs before the first Update, so
            // it is ready in time.
            rotator = transform;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Clears both flags on re-enable, and gives back the collider the flight turned off, so
            // the item can be worn again after it was disabled.
            if (UsedOnce)
                this.GetComponent<Collider>().enabled = true;
            UsedOnce = false;
            WearThis = false;
        }

        protected override void Update()
        {
            base.Update();

            // The rotation is frame-rate independent: at 360 degrees per second, a 0.5-second
            // frame turns the item 180 degrees.
            rotator.transform.Rotate(new Vector3(0, spinSpeed * Time.deltaTime, 0));

            if (UsedOnce && !WearThis)
            {
                // The collider is turned off during the flight. OnEnable turns it back on if
                // UsedOnce is still set.
                this.GetComponent<Collider>().enabled = false;
                // The target is read again every frame, so the item follows the rig if the rig
                // moves during the flight.
                moveToCertainPlace(moveStartTime, journeyLength, currentPosition, CameraRig.transform.position);
                // The item counts as arrived when x, y and z are each within 0.05 of the rig.
                // Setting WearThis stops this block from running again.
                if (Mathf.Abs(transform.position.x - CameraRig.transform.position.x) < 0.05f)
                {
                    if (Mathf.Abs(transform.position.y - CameraRig.transform.position.y) < 0.05f)
                    {
                        if (Mathf.Abs(transform.position.z - CameraRig.transform.position.z) < 0.05f)
                        {
                            WearThis = true;
                            // Deactivating the object also stops its spinning and movement. The
                            // next OnEnable clears UsedOnce and WearThis.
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

        /// <summary>
        /// The fraction is elapsed time × 2.5 / JourLength. For example, a 1.0-unit distance is
        /// covered in 0.4 seconds. Vector3.Lerp clamps the fraction at 1, so the item stops on the
        /// target rather than overshooting.
        /// </summary>
        private void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition)
        {
            float speed = 2.5f;
            float distCovered = (Time.time - startingTime) * speed;
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        }

        private void DisableTransform()
        {
            this.transform.gameObject.SetActive(false);
        }
    }
}
