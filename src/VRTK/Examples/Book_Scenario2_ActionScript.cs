/*
 * Drives a usable book object in the study room. StartUsing saves the book's pose, hides its
 * tooltip and sets UsedOnce. Update then plays the opening animation for 1.5 s, or skips it for
 * scenarios 2 and 5, and asks StudyRoomSceneManager to open content for ScenarioNum. 0.1 s later,
 * BackToPrevPosition restores the pose, shows the tooltip again and clears the flags so the book
 * can be used again.
 */
namespace VRTK.Examples
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using VRTK;
    using UnityEngine.UI;

    public class Book_Scenario2_ActionScript : VRTK_InteractableObject
    {
        /// <summary>
        /// 1-based scenario index. It selects the label entry, the tooltip child name and the
        /// content that gets opened.
        /// </summary>
        public int ScenarioNum;
        public bool GrabbedAndReleased;
        public bool GrabbingNow;
        /// <summary>
        /// Set by StartUsing and cleared by BackToPrevPosition. While it is true and BookIsOpened
        /// is false, Update drives the opening.
        /// </summary>
        public bool UsedOnce;

        public GameObject VRSceneManager;
        public GameObject StudyingObject;

        // Private variables to store our starting position and where we actually want to move
        private Vector3 prevPosition;
        private Quaternion prevRotation;
        private Vector3 upperPosition;
        private Vector3 nextRotation;
        public GameObject CameraEye;
        private float journeyLength, journeyLength2;
        private float moveStartTime;
        private List<string> ScenarioTheme = new List<string>();

        /// <summary>
        /// Stays true from the moment the content opens until BackToPrevPosition runs 0.1 s later,
        /// which keeps Update from opening the content a second time in between.
        /// </summary>
        public bool BookIsOpened;
        public GameObject Tooltips;
        public TextReader TR;
        public Animator OpeningAnimator;
        /// <summary>
        /// Makes the Open trigger fire only once per use; BackToPrevPosition resets it.
        /// </summary>
        private bool AniStarted;

        private float aniTime;
        private float OpeningLimit = 0.05f;

        public override void StartUsing(VRTK_InteractUse usingObject)
		{
			base.StartUsing(usingObject);

            VRSceneManager.GetComponent<StudyRoomSceneManager>().PlayUISound("StepUp");

            // StudyingObject is hidden here at the start of use and hidden again when the content
            // opens.
            StudyingObject.SetActive(false);
            // This pose is what BackToPrevPosition restores after the content opens.
            prevPosition = transform.position;
            prevRotation = transform.localRotation;

            upperPosition = new Vector3(transform.position.x, CameraEye.transform.position.y, transform.position.z);
            journeyLength = Vector3.Distance(transform.position, CameraEye.transform.position);
            moveStartTime = Time.time;

            UsedOnce = true;

            //////튤팁 지우고
            Tooltips.transform.Find("Scenario" + ScenarioNum.ToString() + "Study").gameObject.SetActive(false);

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
            LoadText();
            ArrangeUI();

            Debug.Log("Start!!!");

        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        private void LoadText()
        {
            string defaultTextPath = Application.dataPath + "/Resources/Texts/";
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                TR.ReadFile(defaultTextPath + "MainMenu/ScenarioName.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ScenarioTheme.Add(TR.resultListString[i]);
                    Debug.Log("ScenarioTheme " + i + " = " + ScenarioTheme[i]);
                }
            }
            else
            {
                TR.ReadFile(defaultTextPath + "MainMenu/ScenarioName_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ScenarioTheme.Add(TR.resultListString[i]);
                    Debug.Log("ScenarioTheme " + i + " = " + ScenarioTheme[i]);
                }
            }

        }

        private void ArrangeUI()
        {
            // ScenarioNum is 1-based, so ScenarioNum 3 shows ScenarioTheme[2]. Start runs LoadText
            // first so the list is filled before this lookup.
            transform.Find("File_New").Find("Canvas").Find("Text").GetComponent<Text>().text = ScenarioTheme[ScenarioNum - 1];
        }


        protected override void Update()
        {
            base.Update();

            if(UsedOnce && !BookIsOpened)//책 열림
            {
                // Scenarios 2 and 5 open their content on the first Update after use, with no
                // animation.
                if (ScenarioNum != 2 && ScenarioNum != 5)//시나리오 2번과 5번은 안열림
                {
                    if (!AniStarted)
                    {
                        AniStarted = true;
                        OpeningAnimator.SetTrigger("Open");
                    }

                    aniTime += Time.deltaTime;
                    // Example: at 90 frames per second, aniTime passes 1.5 on about frame 136, and
                    // the content opens then.
                    if (aniTime > 1.5f)
                    {
                        aniTime = 0;
                        BookIsOpened = true;
                        // This is invoked by its string name, so renaming BackToPrevPosition stops
                        // the reset without a compile error.
                        Invoke("BackToPrevPosition", 0.1f);
                        StudyingObject.SetActive(false);
                        VRSceneManager.GetComponent<StudyRoomSceneManager>().OpenStudyContent(ScenarioNum);
                    }
                }
                else
                {
                    BookIsOpened = true;
                    Invoke("BackToPrevPosition", 0.1f);
                    StudyingObject.SetActive(false);
                    VRSceneManager.GetComponent<StudyRoomSceneManager>().OpenStudyContent(ScenarioNum);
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
            // Set on the first release and never cleared in this class.
            GrabbedAndReleased = true;
            base.Ungrabbed(previousGrabbingObject);
        }

        // 원하는 위치로 보내기.
        private void moveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation)
        {

            // Distance moved = time * speed.
            float speed = 0.5f;
            // Example: with speed 0.5 and JourLength 2, the fraction is 0.25 after 1 s and 1 after
            // 4 s. Lerp clamps at 1, so afterwards the object stays at NexPosition and
            // NexRotation.
            float distCovered = (Time.time - startingTime) * speed;

            // Fraction of journey completed = current distance divided by total distance.
            float fractionOfJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fractionOfJourney);
            transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fractionOfJourney);
        }
        // 원하는 위치로 보내기.
        private void rotateToUpperPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation)
        {

            // Distance moved = time * speed.
            float speed = 1f;
            // Works the same way as moveToCertainPlace but at speed 1, so with JourLength 2 the
            // move finishes after 2 s.
            float distCovered = (Time.time - startingTime) * speed;

            // Fraction of journey completed = current distance divided by total distance.
            float fractionOfJourney = distCovered / JourLength;
            transform.position = Vector3.Lerp(currPosition, NexPosition, fractionOfJourney);
            transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fractionOfJourney);
        }

        private void BackToPrevPosition()
        {
            Debug.Log("BackToPrevPosition");
            transform.position = prevPosition;
            transform.localRotation = prevRotation;
            // Re-enables the first collider found on this object or its children so the book can
            // take input again.
            GetComponentInChildren<Collider>().enabled = true;
            UsedOnce = false;
            BookIsOpened = false;

            ////////////튤팁 다시 보이기
            Tooltips.transform.Find("Scenario" + ScenarioNum.ToString() + "Study").gameObject.SetActive(true);

            AniStarted = false;
            aniTime = 0;
        }
    }
}
