/*
 * Drives the scenario 3 quiz panel, which is placed in front of the eye camera whenever it is
 * enabled. Enabling it moves the controllers to layer 5, hides menu-sensitive objects, and loads
 * language-specific text, sprites and narration. It then lays out question 1 and plays narration
 * through the PracticeScenario3Manager on VRSceneManager. CheckMarkOnOff toggles the four Answers
 * entries, and GetUserAnswer compares them with RightAnswers. A correct answer saves completion
 * and returns to the study room after 5 s; a wrong one restores the quiz after 4 s. Disabling
 * reverses these changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.XR;
using Valve.VR;
using Valve.VR.InteractionSystem;

public class Scenario3QuizManager : MonoBehaviour
{
    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;

    public GameObject FollowingGuideUI;
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;

    /// <summary>
    /// Distance along the eye camera's forward direction at which SetUpGuidePositionAndRotation
    /// places the panel.
    /// </summary>
    private const float distanceFromCamera = 1.32f;
    private string defaultTextPath;


    public TextReader TR;
    public GameObject QuestionTextObj;

    public GameObject AnswerContainer;

    public GameObject QuizSuccessMsgImage;
    public GameObject QuizFailureMsgImage;
    public GameObject QuizBG;

    /// <summary>
    /// Which question is laid out; ArrangeUI sets it, and GetUserAnswer and TryAgainToQuiz branch
    /// on it.
    /// </summary>
    public int QuizIndex;

    public GameObject SteamVRLoadLevel;
    private List<string> QuizQuestionText = new List<string>();


    private List<string> Quiz1AnswerText = new List<string>();
    private List<string> Quiz2AnswerText = new List<string>();

    private List<Sprite> Quiz1ResultMsgSprite = new List<Sprite>();
    
    private List<Sprite> Quiz2ResultMsgSprite = new List<Sprite>();
    
    private List<Sprite> QuizBGSprite = new List<Sprite>();

    private List<AudioClip> QuizNarr = new List<AudioClip>();

    /// <summary>
    /// Expected check mark state: answers 1 and 3 checked, 2 and 4 unchecked. Answers holds the
    /// player's current toggles in the same order and starts all false.
    /// </summary>
    private bool[] RightAnswers = { true, false, true, false };
    private bool[] Answers = new bool[4];


    // Use this for initialization
    void Start()
    {

}    
    private void OnEnable()
    {       
        AppSingleton.Instance.RealMenuOpened = true;

        // Layer 5 is Unity's built-in UI layer; both controllers stay on it while the quiz is open
        // and return to layer 0 in OnDisable.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);


        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(false);
        }

        if (FollowingGuideUI)
        {
            FollowingGuideUI.SetActive(false);
        }


        // Order matters: ArrangeUI reads the lists just loaded, and PlayNarration plays
        // QuizNarr[0].
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI(1);
        SetUpGuidePositionAndRotation();
        PlayNarration();
    }

    private void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;

        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);

        // PointerCanvas is only hidden here; OnEnable does not show it.
        if (PointerCanvas)
        {
            PointerCanvas.SetActive(false);
        }

        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(true);
        }

        // Narration stops through the scenario manager's shared AudioSource, which also cuts off
        // any UI sound playing on it.
        StopNarration();
    }


    private void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        QuizQuestionText.Clear();        

        Quiz1AnswerText.Clear();
       
        Quiz2AnswerText.Clear();

        // Korean files are read only when isKorean exists and equals 1; otherwise the _En files
        // are used.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("QuizQuestionText LoadText Kor");
            // Question lines go into QuizQuestionText in file order, so entry 0 is question 1 and
            // entry 1 is question 2, as ArrangeUI reads them.
            TR.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Question.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuizQuestionText.Add(TR.resultListString[i]);
                Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
            }
            // Quiz1AnswerText needs at least four lines, one per answer slot.
            TR.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Quiz1Answer.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz1AnswerText.Add(TR.resultListString[i]);
                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
            }           
        }
        else
        {
            Debug.Log("Practice2MSDSText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Question_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuizQuestionText.Add(TR.resultListString[i]);
                Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
            }
            TR.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Quiz1Answer_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz1AnswerText.Add(TR.resultListString[i]);
                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
            }            
        }
    }


    private void LoadAudio()
    {
        QuizNarr.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuizNarr.Add((AudioClip)Resources.Load("Narration/Scenario3/Quiz/SC3_QUI_1"));
            QuizNarr.Add((AudioClip)Resources.Load("Narration/Scenario3/Quiz/SC3_QUI_2"));
        }
        else
        {
            QuizNarr.Add((AudioClip)Resources.Load("Narration/Scenario3/Quiz/SC3_QUI_1_En"));
            QuizNarr.Add((AudioClip)Resources.Load("Narration/Scenario3/Quiz/SC3_QUI_2_En"));
        }
    }

    private void LoadSprite()
    {
        Quiz1ResultMsgSprite.Clear();       

        QuizBGSprite.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // QuizBGSprite holds one entry, which is used as the background for both questions.
            QuizBGSprite.Add((Sprite)Resources.Load("QuizUI/QuizQ_BG", typeof(Sprite)));
            Quiz1ResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_O", typeof(Sprite)));
            Quiz1ResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_X", typeof(Sprite)));
        }
        else
        {
            QuizBGSprite.Add((Sprite)Resources.Load("QuizUI/QuizQ_BG_En", typeof(Sprite)));
            Quiz1ResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_O_En", typeof(Sprite)));
            Quiz1ResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_X_En", typeof(Sprite)));
        }
    }

    private void PlayNarration()
    {
        // Always plays the first quiz clip; the manager stops whatever its AudioSource was playing
        // first.
        VRSceneManager.GetComponent<PracticeScenario3Manager>().PlayNarration(QuizNarr[0]);
    }

    private void StopNarration()
    {
        VRSceneManager.GetComponent<PracticeScenario3Manager>().StopNarration();
    }

    private void ShowQuestion2()
    {
        ShowNextQuestion(2);
    }

    /// <summary>
    /// Restores the panels hidden by a result message and lays out question 2 for any step value.
    /// </summary>
    public void ShowNextQuestion(int step)
    {
        VRSceneManager.GetComponent<PracticeScenario3Manager>().PlayUISound("StepUp");
       
        transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);
        ArrangeUI(2);       
    }


    public void ArrangeUI(int step)
    {
        QuizIndex = step;        
       // Fails with an index error if LoadSprite has not run, because the sprite list would be
       // empty.
       QuizBG.GetComponent<Image>().sprite = QuizBGSprite[0];
        if (step == 1)
        {
            QuestionTextObj.GetComponent<Text>().text = QuizQuestionText[0];
            // Each slot is found by name, Answer1 to Answer4 under AnswerContainer, and its
            // CheckMark button gets a highlighted sprite loaded from Resources.
            for (int i = 0; i < 4; i++)
            {
                AnswerContainer.transform.Find("Answer" + (i + 1).ToString()).Find("MenuBtn").Find("Text").GetComponent<Text>().text = Quiz1AnswerText[i];
                Sprite sp = (Sprite)Resources.Load("CheckMarkUI/Btn_CheckOff_over", typeof(Sprite));
                SpriteState newSs = new SpriteState();
                newSs.highlightedSprite = sp;
                AnswerContainer.transform.Find("Answer" + (i + 1).ToString()).Find("CheckMark").GetComponent<Button>().spriteState = newSs;
            }
        }
        else if (step == 2)
        {
            // Question 2 reads QuizQuestionText[1] and four entries of Quiz2AnswerText.
            QuestionTextObj.GetComponent<Text>().text = QuizQuestionText[1];
            for (int i = 0; i < 4; i++)
            {
                AnswerContainer.transform.Find("Answer" + (i + 1).ToString()).Find("MenuBtn").Find("Text").GetComponent<Text>().text = Quiz2AnswerText[i];
            }
        }
    }

    private void SetUpGuidePositionAndRotation()
    {
        // Example: with the camera at height 1.6 looking 30° downward, the point 1.32 ahead sits
        // at about 0.94. The next line lifts it back to 1.6, leaving it about 1.14 ahead
        // horizontally.
        transform.position = EyeCamera.transform.position + (EyeCamera.transform.forward * distanceFromCamera);
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);
        transform.LookAt(transform.position + (EyeCamera.transform.rotation * Vector3.forward),
            EyeCamera.transform.rotation * Vector3.up);
        // Replaces the LookAt result with a quaternion built only from the y and w components of
        // the camera rotation, with x and z set to zero.
        transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }


    /// <summary>
    /// Toggles Answers[ansNum - 1] and shows or hides that slot's CheckMark child to match. Values
    /// outside 1 to 4 change nothing but still play the click sound.
    /// </summary>
    public void CheckMarkOnOff(int ansNum)
    {
        if (ansNum == 1)
        {
            if (!Answers[0])
            {
                Answers[0] = true;
                AnswerContainer.transform.Find("Answer1").Find("CheckMark").gameObject.SetActive(true);
            }
            else
            {
                Answers[0] = false;
                AnswerContainer.transform.Find("Answer1").Find("CheckMark").gameObject.SetActive(false);
            }
        }

        if (ansNum == 2)
        {
            if (!Answers[1])
            {
                Answers[1] = true;
                AnswerContainer.transform.Find("Answer2").Find("CheckMark").gameObject.SetActive(true);
            }
            else
            {
                Answers[1] = false;
                AnswerContainer.transform.Find("Answer2").Find("CheckMark").gameObject.SetActive(false);
            }
        }

        if (ansNum == 3)
        {
            if (!Answers[2])
            {
                Answers[2] = true;
                AnswerContainer.transform.Find("Answer3").Find("CheckMark").gameObject.SetActive(true);
            }
            else
            {
                Answers[2] = false;
                AnswerContainer.transform.Find("Answer3").Find("CheckMark").gameObject.SetActive(false);
            }
        }

        if (ansNum == 4)
        {
            if (!Answers[3])
            {
                Answers[3] = true;
                AnswerContainer.transform.Find("Answer4").Find("CheckMark").gameObject.SetActive(true);
            }
            else
            {
                Answers[3] = false;
                AnswerContainer.transform.Find("Answer4").Find("CheckMark").gameObject.SetActive(false);
            }
        }
        VRSceneManager.GetComponent<PracticeScenario3Manager>().PlayUISound("CheckBtnOnOff");
    }

    /// <summary>
    /// True only when all four toggles equal RightAnswers. Example: checking 1 and 3 passes, while
    /// checking 1, 3 and 4 fails because Answers[3] is true.
    /// </summary>
    public bool CheckRightAnswer()
    {
        bool tf = false;
        if (Answers[0] == RightAnswers[0] &&
            Answers[1] == RightAnswers[1] &&
            Answers[2] == RightAnswers[2] &&
            Answers[3] == RightAnswers[3])
        {
            tf = true;
        }
        return tf;
    }

    public void GetUserAnswer(int ansNum)
    {       

        // Only QuizIndex 1 has an outcome here; for any other index the call does nothing.
        if (QuizIndex == 1 && CheckRightAnswer())
        {            
            // Hides the question and buttons, then shows the success message with the language's
            // Quiz_O sprite.
            transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
            transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
            transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
            transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
            transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);
            QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];

            VRSceneManager.GetComponent<PracticeScenario3Manager>().PlayUISound("YouWin");

            // Reads the save, sets this scenario's flag, then writes it back. The slot is
            // StudyScenarioNum - 1, so StudyScenarioNum 3 marks index 2.
            ScenarioPrefManager.ReadScenarioSave();
            ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
            ScenarioPrefManager.WriteScenarioSave();

            Invoke("GoToStudyRoom", 5.0f);
        }
        else if (QuizIndex == 1 && !CheckRightAnswer())
        {
            transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
            transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
            transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
            transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
            transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
            QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];

            VRSceneManager.GetComponent<PracticeScenario3Manager>().PlayUISound("QuizWrong");

            // Answers and the check marks are not cleared before the retry, so earlier selections
            // carry over.
            Invoke("TryAgainToQuiz", 4.0f);
        }
    }


    private void TryAgainToQuiz()
    {
        transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);
        // Only question 1 replays its narration on retry.
        if (QuizIndex == 1)
        {
            ArrangeUI(1);
            PlayNarration();
        }
        else if (QuizIndex == 2)
        {
            ArrangeUI(2);
        }
    }

    private void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    private void GoToStudyRoom()
    {
        StopNarration();
        // Clears the scenario number and sets the kind to 2 before LevelSwitch loads the study
        // room.
        AppSingleton.Instance.StudyScenarioNum = 0;
        AppSingleton.Instance.KindOfScenario = 2;
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();
    }

    IEnumerator LoadHomeMenuScene()
    {
        // Waits for the fade time returned by BeginFade on VRSceneManager's Fading component, then
        // loads the HomeMenu scene.
        float fadeTime = VRSceneManager.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
