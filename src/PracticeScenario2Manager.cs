/*
 * Runs a VR practice scenario as a numbered step machine. Every frame, Update compares nowStep
 * with tobeStep: when tobeStep is one ahead it calls StepControl once to enter that step, and
 * otherwise it polls the condition that raises tobeStep. Start records the starting poses of the
 * MSDS, label and bottle, then loads text, sprites and narration in the language set by the
 * "isKorean" PlayerPrefs value. The Show and Play helpers read those lists at fixed indices. After
 * labeling, a success jumps to the quiz, and a failure loops through steps 7 and 8 back into step
 * 4.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VRTK.Examples;

/// <summary>
/// Scene references are assigned in the Inspector. Narration and UI sounds share the one
/// AudioSource on this GameObject, so starting either one stops whatever is playing.
/// </summary>
public class PracticeScenario2Manager : MonoBehaviour {

    /// <summary>
    /// StepControl increments this by one rather than assigning it, so it must be exactly one below
    /// the step being entered. MissionSuccessStep and GetBackToStep3 set it directly for jumps.
    /// </summary>
    public int nowStep;
    /// <summary>
    /// Conditions in Update raise this by one. A value one above nowStep makes Update call
    /// StepControl on the next frame.
    /// </summary>
    public int tobeStep;

    public GameObject CameraRig;
    public GameObject VRNormalHead;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;

    public GameObject MSDS;
    public GameObject GHS_Label;
    public GameObject ChemicalBottle;
    public GameObject MessageBox;
    public GameObject WhiteBoardText;

    public GameObject StatusExplainPanel;
    public GameObject FollowingUI;
    public GameObject FollowingGuideTextObj;

    public GameObject TooltipCollection;
    public GameObject BGMusicManager;

    /// <summary>
    /// GetResultOfLabelWorks compares this with the bottle script's AttachedLabelPage.
    /// </summary>
    const int RightLabelNum = 3;
    public bool missionSuccessOrNot;

    public GameObject Scenario2Quiz;
    public GameObject PointerCanvas;
    public GameObject HideWhenQuizShow;
    public GameObject UICameraEye;

    public GameObject Quiz1QuestionText;
    public GameObject Quiz1Answer1Text;
    public GameObject Quiz1Answer2Text;
    public GameObject Quiz1Answer3Text;
    public GameObject Quiz1Answer4Text;

    public GameObject QuizSuccessMsgImage;
    public GameObject QuizFailureMsgImage;


    /// <summary>
    /// Distance in world units along the UI camera's forward direction at which ShowQuiz places the
    /// quiz panel.
    /// </summary>
    const float distanceFromCamera = 1.32f;
    /// <summary>
    /// GetUserAnswer compares ansNum with this; any other number takes the retry path.
    /// </summary>
    const int Scenario2QuizRightAnswer = 3;

    public bool isKorean = true;

    /// <summary>
    /// Each entry is one line of its file. The helpers read fixed indices, so the files need enough
    /// lines: six for the guide and whiteboard files, three for tooltips, two for results, one
    /// question and four answers.
    /// </summary>
    private List<string> FollowingGuideText = new List<string>();
    private List<string> WhiteBoardGuide = new List<string>();
    private List<string> ResultMsgText = new List<string>();
    private List<string> ToolTipText = new List<string>();
    private List<string> QuizQuestionText = new List<string>();
    private List<string> Quiz1AnswerText = new List<string>();
    public string defaultTextPath;

    private List<Sprite> QuizResultMsgSprite = new List<Sprite>();
    private List<Sprite> QuizBGSprite = new List<Sprite>();
    public GameObject QuizBG;
    public List<Sprite> MSDSImageSprite = new List<Sprite>();
    public List<Sprite> GHSLabelImageSprite = new List<Sprite>();
    /// <summary>
    /// LoadSprite loads this many GHS page sprites, numbered from 01 in the resource names.
    /// </summary>
    private int GHSLabelPageNumber = 5;


    /// <summary>
    /// Filled by LoadAudio. PlayNarrationByStep, ShowQuiz, TryAgainToQuiz and GetResultOfLabelWorks
    /// pick clips by fixed index.
    /// </summary>
    private List<AudioClip> GuideNarr = new List<AudioClip>();
    private List<AudioClip> QuizNarr = new List<AudioClip>();
    private List<AudioClip> ResultNarr = new List<AudioClip>();

    /// <summary>
    /// Together these make ArrangeUI run every frame until one second has passed after enabling.
    /// OnEnable resets both.
    /// </summary>
    private bool UIArranged;
    private float UIArrangeTimer;

    public TextReader TR;

    /// <summary>
    /// Local poses recorded in Start so that GetBackToStep3 can put the three objects back where
    /// they began.
    /// </summary>
    private Vector3 MSDSLPos;
    private Vector3 GHSLPos;
    private Vector3 BottleLPos;

    private Quaternion MSDSLRot;
    private Quaternion GHSLRot;
    private Quaternion BottleLRot;

    public bool MSDSOpened;
    /// <summary>
    /// Set by NitricAcidMSDSBookClosed and cleared when step 1 is entered; step 3 waits for it.
    /// </summary>
    private bool MSDSBookClosed;

    public GameObject MSDSBookUI;
    public GameObject MainMenuUI;
    public GameObject SteamVRLoadLevel;

    public GameObject MSDSMark;
    public GameObject GHSMark;

    // Use this for initialization
    void Start () {
        // Starting one behind tobeStep makes the first Update enter step 1.
        nowStep = 0;
        tobeStep = 1;

        // Poses are captured before the player can move the objects, because GetBackToStep3
        // restores exactly these values.
        SaveObjectLocAndRot();

        BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();
        // Text must be loaded before the first Update, because ArrangeUI there reads ToolTipText
        // by index.
        LoadText();
        LoadSprite();
        LoadAudio();
    }

    private void SaveObjectLocAndRot()
    {
        MSDSLPos = MSDS.transform.localPosition;
        GHSLPos = GHS_Label.transform.localPosition;
        BottleLPos = ChemicalBottle.transform.localPosition;

        MSDSLRot = MSDS.transform.localRotation;
        GHSLRot = GHS_Label.transform.localRotation;
        BottleLRot = ChemicalBottle.transform.localRotation;
    }

    private void OnEnable()
    {
        // Other code reads these through AppSingleton. GetUserAnswer uses StudyScenarioNum - 1,
        // here 1, as the save slot, and GoToStudyRoom overwrites both values.
        AppSingleton.Instance.KindOfScenario = 3;
        AppSingleton.Instance.StudyScenarioNum = 2;
        // Re-enabling the component repeats the one-second tooltip pass.
        UIArranged = false;
        UIArrangeTimer = 0f;
    }

    private void LoadAudio()
    {
        
        GuideNarr.Clear();
        QuizNarr.Clear();
        ResultNarr.Clear();

        // Korean assets are used only when the key exists and equals 1. A missing key or any other
        // value selects the _En files.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Names run from SC2_GUI_1 to SC2_GUI_9, because the index is shifted by one to match
            // files numbered from 1.
            for (int i = 0; i < 9; i++)
            {
                string FileName = "SC2_GUI_" + (i + 1).ToString();
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Guide/" + FileName));
            }
            for (int i = 0; i < 1; i++)
            {
                string FileName = "SC2_QUI_" + (i + 1).ToString();
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Quiz/" + FileName));
            }
            for (int i = 0; i < 2; i++)
            {
                string FileName = "SC2_RES_" + (i + 1).ToString();
                ResultNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Result/" + FileName));
            }
        }

        else
        {
            // Same counts and folders as the Korean branch with _En appended; for example, i = 1
            // in the result loop gives SC2_RES_2_En.
            for (int i = 0; i < 9; i++)
            {
                string FileName = "SC2_GUI_" + (i + 1).ToString() + "_En";
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Guide/" + FileName));
            }
            for (int i = 0; i < 1; i++)
            {
                string FileName = "SC2_QUI_" + (i + 1).ToString() + "_En";
                QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Quiz/" + FileName));
            }
            for (int i = 0; i < 2; i++)
            {
                string FileName = "SC2_RES_" + (i + 1).ToString() + "_En";
                ResultNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Result/" + FileName));
            }
        }
    }

    private void LoadSprite()
    {
        // Clearing first keeps ChangeLanguage from appending a second set. It also replaces any
        // sprites assigned to the two public lists in the Inspector.
        QuizResultMsgSprite.Clear();
        GHSLabelImageSprite.Clear();
        MSDSImageSprite.Clear();
        QuizBGSprite.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuizBGSprite.Add(Resources.Load<Sprite>("QuizUI/QuizQ_BG"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
            // With the literal 0 prefix, i = 0 gives SN2_GHS_Label_01, so names have two digits
            // only while GHSLabelPageNumber stays below 10.
            for (int i = 0; i < GHSLabelPageNumber; i++)
            {
                GHSLabelImageSprite.Add(Resources.Load<Sprite>("Scenario2/GHS_Page/SN2_GHS_Label_0" + (i + 1).ToString()));
            }
            MSDSImageSprite.Add(Resources.Load<Sprite>("Scenario2/MSDS_Page/Test_MSDS"));
        }
        else
        {
            // Only the quiz background and result sprites change with language; the GHS and MSDS
            // sprites are the same in both branches.
            QuizBGSprite.Add(Resources.Load<Sprite>("QuizUI/QuizQ_BG_En"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
            for (int i = 0; i < GHSLabelPageNumber; i++)
            {
                GHSLabelImageSprite.Add(Resources.Load<Sprite>("Scenario2/GHS_Page/SN2_GHS_Label_0" + (i + 1).ToString()));
            }
            MSDSImageSprite.Add(Resources.Load<Sprite>("Scenario2/MSDS_Page/Test_MSDS"));
        }
    }

    private void LoadText()
    {
        // Files are read by path from disk under Application.dataPath, not through Resources.Load,
        // so they must exist at this location when the game runs.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        FollowingGuideText.Clear();
        WhiteBoardGuide.Clear();
        ResultMsgText.Clear();
        ToolTipText.Clear();
        QuizQuestionText.Clear();
        Quiz1AnswerText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {    
            // Each ReadFile call is followed at once by a copy of TR.resultListString. That way
            // each list holds the file read just before it, in line order.
            TR.ReadFile(defaultTextPath + "Scenario2/Practice/Practice2FollowingGuide.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Practice/WhiteBoardGuide.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                WhiteBoardGuide.Add(TR.resultListString[i]);
                Debug.Log("WhiteBoardGuide " + i + " = " + WhiteBoardGuide[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Practice/ResultMsgText.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ResultMsgText.Add(TR.resultListString[i]);
                Debug.Log("ResultMsgText " + i + " = " + ResultMsgText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Practice/ToolTipText.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Quiz/Question.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuizQuestionText.Add(TR.resultListString[i]);
                Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Quiz/Question1Answer.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz1AnswerText.Add(TR.resultListString[i]);
                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
            }
        }

        else
        {           
            // The English branch reads the same six files with an _En suffix into the same lists.
            TR.ReadFile(defaultTextPath + "Scenario2/Practice/Practice2FollowingGuide_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Practice/WhiteBoardGuide_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                WhiteBoardGuide.Add(TR.resultListString[i]);
                Debug.Log("WhiteBoardGuide_En" + i + " = " + WhiteBoardGuide[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Practice/ResultMsgText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ResultMsgText.Add(TR.resultListString[i]);
                Debug.Log("ResultMsgText_En " + i + " = " + ResultMsgText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Practice/ToolTipText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Quiz/Question_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuizQuestionText.Add(TR.resultListString[i]);
                Debug.Log("QuizQuestionText " + i + " = " + QuizQuestionText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario2/Quiz/Question1Answer_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                Quiz1AnswerText.Add(TR.resultListString[i]);
                Debug.Log("Quiz1AnswerText " + i + " = " + Quiz1AnswerText[i]);
            }
        }
        
    }


    private void ArrangeUI()
    {
        if (TooltipCollection.transform.Find("MSDSTooltip"))
        {
            TooltipCollection.transform.Find("MSDSTooltip").transform.Find("TooltipCanvas").transform.Find("UITextFront").GetComponent<Text>().text = ToolTipText[0];
            TooltipCollection.transform.Find("MSDSTooltip").transform.Find("TooltipCanvas").transform.Find("UITextReverse").GetComponent<Text>().text = ToolTipText[0];
        }

        if(TooltipCollection.transform.Find("GHSLabelTooltip"))
        {
            TooltipCollection.transform.Find("GHSLabelTooltip").transform.Find("TooltipCanvas").transform.Find("UITextFront").GetComponent<Text>().text = ToolTipText[1];
            TooltipCollection.transform.Find("GHSLabelTooltip").transform.Find("TooltipCanvas").transform.Find("UITextReverse").GetComponent<Text>().text = ToolTipText[1];
        }

        if (TooltipCollection.transform.Find("ChemicalBottleTooltip"))
        {
            TooltipCollection.transform.Find("ChemicalBottleTooltip").transform.Find("TooltipCanvas").transform.Find("UITextFront").GetComponent<Text>().text = ToolTipText[2];
            TooltipCollection.transform.Find("ChemicalBottleTooltip").transform.Find("TooltipCanvas").transform.Find("UITextReverse").GetComponent<Text>().text = ToolTipText[2];
        }
    }

void Update () {

        // This pass runs in the same frame as the step chain below. It stops once the accumulated
        // time reaches 1.0 second.
        if (!UIArranged)
        {
            UIArrangeTimer += Time.deltaTime;
            ArrangeUI();

            if (UIArrangeTimer >= 1.0f)
            {
                UIArranged = true;
            }
        }

        //First time come in(Gear,Guide)
        if (tobeStep == 1 && nowStep == 0)
        {
            ArrangeUI();
            // StepControl raises nowStep to 1, so this branch runs only on the first frame.
            StepControl(1);
        }

        //Step2
        //Go to MSDS
        else if(tobeStep == 1 && nowStep == 1)
        {
            // Step 1 ends only when the status panel and the main menu are both inactive.
            if (!StatusExplainPanel.activeSelf && !MainMenuUI.activeSelf)
            {
                Debug.Log("Status is not opened");
                tobeStep += 1;
            }
        }

        else if(tobeStep == 2 && nowStep == 1)
        {
            StepControl(2);
        }

        //To step 3
        else if(tobeStep == 2 && nowStep == 2)
        {
            // The test is inclusive: at 1.1 units this passes, at exactly 1.2 it passes, and at
            // 1.3 it keeps waiting.
            if(checkIfTwoObjectAreInRange(MSDS, VRNormalHead, 1.2f))
            {
                tobeStep++;
            }
        }

        else if(tobeStep == 3 && nowStep == 2)
        {
            StepControl(3);
        }

        else if(tobeStep == 3 && nowStep == 3) {
            // Set from outside through NitricAcidMSDSBookClosed and polled every frame until then.
            if (MSDSBookClosed)
            {
                tobeStep += 1;
            }

        }

        //To step 4
        else if(tobeStep == 4 && nowStep == 3)
        {
            StepControl(4);
        }

        else if(tobeStep == 4 && nowStep == 4)
        {
            //If player grabbing a Label
            if (GHS_Label.GetComponent<VRTK.Examples.GHSLabelActionScript>().GrabbingNow == true)
            {
                // Each object loses its highlight as soon as it is grabbed, independently of the
                // other.
                GHS_Label.GetComponent<HighlightingObject>().UnHighlightColor();
            }

            if(ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().GrabbingNow == true)
            {
                ChemicalBottle.GetComponent<HighlightingObject>().UnHighlightColor();
            }

            // Advances only when both objects are held in the same frame; holding just one keeps
            // step 4 waiting.
            if (GHS_Label.GetComponent<VRTK.Examples.GHSLabelActionScript>().GrabbingNow == true && ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().GrabbingNow)
            {
                //try to hand the bottle and Label at once.
                tobeStep += 1;
            }
        }

        //To step 5
        else if (tobeStep == 5 && nowStep == 4)
        {
            StepControl(5);
        }

        else if (tobeStep == 5 && nowStep == 5)
        {
            //VRTK detect
            if (ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().BottleLabelChanged == true)
            {
                // The bottle script reports that a label was applied; which page it was is judged
                // when step 6 is entered.
                tobeStep += 1;
            }
        }


        //To step 6
        else if (tobeStep == 6 && nowStep == 5)
        {
            // Entering step 6 judges the result. No condition follows, because the Invoke in
            // GetResultOfLabelWorks moves on after 5 seconds.
            StepControl(6);
        }

        else if(tobeStep == 6 && nowStep == 6)
        {
            //결과 텍스트만 뜨고 끝
        }

        //To step 7
        else if (tobeStep == 7 && nowStep == 6)
        {
            // Reached only on failure, after MissionFailStep has raised tobeStep to 7.
            StepControl(7);
        }

        else if(tobeStep == 7 && nowStep == 7)
        {
            //bottlestate->gettin back
            //labelstate->gettin back
            if (GHS_Label.GetComponent<VRTK.Examples.GHSLabelActionScript>().GrabbingNow == false && ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().GrabbingNow == false)
            {
                // Waits until neither object is held, then moves to step 8, which resets them.
                tobeStep += 1;
            }
        }

        //To step 8
        else if(tobeStep == 8 && nowStep == 7)
        {
            // Step 8 schedules GetBackToStep3, which rewrites both counters, so the empty branch
            // below only waits.
            StepControl(8);
        }

        else if(tobeStep == 8 && nowStep == 8)
        {
        }

        //To step 9
        else if(tobeStep == 9 && nowStep == 8)
        {
            // Reached through MissionSuccessStep. Afterwards both counters are 9 and no branch
            // matches, so the step chain idles while the quiz runs.
            StepControl(9);
        }
    }

    /// <summary>
    /// Hides the main menu if it is open, then shows the MSDS book panel.
    /// </summary>
    private void ShowNitricAcidMSDSBook()
    {
        if (MainMenuUI.activeSelf)
        {
            MainMenuUI.SetActive(false);
        }
        MSDSBookUI.SetActive(true);
    }

    /// <summary>
    /// Public so that other components can report the book closed; step 3 advances on the next
    /// Update.
    /// </summary>
    public void NitricAcidMSDSBookClosed()
    {
        MSDSBookClosed = true;
    }
    
    /// <summary>
    /// Every call from Update passes step equal to tobeStep, which is why the helpers below receive
    /// tobeStep. StepUp plays first on the shared AudioSource, so a narration started in the same
    /// case stops it.
    /// </summary>
    private void StepControl(int step)
    {
        nowStep++;
        PlayUISound("StepUp");
        switch (step)
        {
            case 1:
                // The book flag is cleared here, so step 3 waits for a fresh close even if the
                // book was closed earlier.
                ShowStatusExplainPanel();
                FollowingUI.SetActive(false);
                MSDSBookClosed = false;
                break;

            case 2:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                MSDSMark.SetActive(true);
                break;

            case 3:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                MSDSMark.SetActive(false);
                // Find needs these exact child names at every level. If one is missing, the
                // chained call throws before the highlight is set.
                MSDS.transform.Find("file_anl (1)").transform.Find("file_ani_002").transform.Find("file_ani_001").GetComponent<HighlightingObject>().isHighlighting = true;
                break;

            case 4:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                // Leaving step 3 moves the highlight from the MSDS child to the label and bottle.
                MSDS.transform.Find("file_anl (1)").transform.Find("file_ani_002").transform.Find("file_ani_001").GetComponent<HighlightingObject>().isHighlighting = false;
                GHSMark.SetActive(true);
                GHS_Label.GetComponent<HighlightingObject>().isHighlighting = true;
                ChemicalBottle.GetComponent<HighlightingObject>().isHighlighting = true;
                break;

            case 5:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                break;

            case 6:
                // Case 6 clears the step 4 marks and highlights, then shows result text and
                // narration instead of guide text.
                GHSMark.SetActive(false);
                GHS_Label.GetComponent<HighlightingObject>().isHighlighting = false;
                ChemicalBottle.GetComponent<HighlightingObject>().isHighlighting = false;
                GetResultOfLabelWorks();
                break;

            case 7:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                break;

            case 8:
                // Invoke calls by name after 2 seconds, so this string must match the method name
                // exactly.
                Invoke("GetBackToStep3", 2f);
                break;

            case 9:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                // The quiz appears 8 seconds after the step 9 guide starts.
                Invoke("ShowQuiz", 8f);
                break;
        }
        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    private void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);
    }

    /// <summary>
    /// Besides hiding the panel, this raises tobeStep; at step 1 that moves to step 2, as the
    /// Update poll does.
    /// </summary>
    private void HideStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(false);
        tobeStep += 1;
    }

    /// <summary>
    /// Stops anything on the shared source, UI sounds included, and lowers the background music for
    /// the clip length plus half a second. A 4-second clip lowers it for 4.5 seconds.
    /// </summary>
    public void PlayNarration(AudioClip clip)
    {
        if(GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = clip;
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void StopNarration()
    {
        if (GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Loads the clip from Resources/UISound by name on every call and plays it like narration,
    /// which cuts off any narration in progress.
    /// </summary>
    public void PlayUISound(string fileName)
    {
        if (GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Steps map to guide clips as follows: 2 to 5 use indices 0 to 3, 7 uses 4 and 9 uses 5. Steps
    /// 6 and 8 play nothing here, because GetResultOfLabelWorks plays the result narration.
    /// </summary>
    private void PlayNarrationByStep(int step)
    {
        switch (step)
        {
            case 2:
                PlayNarration(GuideNarr[0]);
                break;

            case 3:
                PlayNarration(GuideNarr[1]);
                break;

            case 4:
                PlayNarration(GuideNarr[2]);
                break;

            case 5:
                PlayNarration(GuideNarr[3]);
                break;

            case 6:
                //result
                break;

            case 7:
                PlayNarration(GuideNarr[4]);
                break;

            case 8:
                //result
                break;

            case 9:
                PlayNarration(GuideNarr[5]);
                break;
        }
    }

    /// <summary>
    /// Sets RealMenuOpened, hides the guide and other scene UI, and fills the question and four
    /// answers from the loaded text. It then places the panel and plays the question narration.
    /// </summary>
    private void ShowQuiz()
    {
        AppSingleton.Instance.RealMenuOpened = true;

        // Layer 5 is Unity's built-in UI layer. SetLayerOnAll is applied to each controller
        // object.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);

        FollowingUI.SetActive(false);
        HideWhenQuizShow.SetActive(false);
        Scenario2Quiz.SetActive(true);
        QuizBG.GetComponent<Image>().sprite = QuizBGSprite[0];
        Quiz1QuestionText.GetComponent<Text>().text = QuizQuestionText[0];
        Quiz1Answer1Text.GetComponent<Text>().text = Quiz1AnswerText[0];
        Quiz1Answer2Text.GetComponent<Text>().text = Quiz1AnswerText[1];
        Quiz1Answer3Text.GetComponent<Text>().text = Quiz1AnswerText[2];
        Quiz1Answer4Text.GetComponent<Text>().text = Quiz1AnswerText[3];

        // The panel is placed along the camera's forward direction, then its height is reset to
        // eye level. Facing level, with forward (0,0,1) and the eye at (0,1.6,0), it lands at
        // (0,1.6,1.32). Looking down with forward (0,-0.6,0.8), it first lands at y 0.808, z
        // 1.056, then y returns to 1.6, so it sits closer horizontally.
        Scenario2Quiz.transform.position = UICameraEye.transform.position + UICameraEye.transform.forward * distanceFromCamera;
        Scenario2Quiz.transform.position = new Vector3(Scenario2Quiz.transform.position.x, UICameraEye.transform.position.y, Scenario2Quiz.transform.position.z);
        Scenario2Quiz.transform.LookAt(Scenario2Quiz.transform.position + UICameraEye.transform.rotation * Vector3.forward, UICameraEye.transform.rotation * Vector3.up);
        // The rotation is rebuilt from only the y and w components of the camera rotation, with x
        // and z set to zero. This replaces the LookAt result above.
        Scenario2Quiz.transform.rotation = new Quaternion(0f, UICameraEye.transform.rotation.y, 0f, UICameraEye.transform.rotation.w);

        PlayNarration(QuizNarr[0]);
    }

    /// <summary>
    /// Both branches hide the background panel and bottom menu, and show the result container with
    /// only the matching message enabled.
    /// </summary>
    public void GetUserAnswer(int ansNum)
    {
        if (ansNum == Scenario2QuizRightAnswer)
        {
            Scenario2Quiz.transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
            Scenario2Quiz.transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
            Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
            Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
            Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);
            QuizSuccessMsgImage.GetComponent<Image>().sprite = QuizResultMsgSprite[0];
            PlayUISound("YouWin");
            // The save is read first so that other scenarios' flags are kept. Slot
            // StudyScenarioNum - 1 is then marked finished, and the whole save is written back.
            ScenarioPrefManager.ReadScenarioSave();
            ScenarioPrefManager.PracticeScenarioFinishSave[AppSingleton.Instance.StudyScenarioNum - 1] = 1;
            ScenarioPrefManager.WriteScenarioSave();
            Invoke("GoToStudyRoom", 5.0f);
        }

        else
        {
            Scenario2Quiz.transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(false);
            Scenario2Quiz.transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(false);
            Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(true);
            Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(false);
            Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(true);
            QuizFailureMsgImage.GetComponent<Image>().sprite = QuizResultMsgSprite[1];
            PlayUISound("QuizWrong");
            // After 4 seconds TryAgainToQuiz restores the question view for another attempt.
            Invoke("TryAgainToQuiz", 4.0f);
        }
    }

    /// <summary>
    /// Resets the identifiers set in OnEnable to StudyScenarioNum 0 and KindOfScenario 2, then
    /// hands the scene change to LevelSwitch.
    /// </summary>
    private void GoToStudyRoom()
    {
        StopNarration();
        AppSingleton.Instance.StudyScenarioNum = 0;
        AppSingleton.Instance.KindOfScenario = 2;
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();
    }

    /// <summary>
    /// Starts a fade, waits for the duration that Fading.BeginFade returns, then loads the HomeMenu
    /// scene. As an iterator, it runs only when started with StartCoroutine.
    /// </summary>
    IEnumerator LoadHomeMenuScene()
    {
        float fadeTime = this.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    /// <summary>
    /// Returns the result container to its default state, SuccessMsg on and FailureMsg off, before
    /// hiding it. It then shows the question panels and replays the question narration.
    /// </summary>
    private void TryAgainToQuiz()
    {
        Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("SuccessMsg").gameObject.SetActive(true);
        Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").transform.Find("Container").transform.Find("FailureMsg").gameObject.SetActive(false);
        Scenario2Quiz.transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);
        Scenario2Quiz.transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        Scenario2Quiz.transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        PlayNarration(QuizNarr[0]);
    }

    /// <summary>
    /// Shows the result text, plays the result narration after the sound and stores
    /// missionSuccessOrNot. It schedules MissionSuccessStep on success or MissionFailStep
    /// otherwise, both after 5 seconds.
    /// </summary>
    private bool GetResultOfLabelWorks()
    {
        // Only label page RightLabelNum counts as correct. Any other page, including a bottle with
        // no label change, leads to the retry branch.
        if(ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().AttachedLabelPage == RightLabelNum)
        {
            PlayUISound("MissionComplete");
            string messageString = ResultMsgText[0];
            ShowFollowingTextWithString(messageString);
            PlayNarration(ResultNarr[0]);
            missionSuccessOrNot = true;
            Invoke("MissionSuccessStep", 5f);
        }

        else
        {
            PlayUISound("YouLose");
            string messageString = ResultMsgText[1];
            ShowFollowingTextWithString(messageString);
            PlayNarration(ResultNarr[1]);
            missionSuccessOrNot = false;
            Invoke("MissionFailStep", 5f);
        }
        return false;
    }

    /// <summary>
    /// Called from step 6 with both counters at 6, this makes tobeStep 7, so Update enters step 7
    /// next.
    /// </summary>
    public void MissionFailStep()
    {
        tobeStep += 1;
    }

    /// <summary>
    /// Skips the retry steps: with nowStep at 8, StepControl's increment lands exactly on 9.
    /// </summary>
    public void MissionSuccessStep()
    {
        tobeStep = 9;
        nowStep = 8;
    }

    /// <summary>
    /// Moves objects back to the poses recorded in Start and reinitialises both grab scripts. The
    /// counters are set to re-enter step 4 (tobeStep 4, nowStep 3), so its marks, highlights and
    /// guide return.
    /// </summary>
    public void GetBackToStep3()
    {
        Debug.Log("GetBackToStep3");
        MSDS.transform.localPosition = MSDSLPos;
        MSDS.transform.localRotation = MSDSLRot;
        GHS_Label.transform.localPosition = GHSLPos;
        GHS_Label.transform.localRotation = GHSLRot;
        ChemicalBottle.transform.localPosition = BottleLPos;
        ChemicalBottle.transform.localRotation = BottleLRot;
        RetryLabeling();
        tobeStep = 4;
        nowStep = 3;
    }

    private void RetryLabeling()
    {
        GHS_Label.GetComponent<VRTK.Examples.GHSLabelActionScript>().InitializeStatus();
        ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().InitializeStatus();
    }

    /// <summary>
    /// Writes msg only when MessageBox is assigned.
    /// </summary>
    private void ShowMessageBoxWithString(string msg)
    {
        if (MessageBox)
        {
            MessageBox.GetComponent<Text>().text = msg;
        }
    }

    private void ShowFollowingGuideText(int step)
    {
        FollowingUI.SetActive(true);
        Debug.Log("ShowFollowingGuideText");

        if (FollowingGuideTextObj)
        {
            switch (step)
            {
                case 2:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[0];
                    break;

                case 3:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[1];
                    break;

                case 4:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[2];
                    break;

                case 5:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[3];
                    break;

                case 6:
                    break;

                case 7:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[4];
                    break;

                case 9:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[5];
                    break;
            }
        }
    }

    private void ShowWhiteBoardText(int step)
    {
        if (WhiteBoardText)
        {
            switch (step)
            {
                case 1:
                    Debug.Log("ShowWhiteBoardText 1 = " + WhiteBoardGuide[0]);
                    WhiteBoardText.GetComponent<Text>().text = WhiteBoardGuide[0];
                    break;

                case 2:
                    WhiteBoardText.GetComponent<Text>().text = WhiteBoardGuide[1];
                    break;

                case 3:
                    WhiteBoardText.GetComponent<Text>().text = WhiteBoardGuide[2];
                    break;

                case 4:
                    WhiteBoardText.GetComponent<Text>().text = WhiteBoardGuide[3];
                    break;

                case 5:
                    break;

                case 6:
                    WhiteBoardText.GetComponent<Text>().text = WhiteBoardGuide[4];
                    break;

                case 8:
                    WhiteBoardText.GetComponent<Text>().text = WhiteBoardGuide[5];
                    break;
            }
        }
    }

    private void ShowWhiteBoardTextWithString(string msg)
    {
        if (WhiteBoardText)
        {
            WhiteBoardText.GetComponent<Text>().text = msg;
        }
    }

    /// <summary>
    /// Used for result messages, which bypass the step-to-line mapping.
    /// </summary>
    private void ShowFollowingTextWithString(string msg)
    {
        if (FollowingGuideTextObj)
        {
            FollowingGuideTextObj.GetComponent<Text>().text = msg;
        }
    }



    /// <summary>
    /// World-space distance, with equality counting as in range.
    /// </summary>
    private bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        bool results = false;

        float dist = Vector3.Distance(object1.transform.position, object2.transform.position);

        if(dist <= range)
        {
            results = true;
        }
        return results;
    }

    private float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
    {
        return Vector3.Distance(object1.transform.position, object2.transform.position);
    }

    /// <summary>
    /// Reloads all language assets from the current preference and rewrites the tooltips. It then
    /// refreshes guide text for the current tobeStep, but only where ShowFollowingGuideText has a
    /// line.
    /// </summary>
    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();

        // Steps 6 and 8 are left out: they show a result message, and ResultMsgText is not shown
        // again here.
        if (tobeStep >= 2 && tobeStep <= 5)
        {
            ShowFollowingGuideText(tobeStep);

        }
        if (tobeStep == 7)
        {
                ShowFollowingGuideText(tobeStep);
        }
        if (tobeStep == 9)
        {
            ShowFollowingGuideText(tobeStep);
        }
        // The panel ends hidden at every step, because ShowFollowingGuideText activates it. The
        // refreshed text appears when FollowingUI is next activated.
        FollowingUI.SetActive(false);
    }

}
