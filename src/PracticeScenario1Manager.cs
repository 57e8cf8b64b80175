/*
 * Runs a ten-step practice session. The user opens a cabinet, puts on coat, gloves, mask and
 * goggles, handles an acid bottle, checks its MSDS and then gets a quiz. Start loads guide text,
 * quiz sprites and narration, choosing the language from the "isKorean" PlayerPref. For a short
 * time after each enable, Update copies tooltip text into the scene. Update then runs a
 * two-counter state machine: when tobeStep is one ahead of nowStep it calls StepControl once, and
 * when they match it polls scene objects until a condition raises tobeStep. Public methods such as
 * NitricAcidMSDSBookClosed, MissionSuccessStep and ChangeLanguage move the counters or reload
 * content from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using VRTK.Examples;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PracticeScenario1Manager : MonoBehaviour {
    /// <summary>
    /// nowStep is the last step whose setup ran, and tobeStep is the step being worked toward.
    /// Update only acts on two relations: tobeStep == nowStep + 1 means "run StepControl(tobeStep)"
    /// and tobeStep == nowStep means "wait for this step's condition". Anything that sets the
    /// counters from outside must leave one of the pairs that Update lists, or no step logic runs.
    /// </summary>
    public int nowStep;
    public int tobeStep;
    public bool isKorean = true;

    //For UI adjustment
    public GameObject CameraRig;
    public GameObject VRNormalHead;
    public GameObject FollowingUI;
    public GameObject FollowingGuideTextObj;
    public GameObject WhiteBoardText;
    public GameObject TooltipCollection;
    public GameObject BGMusicManager;
    public GameObject PointerCanvas;
    public GameObject HideWhenQuizShow;

    private const float distanceFromCamera = 1.32f;
    public GameObject UICameraEye;

    /// <summary>
    /// FollowingGuideText, WhiteBoardGuide and GuideNarr are indexed by step - 2, so entry 0
    /// belongs to step 2 and entry 8 to step 10. ToolTipText is indexed by the tooltip slots 0–6
    /// used in ArrangeUI.
    /// </summary>
    private List<string> FollowingGuideText = new List<string>();
    private List<string> WhiteBoardGuide = new List<string>();
    private List<string> ToolTipText = new List<string>();

    /// <summary>
    /// Index 0 holds the "Quiz_O" sprite and index 1 the "Quiz_X" sprite, each with an "_En" suffix
    /// unless Korean is selected.
    /// </summary>
    private List<Sprite> QuizResultMsgSprite = new List<Sprite>();
    private List<AudioClip> GuideNarr = new List<AudioClip>();

    public string defaultTextPath;

    /// <summary>
    /// UIArranged and UIArrangeTimer limit ArrangeUI to the first frames after each enable, and
    /// OnEnable resets both.
    /// </summary>
    private bool UIArranged = false;
    private float UIArrangeTimer = 0.0f;

    public TextReader TR;

    private List<string> StatusExplainString = new List<string>();
    public GameObject StatusExplainText;
    public GameObject StatusExplainPanel;
    public GameObject CabinetDoorManager;

    public GameObject ProtectCoat;
    public GameObject ExperimentGloves;
    public GameObject ExperimentMask;
    public GameObject ExperimentGoggle;
    public GameObject NitricAcidBottle;
    public GameObject MSDS;

    public bool MSDSOpened = false;
    public GameObject MSDSBookUI;
    public GameObject MainMenuUI;
    /// <summary>
    /// NitricAcidMSDSBookClosed reads this flag to choose between its success and failure branches.
    /// Nothing in this class sets it.
    /// </summary>
    public bool AllCheckMarkRight;

    public GameObject Scenario1Quiz;
    public GameObject SteamVRLoadLevel;

    public GameObject LeftDoor;
    public GameObject RightDoor;
    public GameObject CabinetMark;
    public GameObject BottleMark;
    public GameObject MSDSMark;

    public int[] RightCheckMarkList = { 1, 3, 9, 10 };

	// Use this for initialization
	void Start () {
        // Step 0 with target 1 makes the first Update call StepControl(1), which opens the status
        // panel.
        nowStep = 0;
        tobeStep = 1;

        BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();
        
        // ArrangeUI indexes ToolTipText on the first Update. Unity runs Start before the first
        // Update, so the text is loaded by then.
        LoadText();
        LoadSprite();
        LoadAudio();
    }

    void OnEnable()
    {
        AppSingleton.Instance.StudyScenarioNum = 1;
        AppSingleton.Instance.KindOfScenario = 3;

        // Resetting these makes Update run ArrangeUI again each time the component is re-enabled.
        UIArranged = false;
        UIArrangeTimer = 0.0f;
    }

    /// <summary>
    /// Loads nine narration clips, SC1_GUI_1 to SC1_GUI_9, one for each of steps 2–10. A stored
    /// "isKorean" of exactly 1 selects the plain names; any other value, or a missing key, selects
    /// the "_En" names. Clearing first keeps the list at nine entries when ChangeLanguage calls
    /// this again.
    /// </summary>
    private void LoadAudio()
    {
        GuideNarr.Clear();

        if (PlayerPrefs.HasKey("isKorean"))
        {
            if (PlayerPrefs.GetInt("isKorean") == 1)
            {
                for (int i = 0; i < 9; i++)
                {
                    GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1)));
                }
            }
            else
            {
                for (int i = 0; i < 9; i++)
                {
                    GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1) + "_En"));
                }
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1) + "_En"));
            }

        }
    }

    /// <summary>
    /// Follows the same language rule as LoadAudio and always produces two entries, the correct
    /// mark then the wrong mark.
    /// </summary>
    private void LoadSprite()
    {
        QuizResultMsgSprite.Clear();
        if (PlayerPrefs.HasKey("isKorean"))
        {
            if (PlayerPrefs.GetInt("isKorean") == 1)
            {
                QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/" + "Quiz_O"));
                QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/" + "Quiz_X"));
            }
            else
            {
                QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/" + "Quiz_O_En"));
                QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/" + "Quiz_X_En"));
            }
        }
        else
        {
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/" + "Quiz_O_En"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/" + "Quiz_X_En"));
        }
    }

    /// <summary>
    /// Fills three line lists from files under
    /// Application.dataPath/Resources/Texts/Scenario1/Practice. It uses the "_En" files unless
    /// "isKorean" is stored as 1. Each list is copied out of TR.resultListString right after its
    /// ReadFile call and before the next file is read.
    /// </summary>
    private void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        // Clearing first means a reload from ChangeLanguage replaces the old lines instead of
        // appending to them.
        FollowingGuideText.Clear();
        WhiteBoardGuide.Clear();
        ToolTipText.Clear();

        //FollowingGuideText
        if (PlayerPrefs.HasKey("isKorean"))
        {
            if (PlayerPrefs.GetInt("isKorean") == 1)//if korean
            {
                TR.ReadFile(defaultTextPath + "Scenario1/Practice/"+ "Practice1FollowingGuide.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    FollowingGuideText.Add(TR.resultListString[i]);
                    Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1WhiteboardGuide.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    WhiteBoardGuide.Add(TR.resultListString[i]);
                    Debug.Log("WhiteBoardGuide " + i + " = " + WhiteBoardGuide[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1ToolTipText.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ToolTipText.Add(TR.resultListString[i]);
                    Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
                }
            }

            else//if english
            {
                TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1FollowingGuide_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    FollowingGuideText.Add(TR.resultListString[i]);
                    Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1WhiteboardGuide_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    WhiteBoardGuide.Add(TR.resultListString[i]);
                    Debug.Log("WhiteBoardGuide " + i + " = " + WhiteBoardGuide[i]);
                }

                TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1ToolTipText_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ToolTipText.Add(TR.resultListString[i]);
                    Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
                }
            }
        }
        else
        {
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1FollowingGuide_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1WhiteboardGuide_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                WhiteBoardGuide.Add(TR.resultListString[i]);
                Debug.Log("WhiteBoardGuide " + i + " = " + WhiteBoardGuide[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario1/Practice/" + "Practice1ToolTipText_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
    }

    /// <summary>
    /// Writes tooltip strings into the VRTK_ObjectTooltip components found by child name under
    /// TooltipCollection. Slot 0 goes to the MSDS tooltip and is also written straight into its
    /// front and reverse Text. Slots 1–6 go to the bottle, coat, gloves, mask, goggle and cabinet
    /// tooltips. A missing child is skipped. A present child needs ToolTipText to reach its index,
    /// so the tooltip file must have at least seven lines.
    /// </summary>
    private void ArrangeUI()
    {
        //MSDS
        if (TooltipCollection.transform.Find("MSDSTooltip"))
        {
            TooltipCollection.transform.Find("MSDSTooltip").transform.Find("TooltipCanvas").transform.Find("UITextFront").GetComponent<Text>().text = ToolTipText[0];
            TooltipCollection.transform.Find("MSDSTooltip").transform.Find("TooltipCanvas").transform.Find("UITextReverse").GetComponent<Text>().text = ToolTipText[0];
            TooltipCollection.transform.Find("MSDSTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[0];
        }

        //Nitric Acid Bottle
        if (TooltipCollection.transform.Find("NitricAcidBottleTooltip"))
        {
            TooltipCollection.transform.Find("NitricAcidBottleTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[1];
        }
        //Protection Coat
        if (TooltipCollection.transform.Find("ProtectCoatTooltip"))
        {
            TooltipCollection.transform.Find("ProtectCoatTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[2];
        }
        //Protection Gloves
        if (TooltipCollection.transform.Find("ProtectGlovesTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGlovesTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[3];
        }
        //Protection Mask
        if (TooltipCollection.transform.Find("ProtectMaskTooltip"))
        {
            TooltipCollection.transform.Find("ProtectMaskTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[4];
        }
        //Protection Goggle
        if (TooltipCollection.transform.Find("ProtectGoggleTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGoggleTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[5];
        }
        //Cabinet
        if (TooltipCollection.transform.Find("CabinetTooltip"))
        {
            TooltipCollection.transform.Find("CabinetTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[6];
        }

        // The four protective-gear tooltips are then hidden, and they stay hidden until Update
        // sees the cabinet open during step 2. Every call repeats this hiding, including calls
        // made by ChangeLanguage after step 2.
        if (TooltipCollection.transform.Find("ProtectCoatTooltip"))
        {
            TooltipCollection.transform.Find("ProtectCoatTooltip").gameObject.SetActive(false);
        }
        if (TooltipCollection.transform.Find("ProtectGlovesTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(false);
        }
        if (TooltipCollection.transform.Find("ProtectMaskTooltip"))
        {
            TooltipCollection.transform.Find("ProtectMaskTooltip").gameObject.SetActive(false);
        }
        if (TooltipCollection.transform.Find("ProtectGoggleTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
        //Arrange UI here
        if (UIArranged == false)
        {
            // Adds frame time and re-applies the tooltip text on every frame until 0.1 s has
            // passed. At 60 fps that is about six calls. The frame that reaches 0.1 s still calls
            // ArrangeUI before the flag is set.
            UIArrangeTimer += Time.deltaTime;
            ArrangeUI();
            if (UIArrangeTimer >= 0.1f)
            {
                UIArranged = true;
            }
        }

        // Step 1 setup runs in the same frame it becomes due, and FollowingUI stays hidden while
        // the status panel is up.
        if (tobeStep == 1 && nowStep == 0)
        {
            StepControl(1);
            FollowingUI.SetActive(false);
            return;
        }
        else if (tobeStep == 1 && nowStep == 1)
        {
            FollowingUI.SetActive(false);
            // When the status panel and the main menu are both inactive, the counters jump to
            // tobeStep 7 and nowStep 6, so the next frame runs StepControl(7) and steps 2–6 are
            // passed over. HideStatusExplainPanel closes the panel and raises tobeStep to 2 in the
            // same call, so this branch no longer matches and StepControl(2) runs instead.
            if (!StatusExplainPanel.activeSelf&& !MainMenuUI.activeSelf)
            {
                Debug.Log("Status is not opened");
                tobeStep = 7;
                nowStep = 6;
            }
            return;
        }
        else if (tobeStep == 2 && nowStep == 1)
        {
            StepControl(2);
            return;
        }
        else if (tobeStep == 2 && nowStep == 2)
        {
            // Waits for the cabinet to be open. It then shows the four gear tooltips, hides the
            // cabinet tooltip and the cabinet mark, and moves toward step 3. Each Find result here
            // is used directly, so all five tooltip children must exist.
            if(CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened == true)
            {
                TooltipCollection.transform.Find("ProtectCoatTooltip").gameObject.SetActive(true);
                TooltipCollection.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(true);
                TooltipCollection.transform.Find("ProtectMaskTooltip").gameObject.SetActive(true);
                TooltipCollection.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(true);

                TooltipCollection.transform.Find("CabinetTooltip").gameObject.SetActive(false);
                
                CabinetMark.SetActive(false);

                tobeStep++;
            }
            return;
        }
        else if (tobeStep == 3 && nowStep == 2)
        {
            StepControl(3);
            return;
        }
        else if (tobeStep == 3 && nowStep == 3)
        {
            // Each gear step, 3 to 6, waits on the WearThis flag of that item's
            // Scenario1ProtectEquipScript.
            if(ProtectCoat.GetComponent<Scenario1ProtectEquipScript>().WearThis == true)
            {
                tobeStep++;
            }
            return;
        }
        else if (tobeStep == 4 && nowStep == 3)
        {
            StepControl(4);
            return;
        }
        else if (tobeStep == 4 && nowStep == 4)
        {
            if (ExperimentGloves.GetComponent<Scenario1ProtectEquipScript>().WearThis == true)
            {
                tobeStep++;
            }
            return;
        }
        else if (tobeStep == 5 && nowStep == 4)
        {
            StepControl(5);
            return;
        }
        else if (tobeStep == 5 && nowStep == 5)
        {
            if (ExperimentMask.GetComponent<Scenario1ProtectEquipScript>().WearThis == true)
            {
                tobeStep++;
            }
            return;
        }
        else if (tobeStep == 6 && nowStep == 5)
        {
            StepControl(6);
            return;
        }
        else if (tobeStep == 6 && nowStep == 6)
        {
            // Step 6 also needs the cabinet closed again, which is why StepControl(6) highlights
            // the doors once more.
            if (ExperimentGoggle.GetComponent<Scenario1ProtectEquipScript>().WearThis == true && !(CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened))
            {
                tobeStep++;
            }
            return;
        }
        else if (tobeStep == 7 && nowStep == 6)
        {
            StepControl(7);
            return;
        }
        else if (tobeStep == 7 && nowStep == 7)
        {
            // The bottle must have been released at least once and must not be held now, so a
            // bottle picked up and still in hand does not pass.
            if ((NitricAcidBottle.GetComponent<Scenario1BottleScript>().GrabbingNow == false) && (NitricAcidBottle.GetComponent<Scenario1BottleScript>().GrabbedAndReleased == true))
            {
                tobeStep++;
            }
            return;
        }
        else if (tobeStep == 8 && nowStep == 7)
        {
            StepControl(8);
            return;
        }
        else if (tobeStep == 8 && nowStep == 8)
        {
            //Not getting MSDS for right answer
        }

        else if (tobeStep == 9 && nowStep == 8)
        {
            // No Update branch leaves step 8. NitricAcidMSDSBookClosed either raises tobeStep to 9
            // on success, which reaches this branch, or sets 10/9 on failure.
            StepControl(9);
            return;
        }
        else if (tobeStep == 9 && nowStep == 9)
        {
            //not getting result of quize
        }
        else if (tobeStep == 10 && nowStep == 9)
        {
            // Step 10 is reached only through the failure branch of NitricAcidMSDSBookClosed.
            StepControl(10);
            return;
        }
    }

    //step = 1 ~ 10
    private void StepControl(int step)
    {
        // nowStep is advanced before the setup, so on the next frame Update finds the counters
        // equal and switches to waiting. Every call from Update passes step equal to tobeStep, and
        // the guide text and narration are chosen by tobeStep.
        nowStep++;

        // For steps 2–10 the narration started below replaces this sound at once, because
        // PlayNarration stops whatever the shared AudioSource is playing.
        PlayUISound("StepUp");

        switch (step)
        {
            case 1:
                ShowStatusExplainPanel();
                FollowingUI.SetActive(false);
                break;
            case 2:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                CabinetMark.SetActive(true);

                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 3:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                // Each gear step turns off the previous item's highlight and turns on the next
                // one. The HighlightingObject is looked up on the item's first child.
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = false;

                ProtectCoat.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 4:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                ProtectCoat.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                ExperimentGloves.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 5:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                ExperimentGloves.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                ExperimentMask.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 6:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                ExperimentMask.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                ExperimentGoggle.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;

                // The doors are highlighted again because step 6 also waits for the cabinet to be
                // closed.
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 7:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                ExperimentGoggle.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;

                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = false;

                // The bottle mark shown here is hidden again in step 8.
                BottleMark.SetActive(true);

                NitricAcidBottle.GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 8:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                BottleMark.SetActive(false);

                NitricAcidBottle.GetComponent<HighlightingObject>().isHighlighting = false;
                MSDSMark.SetActive(true);

                // The MSDS highlight sits three levels down the model hierarchy and is found by
                // exact child names. Renaming any of these children breaks steps 8 to 10.
                MSDS.transform.Find("file_anl (1)").transform.Find("file_ani_002").transform.Find("file_ani_001").GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 9:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                MSDSMark.SetActive(false);

                MSDS.transform.Find("file_anl (1)").transform.Find("file_ani_002").transform.Find("file_ani_001").GetComponent<HighlightingObject>().isHighlighting = false;
                // The quiz appears 7 s later through Invoke by method name, so renaming ShowQuiz
                // would break this call.
                Invoke("ShowQuiz", 7.0f);
                break;
            case 10:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                MSDSMark.SetActive(false);

                MSDS.transform.Find("file_anl (1)").transform.Find("file_ani_002").transform.Find("file_ani_001").GetComponent<HighlightingObject>().isHighlighting = false;
                // After 10 s, GetBackToRetryStep sets both counters to 8. This returns to the MSDS
                // wait without running StepControl(8) again, so the MSDS mark and highlight turned
                // off here stay off.
                Invoke("GetBackToRetryStep", 10.0f);
                break;
            default:
                break;
        }

        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    /// <summary>
    /// Plays a short clip from Resources/UISound on this object's AudioSource, cutting off anything
    /// already playing.
    /// </summary>
    public void PlayUISound(string fileName)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        // Background music is turned down for the clip length plus 0.5 s, so a 1.5 s clip gives
        // 2.0 s. If no clip matches the name, Resources.Load returns null and reading clip.length
        // then throws.
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Uses the same single AudioSource and music ducking as PlayUISound, so a narration and a UI
    /// sound never overlap.
    /// </summary>
    public void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void StopNarration()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Maps steps 2–10 to GuideNarr[step - 2], so step 7 plays entry 5. Any other step plays
    /// nothing.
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
                PlayNarration(GuideNarr[4]);
                break;
            case 7:
                PlayNarration(GuideNarr[5]);
                break;
            case 8:
                PlayNarration(GuideNarr[6]);
                break;
            case 9:
                PlayNarration(GuideNarr[7]);
                break;
            case 10:
                PlayNarration(GuideNarr[8]);
                break;
            default:
                break;
        }
    }

    private void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);
    }

    private void HideStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(false);
        // Moves from step 1 to step 2 in the same call that hides the panel, before Update can see
        // the panel closed.
        tobeStep++;
    }

    /// <summary>
    /// Hides the main menu first when it is active, so the menu and the MSDS book are never open
    /// together.
    /// </summary>
    private void ShowNitricAcidMSDSBook()
    {
        if (MainMenuUI.activeInHierarchy == true)
        {
            MainMenuUI.SetActive(false);
        }
        MSDSBookUI.SetActive(true);
    }

    /// <summary>
    /// In the 8/8 wait, success raises tobeStep to 9 so that Update runs StepControl(9) and the
    /// quiz follows. Failure sets 10/9 so that Update runs StepControl(10), which later sends the
    /// user back to step 8. Called at any other point, the success branch simply adds one to
    /// tobeStep.
    /// </summary>
    public void NitricAcidMSDSBookClosed()
    {
        Debug.Log("NitricAcidMSDSBookClosed");
        if(AllCheckMarkRight == true)
        {
            PlayUISound("MissionComplete");
            tobeStep++;
        }
        else
        {
            PlayUISound("YouLose");
            tobeStep = 10;
            nowStep = 9;
        }
    }

    private void GetBackToRetryStep()
    {
        // Equal counters put Update back into the step-8 wait.
        tobeStep = 8;
        nowStep = 8;
    }

    private void ShowQuiz()
    {
        HideWhenQuizShow.SetActive(false);
        Scenario1Quiz.SetActive(true);
    }

    public void GetUserAnswer(int ansNum)
    { 
            
    }

    private void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    IEnumerator LoadHomeMenuScene()
    {
        // Fades out with the Fading component on this object and waits for the fade time it
        // returns before loading the HomeMenu scene. The method has an effect only when started as
        // a coroutine.
        float fadeTime = this.gameObject.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        //This is where you can do your level switching
        SceneManager.LoadScene("HomeMenu");
    }

    private void TryAgainToQuiz()
    {

    }

    private bool GetResultOfLabelWorks()
    {
        return false;
    }

    public void MissionFailStep()
    {
        // Only adds one to tobeStep, so what happens next depends on the current counter pair.
        tobeStep++;
    }

    public void MissionSuccessStep()
    {
        // Sets 8/7 so that the next Update runs StepControl(8), the MSDS step.
        tobeStep = 8;
        nowStep = 7;
    }

    public void GetBackToStep3()
    {
        Debug.Log("GetBackToStep3");
    }

    private void RetryLabeling()
    {

    }

    private void ShowMessageBoxWithString(string msg)
    {
    }

    //Show FollowingGuideText UI
    private void ShowFollowingGuideText(int step)
    {
        // Always activates FollowingUI. The text changes only for steps 2–10, using
        // FollowingGuideText[step - 2], so step 4 shows entry 2. The text is left unchanged when
        // the text object is unassigned.
        FollowingUI.SetActive(true);
        Debug.Log("ShowFollowingGuideText");
        if (FollowingGuideTextObj)
        {
            switch (step)
            {
                case 2:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[0];
                    break;
                case 3:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[1];
                    break;
                case 4:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[2];
                    break;
                case 5:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[3];
                    break;
                case 6:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[4];
                    break;
                case 7:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[5];
                    break;
                case 8:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[6];
                    break;
                case 9:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[7];
                    break;
                case 10:
                    FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[8];
                    break;
                default:
                    break;
            }
            
        }
    }

    //Show WhiteBoardGuide UI
    private void ShowWhiteBoardText(int step)
    {
        // Uses the same step - 2 mapping over WhiteBoardGuide, so step 10 needs a ninth line in
        // the whiteboard file.
        if (WhiteBoardText)
        {
            switch (step)
            {
                case 2:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[0];
                    break;
                case 3:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[1];
                    break;
                case 4:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[2];
                    break;
                case 5:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[3];
                    break;
                case 6:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[4];
                    break;
                case 7:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[5];
                    break;
                case 8:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[6];
                    break;
                case 9:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[7];
                    break;
                case 10:
                    WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = WhiteBoardGuide[8];
                    break;
                default:
                    break;
            }

        }
    }

    //Show WhiteBoardGuide UI with specific string
    private void ShowWhiteBoardTextWithString(string msg)
    {
        if (WhiteBoardText)
        {
            WhiteBoardText.GetComponent<UnityEngine.UI.Text>().text = msg;
        }
    }

    //Check if two object is close enough
    private bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        bool result = false;
        float distance = Vector3.Distance(object1.transform.position, object2.transform.position);
        // The range is inclusive: objects exactly 0.5 apart count as in range when range is 0.5.
        if (distance <= range) result = true;
        return result;
    }

    //Get distance between two objects
    private float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
    {
        return Vector3.Distance(object1.transform.position, object2.transform.position);
    }

    public void ChangeLanguage()
    {
        // Reloads text, sprites and clips in the newly stored language, then re-applies the
        // tooltip text, which also hides the four gear tooltips again. For steps 2–10 the guide
        // text is rewritten, but FollowingUI is deactivated afterwards, so the new text only
        // becomes visible the next time the panel is shown. A narration already playing keeps its
        // old clip.
        Debug.Log("Changing Language");
        LoadText();
        LoadSprite();
        LoadAudio();
        
        //change UI only
        //TooltipText
        ArrangeUI();
        //FollowingText
        if (tobeStep >= 2 && tobeStep <= 10)
        {
            ShowFollowingGuideText(tobeStep);
        }
        FollowingUI.SetActive(false);
    }
}
