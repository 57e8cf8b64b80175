/*
 * Runs a one-question multiple-choice quiz panel for five practice scenes, choosing question text,
 * narration, visible answer count and correct answer by the active scene's name. Enabling the
 * object loads text, sprites and narration for the language flag stored in PlayerPrefs, fills the
 * question and answer labels, places the panel in front of the eye camera and starts narration
 * through the scene's manager component on VRSceneManager. GetUserAnswer compares a chosen number
 * with that scene's AnswerForScenario value and shows a success or failure message. Success
 * records completion in ScenarioPrefManager and leaves for the study room after five seconds,
 * while failure restores the panel after four. Disabling the object puts controller layers and
 * hidden objects back and stops narration.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects a child named Menu holding BackgroundPanel, BotMenu and ResultMsg/Container with
/// SuccessMsg and FailureMsg. Transform.Find returns null for a name it cannot match, so renaming
/// any of these children makes the SetActive calls below throw NullReferenceException.
/// </summary>
public class Scenario5QuizManager : MonoBehaviour
{
    /// <summary>
    /// Pose source for placing the panel; only its transform is read, once per enable.
    /// </summary>
    public GameObject EyeCamera;
    /// <summary>
    /// Only switched off here, in OnDisable; nothing in this class switches it on.
    /// </summary>
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    /// <summary>
    /// Hidden in OnEnable; OnDisable does not show it again.
    /// </summary>
    public GameObject FollowingGuideUI;

    /// <summary>
    /// Hidden while the quiz is enabled and shown again in OnDisable, so the pair of handlers must
    /// stay balanced.
    /// </summary>
    public GameObject HideWhenMenuOpened;
    /// <summary>
    /// Must carry the PracticeScenarioNManager component whose number matches the active scene,
    /// because narration, stop and UI sound calls fetch that type with GetComponent.
    /// </summary>
    public GameObject VRSceneManager;

    /// <summary>
    /// Distance in world units along the camera's forward direction, measured before the panel's
    /// height is reset to eye level.
    /// </summary>
    private const float distanceFromCamera = 1.32f;

    /// <summary>
    /// Rebuilt on each LoadText call from Application.dataPath, so every quiz text file is read by
    /// file path rather than through Resources.Load.
    /// </summary>
    private string defaultTextPath;

    public TextReader TR;
    /// <summary>
    /// Filled by LoadText; entry 0 is the question that step 1 shows.
    /// </summary>
    private List<string> QuizQuestionText = new List<string>();
    /// <summary>
    /// Entry i becomes the label of button Answer(i+1) when step 1 is arranged.
    /// </summary>
    private List<string> Quiz1AnswerText = new List<string>();
    private List<string> Quiz2AnswerText = new List<string>();

    private bool[] RightAnswers = {true, false, true, false};
    private bool[] Answers = new bool[4];

    public GameObject QuestionTextObj;
    public GameObject AnswerContainer;
    /// <summary>
    /// Order is significant: LoadSprite adds the success sprite first (index 0) and the failure
    /// sprite second (index 1).
    /// </summary>
    private List<Sprite> Quiz1ResultMsgSprite = new List<Sprite>();
    private List<Sprite> Quiz2ResultMsgSprite = new List<Sprite>();
    public GameObject QuizSuccessMsgImage;
    public GameObject QuizFailureMsgImage;

    /// <summary>
    /// Holds a single background sprite, read at index 0 by ArrangeUI.
    /// </summary>
    private List<Sprite> QuizBGSprite = new List<Sprite>();
    public GameObject QuizBG;
    /// <summary>
    /// Holds at most one clip, the scene's quiz narration, read at index 0 by PlayNarration.
    /// </summary>
    private List<AudioClip> QuizNarr = new List<AudioClip>();

    /// <summary>
    /// Set by ArrangeUI; GetUserAnswer reacts only while it is 1, and TryAgainToQuiz uses it to
    /// decide what to rebuild.
    /// </summary>
    public int QuizIndex;

    /// <summary>
    /// Must carry a LevelSwitch component, which performs both scene exits.
    /// </summary>
    public GameObject SteamVRLoadLevel;

    // Answer numbers for the scenario quizzes
    private int AnswerForScenario5 = 2;
    private int AnswerForScenario4 = 4;
    /// <summary>
    /// Each value must lie within the answer count that ArrangeUI shows for its scene: 3 buttons
    /// for Scenario6, 2 for Scenario7 and 4 otherwise. Scenario6's 2 and Scenario7's 1 therefore
    /// point at visible buttons.
    /// </summary>
    private int AnswerForScenario6 = 2;
    private int AnswerForScenario7 = 1;
    private int AnswerForScenario8 = 3;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Runs each time the panel is activated, so every reopening reloads all assets, repositions
    /// the panel in front of the current view and restarts narration.
    /// </summary>
    void OnEnable()
    {
        // The flag is set on the shared singleton and cleared again in OnDisable.
        AppSingleton.Instance.RealMenuOpened = true;
        // Layer 5 is Unity's built-in UI layer; OnDisable moves both controllers back to layer 0,
        // the Default layer.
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
        
        // Order matters: ArrangeUI indexes the text and sprite lists and PlayNarration indexes
        // QuizNarr, so all three loads must finish before those two calls.
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI(1);
        // Placement happens only here, and Update does nothing, so the panel stays where it was
        // put while the user moves.
        SetUpGuidePositionAndRotation();
        PlayNarration();
    }

    /// <summary>
    /// Reverses OnEnable: clears the menu flag, restores the controller layers, shows the hidden
    /// object and stops narration.
    /// </summary>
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
        StopNarration();
    }

    /// <summary>
    /// Clears the list and adds at most one clip, chosen by language and scene name. When the scene
    /// matches none of the five names the list stays empty.
    /// </summary>
    void LoadAudio()
    {
        QuizNarr.Clear();
        // When the isKorean key is absent or holds anything other than 1, the else branch loads
        // the clips with the _En suffix.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // ======================= Scenario 5 ========================
            if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
            {
                // Resources.Load returns null when no asset exists at the path, and that null is
                // still added as entry 0.
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Quiz/SC5_QUI_1"));
            }
            // ======================= Scenario 4 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Quiz/SC4_QUI_1"));
            }
            // ======================= Scenario 6 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Quiz/SC6_QUI_1"));
            }
            // ======================= Scenario 7 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Quiz/SC7_QUI_1"));
            }
            // ======================= Scenario 8 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Quiz/SC8_QUI_1"));
            }
        }

        else
        {
            // ======================= Scenario 5 ========================
            if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Quiz/SC5_QUI_1_En"));
            }
            // ======================= Scenario 4 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Quiz/SC4_QUI_1_En"));
            }
            // ======================= Scenario 6 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Quiz/SC6_QUI_1_En"));
            }
            // ======================= Scenario 7 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Quiz/SC7_QUI_1_En"));
            }
            // ======================= Scenario 8 ========================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Quiz/SC8_QUI_1_En"));
            }
        }
    }

    /// <summary>
    /// Sends QuizNarr[0] to the scene's own manager. An unmatched scene name does nothing, which
    /// also keeps an empty QuizNarr from being indexed.
    /// </summary>
    void PlayNarration()
    {
        // ====================== Scenario 5 ========================
        if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            // Requires LoadAudio to have run first; with an empty list this index throws
            // ArgumentOutOfRangeException.
            VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayNarration(QuizNarr[0]);
        }
        // ====================== Scenario 4 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().PlayNarration(QuizNarr[0]);
        }
        // ====================== Scenario 6 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().PlayNarration(QuizNarr[0]);
        }
        // ====================== Scenario 7 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().PlayNarration(QuizNarr[0]);
        }
        // ====================== Scenario 8 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().PlayNarration(QuizNarr[0]);
        }
    }

    /// <summary>
    /// Called from OnDisable and from GoToStudyRoom, so narration stops both when the panel closes
    /// and when the scene is left.
    /// </summary>
    void StopNarration()
    {
        // ====================== Scenario 5 ========================
        if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            VRSceneManager.GetComponent<PracticeScenario5Manager>().StopNarration();
        }
        // ====================== Scenario 4 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().StopNarration();
        }
        // ====================== Scenario 6 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().StopNarration();
        }
        // ====================== Scenario 7 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().StopNarration();
        }
        // ====================== Scenario 8 ========================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().StopNarration();
        }
    }

    /// <summary>
    /// Clears the three text lists, then for the matching scene and language reads a question file
    /// and an answer file, copying each result into its list in order.
    /// </summary>
    void LoadText()
    {
        defaultTextPath = Application.dataPath + "/" + "Resources/Texts/";
        // Clearing first matters because OnEnable calls this on every activation. Without it a
        // second opening would append a second copy of every line, although ArrangeUI would still
        // read the first.
        QuizQuestionText.Clear();
        Quiz1AnswerText.Clear();
        Quiz2AnswerText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // ===================== Scenario 5 =================
            if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
            {
                Debug.Log("QuizQuestionText LoadText Kor");
                // Both reads in a branch take their lines from the same TR.resultListString, so
                // each copy loop must finish before the next ReadFile call.
                TR.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Question.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    // Entries keep file order: the first entry read becomes QuizQuestionText[0],
                    // the text step 1 shows.
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Quiz1Answer.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    // Answer i is copied in order; for example the third entry read lands at index
                    // 2 and later labels button Answer3.
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }

            // ===================== Scenario 4 =================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                Debug.Log("QuizQuestionText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Question.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Quiz1Answer.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }

            // ===================== Scenario 6 =================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                Debug.Log("QuizQuestionText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Question.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Quiz1Answer.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }
            
            // ===================== Scenario 7 =================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                Debug.Log("QuizQuestionText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Question.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Quiz1Answer.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }

            // ===================== Scenario 8 =================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                Debug.Log("QuizQuestionText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Question.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Quiz1Answer.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }
        }

        else
        {
            // ================ Scenario 5 ==============
            if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
            {
                Debug.Log("Practice2MSDSText LoadText Kor");
                // The same two-file pattern as the branch above, reading the file names with the
                // _En suffix.
                TR.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Question_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Quiz1Answer_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }

            // ================= Scenario 4 =================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                Debug.Log("Practice2MSDSText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Question_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Quiz1Answer_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }

            // ================= Scenario 6 =================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                Debug.Log("Practice2MSDSText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Question_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Quiz1Answer_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }
            
            // ==================== Scenario 7 ==============
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                Debug.Log("Practice2MSDSText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Question_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Quiz1Answer_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }

            // =========================== Scenario 8 ==================
            else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                Debug.Log("Practice2MSDSText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Question_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    QuizQuestionText.Add(TR.resultListString[i]);
                    Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Quiz1Answer_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    Quiz1AnswerText.Add(TR.resultListString[i]);
                    Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
                }
            }
        }
    }

    /// <summary>
    /// Depends only on the language flag, not on the scene, so every scene shares the same
    /// background and result sprites.
    /// </summary>
    void LoadSprite()
    {
        Quiz1ResultMsgSprite.Clear();
        QuizBGSprite.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuizBGSprite.Add(Resources.Load<Sprite>("QuizUI/QuizQ_BG"));
            // Added before the failure sprite so that index 0 is success and index 1 is failure,
            // the indexes GetUserAnswer uses.
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
        }
        else
        {
            QuizBGSprite.Add(Resources.Load<Sprite>("QuizUI/QuizQ_BG_En"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
            Quiz1ResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
        }
    }

    /// <summary>
    /// Public entry point that fills the question and answer labels for a step and records the step
    /// in QuizIndex.
    /// </summary>
    public void ArrangeUI(int step)
    {
        QuizIndex = step;
        QuizBG.GetComponent<Image>().sprite = QuizBGSprite[0];
        // Scenes other than Scenario6 and Scenario7 show four answers; the buttons beyond AnsNum
        // keep whatever text they already had.
        int AnsNum = 4;

        if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            AnsNum = 3;
        }

        else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            AnsNum = 2;
        }

        // A step other than 1 or 2 only stores QuizIndex and sets the background; no labels
        // change.
        if (step == 1)
        {
            // Needs LoadText to have filled the list; if it is empty, for example in a scene
            // matching none of the five names, this index throws ArgumentOutOfRangeException.
            QuestionTextObj.GetComponent<Text>().text = QuizQuestionText[0];
            for(int i = 0; i < AnsNum; i++)
            {
                // Walks AnswerContainer/Answer(i+1)/MenuBtn/Text. For example, in
                // Practice_Scenario7 AnsNum is 2, so Answer1 and Answer2 receive
                // Quiz1AnswerText[0] and [1]; the answer file must supply at least AnsNum entries.
                AnswerContainer.transform.Find("Answer" + (i+1).ToString()).Find("MenuBtn").Find("Text").GetComponent<Text>().text = Quiz1AnswerText[i];
            }
        }

        else if (step == 2)
        {
            QuestionTextObj.GetComponent<Text>().text = QuizQuestionText[1];
            for(int i = 0; i < AnsNum; i++)
            {
                AnswerContainer.transform.Find("Answer" + (i+1).ToString()).Find("MenuBtn").Find("Text").GetComponent<Text>().text = Quiz2AnswerText[i];
            }
        }
    }

    /// <summary>
    /// Puts the panel ahead of the camera at eye height and turns it to face the same horizontal
    /// direction as the camera.
    /// </summary>
    void SetUpGuidePositionAndRotation()
    {
        // Example: with the camera at (0, 1.6, 0) looking 45 degrees down, forward is about (0,
        // -0.707, 0.707). The point 1.32 units ahead is about (0, 0.667, 0.933).
        transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        // Resetting y to the camera's height moves the example point to (0, 1.6, 0.933). Looking
        // up or down therefore shortens the horizontal distance, here to about 0.93, and never
        // changes the height.
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);
        // The rotation from LookAt is replaced on the next line, so only the position set above
        // survives from these first three steps.
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        // Builds the final rotation from only the camera rotation's y and w components, with x and
        // z set to zero, removing the camera's pitch and roll parts.
        transform.rotation = new Quaternion(0.0f, EyeCamera.transform.rotation.y, 0.0f, EyeCamera.transform.rotation.w);
    }

    /// <summary>
    /// Judges a chosen answer number against the active scene's AnswerForScenario value, but only
    /// while QuizIndex is 1; other QuizIndex values or unmatched scene names make the call do
    /// nothing.
    /// </summary>
    public void GetUserAnswer(int ansNum)
    {
        // ============== Scenario 5 Quiz =================
        if(SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            // Example: in Practice_Scenario5 a choice of 2 takes this success branch, while 1, 3
            // or 4 takes the failure branch below.
            if (QuizIndex == 1 && AnswerForScenario5 == ansNum)
            {
                // Hides the question panel and bottom menu and shows ResultMsg with only the
                // success child, so a second answer cannot be picked while the result is
                // displayed.
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                // Index 0 is the success sprite, set by LoadSprite.
                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];

                VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("YouWin");

                // The saved flags are read first, one entry is set, and the whole array is written
                // back.
                ScenarioPrefManager.ReadScenarioSave();
                // StudyScenarioNum is 1-based here; for example a value of 5 sets entry 4.
                // GoToStudyRoom later sets it to 0, so this write must happen before that call.
                ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
                ScenarioPrefManager.WriteScenarioSave();

                // Invoke looks the method up by its string name, so renaming GoToStudyRoom without
                // changing this string stops the scene change and reports no compile error.
                Invoke("GoToStudyRoom", 5.0f);
            }

            else if (QuizIndex == 1 && AnswerForScenario5 != ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
                // Index 1 is the failure sprite, set by LoadSprite.
                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];

                VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("QuizWrong");

                // After four seconds TryAgainToQuiz restores the question panel and replays
                // narration; the same string-name rule as GoToStudyRoom applies.
                Invoke("TryAgainToQuiz", 4.0f);
            }
        }
        // ============= Scenario 4 Quiz ===================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            // Same success and failure handling as Scenario 5, using the Scenario 4 manager; the
            // correct choice here is 4.
            if (QuizIndex == 1 && AnswerForScenario4 == ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];

                VRSceneManager.GetComponent<PracticeScenario4Manager>().PlayUISound("YouWin");

                ScenarioPrefManager.ReadScenarioSave();
                ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
                ScenarioPrefManager.WriteScenarioSave();

                Invoke("GoToStudyRoom", 5.0f);
            }

            else if (QuizIndex == 1 && AnswerForScenario4 != ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];

                VRSceneManager.GetComponent<PracticeScenario4Manager>().PlayUISound("QuizWrong");

                Invoke("TryAgainToQuiz", 4.0f);
            }
        }
        // =============== Scenario 6 =================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            // Scenario 6 shows three buttons and its correct choice is 2; the handling is
            // otherwise identical.
            if (QuizIndex == 1 && AnswerForScenario6 == ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];

                VRSceneManager.GetComponent<PracticeScenario6Manager>().PlayUISound("YouWin");

                ScenarioPrefManager.ReadScenarioSave();
                ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
                ScenarioPrefManager.WriteScenarioSave();

                Invoke("GoToStudyRoom", 5.0f);
            }

            else if (QuizIndex == 1 && AnswerForScenario6 != ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];

                VRSceneManager.GetComponent<PracticeScenario6Manager>().PlayUISound("QuizWrong");

                Invoke("TryAgainToQuiz", 4.0f);
            }
        }
        // ================= Scenario 7 =============
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            // Scenario 7 shows two buttons, so only choice 1 succeeds and choice 2 fails.
            if (QuizIndex == 1 && AnswerForScenario7 == ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];

                VRSceneManager.GetComponent<PracticeScenario7Manager>().PlayUISound("YouWin");

                ScenarioPrefManager.ReadScenarioSave();
                ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
                ScenarioPrefManager.WriteScenarioSave();

                Invoke("GoToStudyRoom", 5.0f);
            }

            else if (QuizIndex == 1 && AnswerForScenario7 != ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];

                VRSceneManager.GetComponent<PracticeScenario7Manager>().PlayUISound("QuizWrong");

                Invoke("TryAgainToQuiz", 4.0f);
            }
        }
        // =============== Scenario 8 ==================
        else if(SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            // Scenario 8 uses four buttons with choice 3 correct and the same handling as the
            // branches above.
            if (QuizIndex == 1 && AnswerForScenario8 == ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);

                QuizSuccessMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[0];

                VRSceneManager.GetComponent<PracticeScenario8Manager>().PlayUISound("YouWin");

                ScenarioPrefManager.ReadScenarioSave();
                ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
                ScenarioPrefManager.WriteScenarioSave();

                Invoke("GoToStudyRoom", 5.0f);
            }

            else if (QuizIndex == 1 && AnswerForScenario8 != ansNum)
            {
                transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
                transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
                QuizFailureMsgImage.GetComponent<Image>().sprite = Quiz1ResultMsgSprite[1];

                VRSceneManager.GetComponent<PracticeScenario8Manager>().PlayUISound("QuizWrong");

                Invoke("TryAgainToQuiz", 4.0f);
            }
        }
    }

    /// <summary>
    /// Reverses the result display from GetUserAnswer, then refills the labels for the current
    /// step. Step 1 also replays the question narration.
    /// </summary>
    void TryAgainToQuiz()
    {
        transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);
        if(QuizIndex == 1)
        {
            Debug.Log("TryAgainQuiz index 1");
            ArrangeUI(1);
            PlayNarration();
        }
        else if(QuizIndex == 2)
        {
            ArrangeUI(2);
        }
    }

    /// <summary>
    /// Delegates the exit to the LevelSwitch component on SteamVRLoadLevel.
    /// </summary>
    void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    /// <summary>
    /// Reached through the delayed Invoke after a correct answer; narration is stopped before the
    /// scene changes.
    /// </summary>
    void GoToStudyRoom()
    {
        StopNarration();

        // Reset only after GetUserAnswer has used StudyScenarioNum to pick the save entry.
        AppSingleton.Instance.StudyScenarioNum = 0;
        AppSingleton.Instance.KindOfScenario = 2;
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();
    }

    /// <summary>
    /// Coroutine that starts a fade, waits for the duration BeginFade returns, then loads the
    /// HomeMenu scene.
    /// </summary>
    IEnumerator LoadHomeMenuScene()
    {
        // Requires a Fading component on VRSceneManager; the returned value is used directly as
        // the wait in seconds.
        float fadeTime = VRSceneManager.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
