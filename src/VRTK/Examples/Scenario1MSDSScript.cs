/*
 * Makes an MSDS book a VRTK interactable that plays an opening animation when used and then shows
 * an MSDS panel. StartUsing records the book's pose, hides its tooltip and sets UsedOnce. Update
 * sees that flag, fires the Open animator trigger once, and after 1.5 seconds shows MSDSUI and
 * schedules BackToPrevPosition. That method restores the pose, re-enables the collider, clears the
 * flags and sets PracticeScenario1Manager.MSDSOpened to false, so the next use replays the
 * sequence.
 */
using UnityEngine;
namespace VRTK.Examples
{
    public class Scenario1MSDSScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased;
        public bool GrabbingNow = false;
        public bool UsedOnce = false;
        public int SelectedMSDSPage = 0;

        public GameObject VRSceneManager;
        private Vector3 prevPosition;
        private Quaternion prevRotation;
        private Vector3 upperPosition;
        private Vector3 nextRotation;

        public GameObject CameraRig;

        private float journeyLength;
        private float moveStartTime;

        public bool BookIsOpened = false;

        public GameObject Tooltips;

        public GameObject MSDSUI;
        public Animator OpeningAnimator;
        bool AniStarted = false;
        float aniTime = 0;
        float OpeningLimit = 0.05f;
        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);

            // The pose saved here is what BackToPrevPosition restores. journeyLength and
            // moveStartTime are the inputs moveToCertainPlace takes.
            prevPosition = transform.position;
            prevRotation = transform.localRotation;
            upperPosition = new Vector3(transform.position.x, CameraRig.transform.position.y, transform.position.z);
            journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position);
            moveStartTime = Time.time;
            UsedOnce = true;
            Tooltips.transform.Find("MSDSTooltip").gameObject.SetActive(false);

            Debug.Log("StartUsing " + SelectedMSDSPage);


        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);

        }


        // Use this for initialization
        new void Start()
        {

        }

        // Update is called once per frame
        protected override void Update()
        {
            // AniStarted keeps SetTrigger from firing every frame, while aniTime adds up frame
            // time until it passes 1.5 seconds.
            base.Update();
            if (UsedOnce && BookIsOpened == false)
            {

                if (!AniStarted)
                {
                    AniStarted = true;
                    OpeningAnimator.SetTrigger("Open");
                }

                aniTime += Time.deltaTime;

                if (aniTime > 1.5f)
                {
                    aniTime = 0;

                    BookIsOpened = true;
                    // Setting BookIsOpened stops this block on later frames until
                    // BackToPrevPosition clears it, together with UsedOnce, 0.1 seconds later.
                    Invoke("BackToPrevPosition", 0.1f);
                    if (MSDSUI.activeSelf == false)
                    {
                        MSDSUI.SetActive(true);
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
            // GrabbedAndReleased is set on the first release, and nothing in this class clears it.
            GrabbedAndReleased = true;
            base.Ungrabbed(previousGrabbingObject);
        }

        void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation)
        {
            // Distance grows at 0.5 units per second and is divided by the full length. For a
            // 2-unit journey, 2 seconds in gives 1 unit and a fraction of 0.5. Both Lerps clamp
            // the fraction at 1, so the object stops at the target.
            float distCovered = (Time.time - startingTime) * 0.5f;//0.5f is speed
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
            transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);

        }

        void BackToPrevPosition()
        {
            Debug.Log("BackToPrevPosition");
            transform.position = prevPosition;
            transform.localRotation = prevRotation;
            transform.GetComponent<Collider>().enabled = true;
            UsedOnce = false;
            BookIsOpened = false;
            VRSceneManager.GetComponent<PracticeScenario1Manager>().MSDSOpened = false;
            AniStarted = false;
            aniTime = 0;
        }
    }

}
