/*
 * Drives an MSDS book. Using it records its pose and sets UsedOnce; Update then fires the Open
 * animation once, waits 1.5 seconds, shows the MSDS UI and schedules BackToPrevPosition 0.1
 * seconds later. BackToPrevPosition restores the recorded pose, re-enables the collider and clears
 * the flags, including the manager's MSDSOpened, so the book can be used again. FlipMSDSPage swaps
 * the canvas between a text page and page images from the manager's sprite array.
 */
namespace VRTK.Examples
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MSDSActionScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased = false;
        public bool GrabbingNow = false;
        /// <summary>
        /// 0 selects the text page in FlipMSDSPage; 1 and above select sprite index value - 1.
        /// </summary>
        public int SelectedMSDSPage = 0;
        public GameObject VRSceneManager = null;
        public bool UsedOnce = false;

        private Vector3 prevPosition;
        private Quaternion prevRotation;
        private Vector3 upperPosition;
        private Vector3 nextRotation;
        public GameObject CameraRig = null;
        float journeyLength = 0f;
        float moveStartTime = 0f;
        public bool BookIsOpened = false;
        public GameObject Tooltips = null;
        public GameObject MSDSUI = null;
        public Animator OpeningAnimator = null;
        bool AniStarted = false;
        float aniTime = 0f;
        float OpeningLimit = 0.05f;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);


            prevPosition = transform.position;
            prevRotation = transform.localRotation;
            // The pose saved here is what BackToPrevPosition restores. The target point keeps the
            // book's x and z but takes the camera rig's height, and the distance to the rig feeds
            // moveToCertainPlace's fraction.
            upperPosition = new Vector3(transform.position.x, CameraRig.transform.position.y, transform.position.z);
            journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
            moveStartTime = Time.time;
            UsedOnce = true;
            Tooltips.transform.Find("MSDSTooltip").gameObject.SetActive(false);
            Debug.Log("StartUsing ");
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }

        private void FlipMSDSPage(int pageNum)
        {
            // Page 0 shows the text and hides the image; any other page does the reverse and needs
            // MSDSImageSprite to hold at least pageNum entries.
            if (pageNum == 0)
            {
                transform.Find("Canvas").transform.Find("Text").gameObject.SetActive(true);
                transform.Find("Canvas").transform.Find("MSDSImage").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("Canvas").transform.Find("Text").gameObject.SetActive(false);
                transform.Find("Canvas").transform.Find("MSDSImage").gameObject.SetActive(true);
                string labelImageNumber = GetMSDSImageByNumber(pageNum);
                transform.Find("Canvas").transform.Find("MSDSImage").GetComponent<Image>().sprite = VRSceneManager.GetComponent<PracticeScenario2Manager>().MSDSImageSprite[pageNum - 1];
            }

        }

        /// <summary>
        /// Returns an empty string for numbers outside 1 to 9.
        /// </summary>
        private string GetMSDSImageByNumber(int pageNum)
        {
            string msdsImage = string.Empty;

            switch (pageNum)
            {
                case 1:
                    msdsImage = "Test_MSDS";
                    break;
                case 2:
                    msdsImage = "GHS_Environment";
                    break;
                case 3:
                    msdsImage = "GHS_ExclamationMark";
                    break;
                case 4:
                    msdsImage = "GHS_ExplodingBomb";
                    break;
                case 5:
                    msdsImage = "GHS_Flame";
                    break;
                case 6:
                    msdsImage = "GHS_FlameOverCircle";
                    break;
                case 7:
                    msdsImage = "GHS_GasCylinder";
                    break;
                case 8:
                    msdsImage = "GHS_HealthHazard";
                    break;
                case 9:
                    msdsImage = "GHS_SkullAndCrossbones";
                    break;
            }

            return msdsImage;
        }

        protected void Start()
        {

        }

        protected override void Update()
        {
            base.Update();
            // Runs only between a use and the reset; AniStarted keeps the Open trigger from being
            // set again on every frame of the wait.
            if (UsedOnce && !BookIsOpened)
            {
                if(!AniStarted)
                {
                    AniStarted = true;
                    OpeningAnimator.SetTrigger("Open");
                }
                aniTime += Time.deltaTime;

                // Setting BookIsOpened here stops this block for the 0.1 seconds before the reset.
                // aniTime sums frame times, so the wait ends on the first frame past 1.5 seconds.
                if(aniTime > 1.5f)
                {
                    aniTime = 0f;
                    BookIsOpened = true;
                    Invoke("BackToPrevPosition", 0.1f);
                    // MSDSUI is only switched on here; the reset does not turn it off.
                    if (!MSDSUI.activeSelf)
                    {
                        MSDSUI.SetActive(true);
                    }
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

        /// <summary>
        /// Moves at 0.5 units per second of elapsed time along a path of JourLength, e.g. a length
        /// of 2 after 2 seconds gives distance 1 and fraction 0.5. Vector3.Lerp and Quaternion.Lerp
        /// clamp the fraction, so past the end the object stays at the target.
        /// </summary>
        void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation)
        {
            float journeyControlSpeed = 0.5f;
            float distCovered = (Time.time - startingTime) * journeyControlSpeed;
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
            transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
        }

        /// <summary>
        /// Invoked from Update after the open wait; it also clears the manager's MSDSOpened flag,
        /// so the scenario sees the book as closed again.
        /// </summary>
        private void BackToPrevPosition()
        {
            Debug.Log("BackToPrevPosition");
            transform.position = prevPosition;
            transform.localRotation = prevRotation;
            transform.GetComponent<Collider>().enabled = true;
            UsedOnce = false;
            BookIsOpened = false;
            VRSceneManager.GetComponent<PracticeScenario2Manager>().MSDSOpened = false;
            AniStarted = false;
            aniTime = 0f;
        }
    }
}
