/*
 * A usable book that plays an opening animation, then shows a separate book UI object and returns
 * itself to where it was. StartUsing records the book's pose, hides its tooltip and the UI, and
 * sets UsedOnce. While UsedOnce is set and BookIsOpened is not, Update fires the animator's "Open"
 * trigger once and counts 1.5 seconds. It then sets BookIsOpened, shows Scenario5BookUI and
 * schedules BackToPrevPosition, which clears the flags so the next use replays the whole cycle.
 * Start writes the first localized book title on the cover label.
 */
namespace VRTK.Examples
{
    using UnityEngine;

    public class Scenario5BookActionScript : VRTK_InteractableObject
    {
        /// <summary>
        /// Other code reads these public flags. GrabbedAndReleased is set on the first release and
        /// is never cleared in this class.
        /// </summary>
        public bool GrabbedAndReleased;
        public bool GrabbingNow;
        public bool UsedOnce;

        public GameObject VRSceneManager;
        public GameObject Scenario5BookUI;


        private Vector3 prevPosition;
        private Quaternion prevRotation;
        private Vector3 upperPosition;
		private Vector3 nextRotation;
		public GameObject CameraEye;
        private float journeyLength;
        private float journeyLength2;
        private float moveStartTime;

        public bool BookIsOpened;

		public GameObject Tooltips;

		/// <summary>
		/// Filled once in Start. Its first line is used as the cover title.
		/// </summary>
		System.Collections.Generic.List<string> BookName = new System.Collections.Generic.List<string>();

        public TextReader TR;

        private float OpeningLimit = 0.05f;
        public Animator OpeningAnimator;
        private bool AniStarted;
        private float aniTime;

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);
            VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("StepUp");
            // The UI is hidden at the start of each use, so it reappears only after the opening
            // delay has passed.
            if (Scenario5BookUI)
                Scenario5BookUI.SetActive(false);

            prevPosition = this.transform.position;
            // The world position and the local rotation are stored as a pair, and
            // BackToPrevPosition restores exactly that pair.
            prevRotation = this.transform.localRotation;
            upperPosition = new Vector3(this.transform.position.x, CameraEye.transform.position.y, this.transform.position.z);
            // This also stamps the start time and sets UsedOnce, the flag that starts the opening
            // sequence in Update.
            journeyLength = Vector3.Distance(this.transform.position, CameraEye.transform.position);
            moveStartTime = Time.time;
            UsedOnce = true;

            // The tooltip stays hidden until BackToPrevPosition shows it again.
            this.Tooltips.transform.Find("Scenario5BookTooltip").gameObject.SetActive(false);
            Debug.Log("StartUsing ");
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }

        private void StartStudying()
        {
        }

        protected void Start()
        {
            // The text must load before ArrangeUI, which reads BookName[0]. An empty file would
            // leave that index out of range.
            LoadText();
            ArrangeUI();
        }

        private void LoadText()
        {
            string defaultTextPath = Application.dataPath + "/Resources/Texts/";

            // Korean is used only when the isKorean key exists and equals 1. Otherwise the "_En"
            // list is read.
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                TR.ReadFile(defaultTextPath + "Scenario5/Practice5BookName.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    BookName.Add(TR.resultListString[i]);
                    Debug.Log("BookName " + i + " = " + BookName[i]);
                }
            }
            else
            {
                TR.ReadFile(defaultTextPath + "Scenario5/Practice5BookName_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    BookName.Add(TR.resultListString[i]);
                    Debug.Log("BookName " + i + " = " + BookName[i]);
                }
            }
        }

        private void ArrangeUI()
        {
            // The label is found by the fixed child path File_New/Canvas/Text under this object.
            this.transform.Find("File_New").Find("Canvas").Find("Text").GetComponent<UnityEngine.UI.Text>().text = BookName[0];
        }


        protected override void Update()
        {
            base.Update();

            #region Check a book has been opened.
            // This block runs once per use. BookIsOpened stops it after the delay, and
            // BackToPrevPosition clears both flags again.
            if (UsedOnce && !BookIsOpened)
            {
                if(!AniStarted)
                {
                    // AniStarted makes sure the "Open" trigger fires only once per use rather than
                    // on every frame.
                    AniStarted = true;
                    OpeningAnimator.SetTrigger("Open");
                }
                aniTime = aniTime + Time.deltaTime;
                // The book counts as open once 1.5 seconds of frame time have built up since the
                // first frame of the sequence.
                if(aniTime > 1.5f)
                {
                    aniTime = 0;
                    BookIsOpened = true;
                    // During the 0.1-second wait, BookIsOpened stays true, which keeps this block
                    // from running again.
                    Invoke("BackToPrevPosition", 0.1f);
                    if (Scenario5BookUI)
                        Scenario5BookUI.SetActive(true);
                }
            }
            #endregion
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

        private void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation)
        {
            float speed = 0.5f;
            float distCovered = (Time.time - startingTime) * speed;
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
            transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
        }

        private void rotateToUpperPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation)
        {
            float speed = 1.0f;
            float distCovered = (Time.time - startingTime) * speed;
            float fracJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
            transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
        }

        /// <summary>
        /// This resets every per-use flag and the timer, so the next StartUsing begins the sequence
        /// from the start.
        /// </summary>
        private void BackToPrevPosition()
        {
            Debug.Log("BackToPrevPosition");
            this.transform.position = prevPosition;
            this.transform.localRotation = prevRotation;
            // GetComponentInChildren searches this object first and then its children, and
            // re-enables the first collider it finds.
            this.transform.GetComponentInChildren<Collider>().enabled = true;
            UsedOnce = false;
            BookIsOpened = false;
            this.Tooltips.transform.Find("Scenario5BookTooltip").gameObject.SetActive(true);
            AniStarted = false;
            aniTime = 0;

        }

    }
}
