/*
 * Runs a VR practice scenario as a step machine driven from Update, which compares a pending step
 * number (tobeStep) with a completed one (nowStep) every frame. When tobeStep is one ahead,
 * StepControl enters that step: it shows guide text, plays narration and switches scene markers.
 * While the two numbers match, Update polls scene components such as the cabinet door, the worn
 * protective items, the player's distance to the desks and the cart's collider lists, and raises
 * tobeStep once the condition holds. Start loads text, result sprites and narration according to
 * the isKorean PlayerPrefs flag, and step n uses entry n-2 of each list. After an answer, delayed
 * Invoke calls move the pair: a right bottle pair leads to step 9 and a quiz, and a wrong one
 * leads to step 10 and then back to step 8 for a retry.
 */
using UnityEngine;
using UnityEngine.UI;
using VRTK;
using VRTK.Examples;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PracticeScenario5Manager1 : MonoBehaviour
{
    /// <summary>
    /// nowStep and tobeStep together hold the machine's state. When tobeStep is one ahead, Update
    /// calls StepControl, which raises nowStep to match; when they are equal, Update polls that
    /// step's completion condition. Other methods set the pair directly, for example to (7,6),
    /// (10,9) or (8,7).
    /// </summary>
    public int nowStep;
    public int tobeStep;

    public GameObject CameraRig;
    public GameObject VRNormalHead;
    public GameObject FollowingUI;
    public GameObject FollowingGuideTextObj;
    public GameObject TooltipCollection;
    public GameObject BGMusicManager;
    public GameObject PointerCanvas;
    public GameObject HideWhenQuizShow;
    public GameObject UICameraEye;
    private const float distanceFromCamera = 1.32f;

    public string defaultTextPath;
    /// <summary>
    /// Together with OnEnable, which resets them, these make Update re-apply tooltip text every
    /// frame until 0.5 s of frame time has built up since the last enable.
    /// </summary>
    bool UIArranged;
    float UIArrangeTimer;

    /// <summary>
    /// FollowingGuideText and GuideNarr are indexed by step minus two, so steps 2 to 10 use entries
    /// 0 to 8. ToolTipText needs at least 19 lines because ArrangeUI reads indices 0 to 18.
    /// </summary>
    private List<string> FollowingGuideText = new List<string>();
    private List<string> ToolTipText = new List<string>();
    /// <summary>
    /// Filled in a fixed order: the Quiz_O sprite at index 0 and the Quiz_X sprite at index 1.
    /// </summary>
    private List<Sprite> QuizResultMsgSprite = new List<Sprite>();
    private List<AudioClip> GuideNarr = new List<AudioClip>();
    private List<string> StatusExplainString = new List<string>();
    public TextReader TR;

    public GameObject StatusExplainText;
    public GameObject StatusExplainPanel;
    public GameObject CabinetDoorManager;
    public GameObject ProtectCoat;
    public GameObject ExperimentGloves;
    public GameObject ExperimentMask;
    public GameObject ExperimentGoggle;

    public GameObject MainMenuUI;

    public GameObject Desk1;
    public GameObject Desk2;
    public GameObject CartCollider;
    public GameObject Group1Bottles;
    public GameObject Group2Bottles;
    /// <summary>
    /// BottleCount bounds the reset loop in GetBackToRetryStep, so children ChemicalBottle1_1 to
    /// 1_6 and ChemicalBottle2_1 to 2_6 are expected. The answer numbers build the expected names:
    /// with 1 and 3, the cart must hold exactly ChemicalBottle1_1 in its first list and
    /// ChemicalBottle2_3 in its second.
    /// </summary>
    private int BottleCount = 6;
    private int Group1Answer = 1;
    private int Group2Answer = 3;

    public GameObject Scenario5Quiz;
    /// <summary>
    /// Set once a cart result has been judged, so Update does not judge again during the 2.5 s
    /// before the delayed result method runs. Only GetBackToRetryStep clears it.
    /// </summary>
    private bool AnswerMoved;

    public GameObject SteamVRLoadLevel;

    public GameObject Group1Mark;
    public GameObject Group2Mark;
    public GameObject CartMark;
    public GameObject Cart;

    // Use this for initialization
    void Start()
    {
        // Start runs before the first Update, so the lists are filled before ArrangeUI indexes
        // ToolTipText. The pair (0,1) makes the first Update enter step 1.
        nowStep = 0;
        tobeStep = 1;
        BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();

        LoadText();
        LoadSprite();
        LoadAudio();
    }

    private void OnEnable()
    {
        // Writes scenario identifiers to the shared AppSingleton. Resetting the arrange flag and
        // timer on every enable restarts the half-second window of tooltip refreshes.
        AppSingleton.Instance.KindOfScenario = 3;
        AppSingleton.Instance.StudyScenarioNum = 5;

        UIArranged = false;
        UIArrangeTimer = 0;
    }

    void LoadAudio()
    {
        // Clearing first makes a language change replace the clips instead of appending to them.
        // Only a stored isKorean value of 1 loads the unsuffixed clips; a missing key or any other
        // value loads the _En clips. The nine clips, SC5_GUI_1 to SC5_GUI_9, serve steps 2 to 10.
        GuideNarr.Clear();
        if ((PlayerPrefs.HasKey("isKorean")) && (PlayerPrefs.GetInt("isKorean") == 1))
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Guide/SC5_GUI_" + (i+1).ToString()));
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Guide/SC5_GUI_" + (i+1).ToString() + "_En"));
            }
        }
    }

    void LoadSprite()
    {
        // Uses the same isKorean rule as LoadAudio, so the sprites and narration always switch
        // language together.
        QuizResultMsgSprite.Clear();
        if ((PlayerPrefs.HasKey("isKorean")) && (PlayerPrefs.GetInt("isKorean") == 1))
        {
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
        }
        else
        {
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
        }
    }
    void LoadText()
    {
        // The text is read as a file under the project's data folder, not through Resources.Load.
        // Each list copies TR.resultListString right after its own ReadFile, so each copy loop
        // must stay between its ReadFile and the next one.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        FollowingGuideText.Clear();
        ToolTipText.Clear();

        if ((PlayerPrefs.HasKey("isKorean")) && (PlayerPrefs.GetInt("isKorean") == 1))
        {
            TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5ToolTipText.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
        else
        {
            TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5ToolTipText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
    }

    void ArrangeUI()
    {
        // Each tooltip is looked up by name and skipped if absent, but a present tooltip needs its
        // line in ToolTipText. For example, CartTooltip reads index 18, so a file of 18 lines
        // throws at that point.
        if (TooltipCollection.transform.Find("ProtectCoatTooltip"))
        {
            TooltipCollection.transform.Find("ProtectCoatTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[0];
        }
        if (TooltipCollection.transform.Find("ProtectGlovesTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGlovesTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[1];
        }
        if (TooltipCollection.transform.Find("ProtectMaskTooltip"))
        {
            TooltipCollection.transform.Find("ProtectMaskTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[2];
        }
        if (TooltipCollection.transform.Find("ProtectGoggleTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGoggleTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[3];
        }
        if (TooltipCollection.transform.Find("CabinetTooltip"))
        {
            TooltipCollection.transform.Find("CabinetTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[4];
        }
        if (TooltipCollection.transform.Find("Scenario5BookTooltip"))
        {
            TooltipCollection.transform.Find("Scenario5BookTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[5];
        }
        if (TooltipCollection.transform.Find("BottleTooltip1_1"))
        {
            TooltipCollection.transform.Find("BottleTooltip1_1").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[6];
        }
        if (TooltipCollection.transform.Find("BottleTooltip1_2"))
        {
            TooltipCollection.transform.Find("BottleTooltip1_2").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[7];
        }
        if (TooltipCollection.transform.Find("BottleTooltip1_3"))
        {
            TooltipCollection.transform.Find("BottleTooltip1_3").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[8];
        }
        if (TooltipCollection.transform.Find("BottleTooltip1_4"))
        {
            TooltipCollection.transform.Find("BottleTooltip1_4").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[9];
        }
        if (TooltipCollection.transform.Find("BottleTooltip1_5"))
        {
            TooltipCollection.transform.Find("BottleTooltip1_5").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[10];
        }
        if (TooltipCollection.transform.Find("BottleTooltip1_6"))
        {
            TooltipCollection.transform.Find("BottleTooltip1_6").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[11];
        }
        if (TooltipCollection.transform.Find("BottleTooltip2_1"))
        {
            TooltipCollection.transform.Find("BottleTooltip2_1").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[12];
        }
        if (TooltipCollection.transform.Find("BottleTooltip2_2"))
        {
            TooltipCollection.transform.Find("BottleTooltip2_2").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[13];
        }
        if (TooltipCollection.transform.Find("BottleTooltip2_3"))
        {
            TooltipCollection.transform.Find("BottleTooltip2_3").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[14];
        }
        if (TooltipCollection.transform.Find("BottleTooltip2_4"))
        {
            TooltipCollection.transform.Find("BottleTooltip2_4").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[15];
        }
        if (TooltipCollection.transform.Find("BottleTooltip2_5"))
        {
            TooltipCollection.transform.Find("BottleTooltip2_5").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[16];
        }
        if (TooltipCollection.transform.Find("BottleTooltip2_6"))
        {
            TooltipCollection.transform.Find("BottleTooltip2_6").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[17];
        }
        if (TooltipCollection.transform.Find("CartTooltip"))
        {
            TooltipCollection.transform.Find("CartTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[18];
        }
    }
    // Update is called once per frame
    void Update()
    {
        // ArrangeUI is called on every frame of the window, not just once, so tooltip children
        // that become findable within the first half second still receive their text.
        if (!UIArranged)
        {
            UIArrangeTimer += Time.deltaTime;
            ArrangeUI();
            if (UIArrangeTimer >= 0.5f)
            {
                UIArranged = true;
            }
        }

        // Entering step 1 only opens the status explanation panel. Tooltip text is applied once
        // more here as well.
        if ((tobeStep == 1) && (nowStep == 0))
        {
            StepControl(1);
            ArrangeUI();
        }
        else if ((tobeStep == 1) && (nowStep == 1))
        {
            // Once both the status panel and the main menu are inactive, the pair jumps to (7,6),
            // so the next frame enters step 7 and bypasses steps 2 to 6. Those steps are reached
            // only when tobeStep becomes 2 while nowStep is 1, as HideStatusExplainPanel does.
            if ((!StatusExplainPanel.activeSelf) && (!MainMenuUI.activeSelf))
            {
                tobeStep = 7;
                nowStep = 6;
            }
        }
        else if ((tobeStep == 2) && (nowStep == 1))
        {
            StepControl(2);
        }
        else if ((tobeStep == 2) && (nowStep == 2))
        {
            // Steps 2 to 5 each wait on one scene flag (door opened, then coat, gloves and mask
            // worn) and then raise tobeStep, so the following frame enters the next step.
            if (CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened) { tobeStep++; }
        }
        else if ((tobeStep == 3) && (nowStep == 2))
        {
            StepControl(3);
        }
        else if ((tobeStep == 3) && (nowStep == 3))
        {
            if (ProtectCoat.GetComponent<Scenario5ProtectEquipScript>().WearThis) { tobeStep++;  }
        }
        else if ((tobeStep == 4) && (nowStep == 3))
        {
            StepControl(4);
        }
        else if ((tobeStep == 4) && (nowStep == 4))
        {
            if (ExperimentGloves.GetComponent<Scenario5ProtectEquipScript>().WearThis) { tobeStep++;  }
        }
        else if ((tobeStep == 5) && (nowStep == 4))
        {
            StepControl(5);
        }
        else if ((tobeStep == 5) && (nowStep == 5))
        {
            if (ExperimentMask.GetComponent<Scenario5ProtectEquipScript>().WearThis) { tobeStep++;  }
        }
        else if ((tobeStep == 6) && (nowStep == 5))
        {
            StepControl(6);
        }
        else if ((tobeStep == 6) && (nowStep == 6))
        {
            // Step 6 finishes only when the goggles are worn and the cabinet door reads as closed
            // again.
            if (ExperimentGoggle.GetComponent<Scenario5ProtectEquipScript>().WearThis && (!CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened)) { tobeStep++;  }
        }
        else if ((tobeStep == 7) && (nowStep == 6))
        {
            StepControl(7);
        }
        else if ((tobeStep == 7) && (nowStep == 7))
        {
            // Logs both desk distances on every frame spent in step 7.
            Debug.Log(GetDistanceBetweenTwoObjects(Desk1, VRNormalHead) + "/" + GetDistanceBetweenTwoObjects(Desk2, VRNormalHead));
            // Uses an inclusive test: a head at exactly 3.0 units from either desk's position ends
            // step 7.
            if (checkIfTwoObjectAreInRange(Desk1, VRNormalHead, 3.0f) || checkIfTwoObjectAreInRange(Desk2, VRNormalHead, 3.0f))
            { tobeStep++; }
        }
        else if ((tobeStep == 8) && (nowStep == 7))
        {
            StepControl(8);
        }
        else if ((tobeStep == 8) && (nowStep == 8))
        {
            // A result is judged only when the cart reports TwoBottlesMoved and each of its lists
            // holds exactly one name. The names are then compared as strings against the expected
            // bottles.
            if ((!AnswerMoved) && 
                (CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved) &&
                (CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1.Count == 1) &&
                (CartCollider.GetComponent<CartColliderScript>().CollisionObjectList2.Count == 1))
            {
                if (CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1[0] == ("ChemicalBottle1_" + Group1Answer.ToString()) &&
                    CartCollider.GetComponent<CartColliderScript>().CollisionObjectList2[0] == ("ChemicalBottle2_" + Group2Answer.ToString()))
                {
                    // Clearing TwoBottlesMoved and setting AnswerMoved stop this block from
                    // running again. After 2.5 s, AnswersAreRight raises tobeStep from 8 to 9, so
                    // the next frame enters step 9.
                    CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
                    AnswerMoved = true;
                    Invoke("AnswersAreRight", 2.5f);
                }    
                else
                {
                    // After 2.5 s, AnswersAreWrong forces the pair to (10,9).
                    AnswerMoved = true;   
                    CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
                    Invoke("AnswersAreWrong", 2.5f);
                }

                TurnOffBottleDomeEffect();
            }
            else if ((!AnswerMoved) && (CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved)) // Cart가 움직이는데 카트의 Collider list가 1이 아닌순간.
            {
                // Any TwoBottlesMoved report whose lists do not each hold exactly one name counts
                // as wrong. For example, two bottles in list 1 and none in list 2 takes this path.
                AnswerMoved = true;
                CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
                Invoke("AnswersAreWrong", 2.5f);

                TurnOffBottleDomeEffect();
            }
        }
        else if ((tobeStep == 9) && (nowStep == 8))
        {
            StepControl(9);
        }
        else if ((tobeStep == 9) && (nowStep == 9))
        {

        }
        else if ((tobeStep == 10) && (nowStep == 9))
        {
            StepControl(10);
        }
    }

    /// <summary>
    /// nowStep is raised before the switch, so after the call nowStep equals tobeStep, and each
    /// call from Update passes a step equal to tobeStep. The StepUp sound and the narration share
    /// one AudioSource, so in cases 2 to 10 PlayNarration stops the sound that was just started.
    /// </summary>
    void StepControl(int step)
    {
        nowStep++;
        PlayUISound("StepUp");
        switch (step)
        {
            case 1:
                ShowStatusExplainPanel(); // 처음에 화학물질의 상태 종류를 설명하는 변수
                break;
            case 2:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                break;
            case 3:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                break;
            case 4:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                break;
            case 5:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                break;
            case 6:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                break;
            case 7:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                TurnOnBottleDomeEffect();
                Group1Mark.SetActive(true);
                Group2Mark.SetActive(true);
                break;
            case 8:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                // Step 8 turns the domes and group marks on again because the retry path re-enters
                // it from (8,7) after judging has already turned the domes off.
                TurnOnBottleDomeEffect();
                Group1Mark.SetActive(true);
                Group2Mark.SetActive(true);
                CartMark.SetActive(true);
                Cart.GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 9: 
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                // Step 9 removes the bottle and cart guidance, and ShowQuiz is invoked by name 8 s
                // later.
                Group1Mark.SetActive(false);
                Group2Mark.SetActive(false);
                CartMark.SetActive(false);
                Cart.GetComponent<HighlightingObject>().isHighlighting = false;
                Invoke("ShowQuiz", 8.0f); 
                break;
            case 10: 
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                CartMark.SetActive(false);
                Cart.GetComponent<HighlightingObject>().isHighlighting = false;
                // After 7 s, GetBackToRetryStep resets the bottles and the cart and returns the
                // pair to (8,7).
                Invoke("GetBackToRetryStep", 7.0f); 
                break;
            default: break;
        }

        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    #region 옛날UI
    public void PlayUISound(string fileName)
    {
        // Stops whatever the shared AudioSource is playing, including narration. The clip must
        // exist under Resources/UISound because its length is read, and the background music is
        // lowered for that length plus 0.5 s.
        if (GetComponent<AudioSource>().isPlaying) { GetComponent<AudioSource>().Stop(); }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void PlayNarration(AudioClip clip)
    {
        // Replaces any UI sound or earlier narration on the same AudioSource and lowers the
        // background music for the clip length plus 0.5 s.
        if (GetComponent<AudioSource>().isPlaying) { GetComponent<AudioSource>().Stop(); }
        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void StopNarration()
    {
        if (GetComponent<AudioSource>().isPlaying) { GetComponent<AudioSource>().Stop(); }
    }

    void PlayNarrationByStep(int step)
    {
        // Uses entry step minus two: for example, step 7 plays GuideNarr[5], and steps outside 2
        // to 10 play nothing.
        switch (step)
        {
            case 2: PlayNarration(GuideNarr[0]); break;
            case 3: PlayNarration(GuideNarr[1]); break;
            case 4: PlayNarration(GuideNarr[2]); break;
            case 5: PlayNarration(GuideNarr[3]); break;
            case 6: PlayNarration(GuideNarr[4]); break;
            case 7: PlayNarration(GuideNarr[5]); break;
            case 8: PlayNarration(GuideNarr[6]); break;
            case 9: PlayNarration(GuideNarr[7]); break;
            case 10: PlayNarration(GuideNarr[8]); break;
            default: break;
        }
    }

    void ShowStatusExplainPanel()
    {
       StatusExplainPanel.SetActive(true);
    }

    void HideStatusExplainPanel()
    {
        // Raising tobeStep from 1 to 2 while nowStep is 1 lets Update enter step 2 instead of
        // taking the jump to step 7.
        StatusExplainPanel.SetActive(false);
        tobeStep++;
    }

    void AnswersAreRight()
    {
        // Runs through Invoke 2.5 s after a correct judgement, moving (8,8) to (9,8).
        tobeStep++;
    }

    void AnswersAreWrong()
    {
        // Setting both values, not just raising tobeStep, lets the next Update enter step 10 from
        // the bottle step.
        tobeStep = 10;
        nowStep = 9;
    }
    void TurnOnBottleDomeEffect()
    {
        // Both dome children must exist under their groups; otherwise Find returns null and
        // reading gameObject throws.
        Group1Bottles.transform.Find("ShieldDomeGreen").gameObject.SetActive(true);
        Group2Bottles.transform.Find("ShieldDomeBlue").gameObject.SetActive(true);
    }
    void TurnOffBottleDomeEffect()
    {
        Group1Bottles.transform.Find("ShieldDomeGreen").gameObject.SetActive(false);
        Group2Bottles.transform.Find("ShieldDomeBlue").gameObject.SetActive(false);
    }
    void GetBackToRetryStep()
    {
        Debug.Log("GetBackToRetryStep");
        PlayUISound("StepUp");

       // Resets all twelve bottles by name, so each named child must exist under its group.
       for (int i = 0; i < BottleCount; i++)
        {
            Group1Bottles.transform.Find("ChemicalBottle1_" + (i + 1).ToString()).GetComponent<Scenario5BottleActionScript>().InitializeStatus();
            Group2Bottles.transform.Find("ChemicalBottle2_" + (i+1).ToString()).GetComponent<Scenario5BottleActionScript>().InitializeStatus();
        }

        CartCollider.GetComponent<CartColliderScript>().InitializeStatus();

        // Clearing the latch and setting the pair to (8,7) makes the next Update enter step 8
        // again, which restores the domes, marks and cart highlight.
        AnswerMoved = false;
        tobeStep = 8;
        nowStep = 7;
    }

    void ShowQuiz()
    {
        // Hides the HideWhenQuizShow object before the quiz object is shown.
        HideWhenQuizShow.SetActive(false);
        Scenario5Quiz.SetActive(true);
    }

    void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    IEnumerator LoadHomeMenuScene()
    {
        // The float returned by BeginFade(1) is used as the wait before the HomeMenu scene is
        // loaded.
        float fadeTime = transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    public void MissionFailStep()   // MissionFailStep < 퀴즈 틀렸을 때 진행.
    {
        // From (9,9) this gives (10,9), so the next Update enters step 10 and starts its retry
        // timer.
        tobeStep++;
    }

    /// <summary>
    /// This resets the bottles, the cart and the latch and sets the pair to 8 and 7, so the bottle
    /// step is set up again.
    /// </summary>
    public void MissionSuccessStep()  // MissionSuccessStep < 퀴즈 맞췄을 때 진행.
    {
        GetBackToRetryStep();
    }

    void ShowMessageBoxWithString(string msg)
    {
    }

    #endregion
    void ShowFollowingGuideText(int step)
    {
        // FollowingUI is activated even when no text object is set. A step outside 2 to 10 leaves
        // the previous text in place.
        FollowingUI.SetActive(true);
        if (FollowingGuideTextObj)
        {
            switch (step)
            {
                case 2: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[0]; break;
                case 3: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[1]; break;
                case 4: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[2]; break;
                case 5: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[3]; break;
                case 6: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[4]; break;
                case 7: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[5]; break;
                case 8: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[6]; break;
                case 9: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[7]; break;
                case 10: FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[8]; break;
                default: break;
            }
        }
    }

    void ShowWhiteBoardTextWithString(string msg)
    {
    }

    bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        // The test is inclusive: a distance equal to the range returns true.
        bool result = false;
        float tempDistance;
        tempDistance = Vector3.Distance(object1.transform.position, object2.transform.position);

        if (tempDistance <= range)
        {
            result = true;
        }
        return result;
    }

    float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
    {
        return Vector3.Distance(object1.transform.position, object2.transform.position);
    }

    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");

        // Reloading comes before ArrangeUI so that the tooltips receive the new language. For
        // steps 2 to 10 the guide text is rewritten, for example step 10 with entry 8.
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();

        if (tobeStep >= 2 && tobeStep <= 10)
        {
            ShowFollowingGuideText(tobeStep);
        }
        // This hides the panel that ShowFollowingGuideText just activated. The updated text is
        // kept but stays hidden until the next step shows FollowingUI again.
        FollowingUI.SetActive(false);
    }
}
