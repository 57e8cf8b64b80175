/*
 * Runs a two-question multiple-choice quiz on a world-space menu placed in front of the headset
 * camera. Enabling the component does three things: it loads question and answer text, result
 * sprites and narration clips in Korean or English according to the isKorean preference, fills the
 * menu for question 1, and plays its narration. Disabling the component puts the controllers back
 * on their normal layer and stops narration. GetUserAnswer checks a pick against Answers and shows
 * a success or failure panel. It then uses delayed Invoke calls to retry the same question, move
 * on to question 2, or, once question 2 is right, record the scenario as finished and return to
 * the study room. QuizIndex is the shared state that tells the answer, retry and layout methods
 * which question is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Scenario1QuizManager : MonoBehaviour
{
    public GameObject EyeCamera, PointerCanvas, ControllerLeft, ControllerRight, HideWhenMenuOpened, VRSceneManager, FollowingMenu;
    /// <summary>
    /// Metres in front of EyeCamera at which SetUpGuidePositionAndRotation places the menu.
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
    /// Filled by LoadText. Elements 0 and 1 of the question list are the two questions, and each
    /// answer list needs at least four lines because ArrangeUI reads indexes 0 to 3.
    /// </summary>
    private List<string> QuizQuestionText = new List<string>() { };
    private List<string> Quiz1AnswerText = new List<string>() { };
    private List<string> Quiz2AnswerText = new List<string>() { };

    /// <summary>
    /// In each result list, index 0 is the success image and index 1 the failure image.
    /// QuizBGSprite holds one background, which is used for both questions.
    /// </summary>
    private List<Sprite> Quiz1ResultMsgSprite = new List<Sprite>() { };
    private List<Sprite> Quiz2ResultMsgSprite = new List<Sprite>() { };
    private List<Sprite> QuizBGSprite = new List<Sprite>() { };

    /// <summary>
    /// Index 0 is question 1's narration and index 1 is question 2's.
    /// </summary>
    private List<AudioClip> QuizNarr = new List<AudioClip>() { };

    /// <summary>
    /// Correct answer numbers for question 1 and question 2, compared directly with the ansNum
    /// passed to GetUserAnswer.
    /// </summary>
    private int[] Answers = new int[2] { 1, 4 };

    /// <summary>
    /// Which question is on screen, 1 or 2. It is set through ArrangeUI and read by GetUserAnswer
    /// and TryAgainToQuiz.
    /// </summary>
    public int QuizIndex = 0;
    public GameObject SteamVRLoadLevel;
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // Layer 5 is Unity's built-in UI layer. OnDisable undoes this by putting both controllers
        // back on layer 0, the Default layer.
        AppSingleton.Instance.RealMenuOpened = true;
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);
        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(false);
        }

        if (FollowingMenu)
        {
            FollowingMenu.SetActive(false);
        }

        // The three loaders must run before ArrangeUI and PlayNarration, because those index into
        // the lists the loaders fill. Each loader clears its lists first, so re-enabling the quiz
        // does not append duplicates.
        LoadText();
        LoadSprite();
        LoadAudio();

        ArrangeUI(1);
        // The menu is repositioned on every enable, so it appears in front of wherever the player
        // is looking at that moment.
        SetUpGuidePositionAndRotation();

        PlayNarration();
    }

    void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);

        if (PointerCanvas)
        {
            PointerCanvas.SetActive(false);
        }

        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(true);
        }

        // Stops the scene manager's narration, so a question clip does not keep playing after the
        // menu closes.
        StopNarration();
    }


    void LoadText()
    {
        // Text is read through TR from a file path under the data folder, not through
        // Resources.Load, so the files must exist at that path at runtime.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        QuizQuestionText.Clear();
        Quiz1AnswerText.Clear();
        Quiz2AnswerText.Clear();
        // Korean is chosen only when the isKorean key exists and equals 1. A missing key or any
        // other value falls through to the _En files.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("QuizQuestionText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Question.txt");
            // Each file's lines are copied out of TR.resultListString before the next ReadFile
            // call, so each of the three lists keeps its own file's lines.
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuizQuestionText.Add(TR.resultListString[i]);

                Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz1Answer.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz1AnswerText.Add(TR.resultListString[i]);

                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz2Answer.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz2AnswerText.Add(TR.resultListString[i]);

                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz2AnswerText[i]);
            }
        }
        else
        {
            Debug.Log("Practice2MSDSText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Question_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuizQuestionText.Add(TR.resultListString[i]);

                Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz1Answer_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz1AnswerText.Add(TR.resultListString[i]);

                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz2Answer_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz2AnswerText.Add(TR.resultListString[i]);

                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz2AnswerText[i]);
            }
        }
    }

    void LoadAudio()
    {
        QuizNarr.Clear();
        // Uses the same language rule as LoadText. Clips are added in question order, so index 0
        // belongs to question 1.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Quiz/SC1_QUI_1"));
            QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Quiz/SC1_QUI_2"));
        }
        else
        {
            QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Quiz/SC1_QUI_1_En"));
            QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Quiz/SC1_QUI_2_En"));
        }
    }

    void PlayNarration()
    {
        // Plays question 1's clip. Question 2's narration is started directly in ShowNextQuestion
        // and TryAgainToQuiz.
        VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayNarration(QuizNarr[0]);

    }
    void StopNarration()
    {
        VRSceneManager.GetComponent<PracticeScenario1Manager>().StopNarration();
    }

    void LoadSprite()
    {
        Quiz1ResultMsgSprite.Clear();
        Quiz2ResultMsgSprite.Clear();
        QuizBGSprite.Clear();
        // Uses the same language rule. Each result list is filled success first and failure
        // second, which matches the indexes GetUserAnswer reads.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)//kor
        {
            QuizBGSprite.Add(Resources.Load<Sprite>("QuizUI/QuizQ_BG"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_2"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));

            Quiz2ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O"));
            Quiz2ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
        }
        else//En
        {
            QuizBGSprite.Add(Resources.Load<Sprite>("QuizUI/QuizQ_BG_En"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_2_En"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));

            Quiz2ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
            Quiz2ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
        }
    }

    /// <summary>
    /// Target of the delayed Invoke in GetUserAnswer. Invoke finds methods by name, so renaming
    /// this would stop the move to question 2 without any compile error.
    /// </summary>
    private void ShowQuestion2()
    {
        ShowNextQuestion(2);
    }

    public void ShowNextQuestion(int step)
    {
        // Reverses what GetUserAnswer did when it showed the result. It brings back the question
        // panel and buttons and hides ResultMsg, then lays out question 2 and starts its
        // narration.
        transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);
        ArrangeUI(2);
        VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayNarration(QuizNarr[1]);
    }

    public void ArrangeUI(int step)
    {
        // QuizIndex is updated before the layout, so an answer given afterwards is checked against
        // this step. A step other than 1 or 2 only sets the index and the background.
        QuizIndex = step;
        QuizBG.GetComponent<Image>().sprite = QuizBGSprite[0];
        if (step == 1)
        {
            QuestionTextObj.GetComponent<Text>().text = QuizQuestionText[0];

            // Button labels are found by the path AnswerN/MenuBtn/Text under AnswerContainer, for
            // N from 1 to 4. If a child is missing, Find returns null and the label assignment
            // throws.
            for (int i = 0; i < 4; i++)
            {
                AnswerContainer.transform.Find("Answer" + (i + 1).ToString()).Find("MenuBtn").Find("Text").GetComponent<Text>().text = Quiz1AnswerText[i];
            }
        }
        else if (step == 2)
        {
            QuestionTextObj.GetComponent<Text>().text = QuizQuestionText[1];

            for (int i = 0; i < 4; i++)
            {
                AnswerContainer.transform.Find("Answer" + (i + 1).ToString()).Find("MenuBtn").Find("Text").GetComponent<Text>().text = Quiz2AnswerText[i];
            }
        }
    }

    void SetUpGuidePositionAndRotation()
    {

        // Worked example: with the camera at (0, 1.6, 0) pitched 30 degrees down, the forward
        // offset is about (0, -0.66, 1.14), so the menu lands at (0, 0.94, 1.14). The next line
        // then lifts it back to eye height, giving (0, 1.6, 1.14).
        transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        // Overwrites the LookAt result, keeping only the y and w components of the camera
        // rotation. The menu therefore turns with the camera about the vertical axis without
        // pitching or rolling.
        transform.rotation = new Quaternion(0f, EyeCamera.transform.rotation.y, 0f, EyeCamera.transform.rotation.w);
    }

    public void GetUserAnswer(int ansNum)
    {
        // The two checks are separate ifs, not else-if, yet a quiz-1 answer cannot fall into the
        // second block. QuizIndex only changes when ArrangeUI runs from the delayed ShowQuestion2.
        if (QuizIndex == 1)
        {
            if (ansNum == Answers[0])
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];
                VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("StepUp");

                // After the success panel has shown for 5 seconds, ShowQuestion2 restores the
                // question UI with question 2.
                Invoke("ShowQuestion2", 5f);
            }
            else
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);

                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];
                VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("QuizWrong");
                // A wrong answer waits 4 seconds, then TryAgainToQuiz shows the same question
                // again. The shown code sets no limit on attempts.
                Invoke("TryAgainToQuiz", 4f);
            }
        }

        if (QuizIndex == 2)
        {
            if (ansNum == Answers[1])
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz2ResultMsgSprite[0];
                VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("YouWin");

                // The save is read before one slot is set and written back. StudyScenarioNum is
                // 1-based here, so scenario 1 sets slot 0. This must happen before GoToStudyRoom
                // resets StudyScenarioNum to 0.
                ScenarioPrefManager.ReadScenarioSave();
                ScenarioPrefManager.PracticeScenarioFinishSave[(AppSingleton.Instance.StudyScenarioNum - 1)] = 1;
                ScenarioPrefManager.WriteScenarioSave();


                Invoke("GoToStudyRoom", 5f);
            }
            else
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz2ResultMsgSprite[1];
                VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("QuizWrong");
                Invoke("TryAgainToQuiz", 4f);
            }
        }
    }

    void TryAgainToQuiz()
    {
        transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);

        // Lays out again whichever question was answered wrongly and restarts that question's
        // narration.
        if (QuizIndex == 1)
        {
            ArrangeUI(1);
            PlayNarration();
        }
        else if (QuizIndex == 2)
        {
            ArrangeUI(2);
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayNarration(QuizNarr[1]);
        }
    }

    void GoToStudyRoom()
    {
        // StudyScenarioNum is cleared only after the finish flag has been saved using it. Both
        // singleton values are set before LevelSwitch changes the scene.
        AppSingleton.Instance.StudyScenarioNum = 0;
        AppSingleton.Instance.KindOfScenario = 2;
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();

    }

    private IEnumerator LoadHomeMenuScene()
    {
        // BeginFade(1) returns how long the fade takes. The coroutine waits that long, so HomeMenu
        // loads only once the screen has faded.
        float fadeTime = VRSceneManager.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("HomeMenu");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
