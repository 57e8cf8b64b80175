/*
 * Drives the first practice scenario as a numbered sequence of steps. LoadText reads the guide,
 * whiteboard and tooltip lines for the current language, and SetToolTip pushes the tooltip lines
 * onto the PC_PracticeToolTip list. StepControl adds one to nowStep and in turn highlights the
 * cabinet doors, each protective item, the nitric acid bottle and the MSDS. Handlers such as
 * HideStatusExplainPanel, NitricAcidMSDSBookClosed and MissionSuccessStep move tobeStep, and timed
 * Invoke calls either open the quiz or rewind to the MSDS step. Narration and UI sounds share this
 * object's AudioSource and lower the background music while they play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using VRTK;

public class PC_PracticeScenario1Manager : MonoBehaviour {

    /// <summary>
    /// Counts the steps already run; StepControl adds one per call, and the MSDS outcome handlers
    /// set it directly.
    /// </summary>
    public int nowStep;
    /// <summary>
    /// The step the scenario should reach; HideStatusExplainPanel, NitricAcidMSDSBookClosed,
    /// MissionFailStep, MissionSuccessStep and GetBackToRetryStep move it, and StepControl passes
    /// it to PlayNarrationByStep.
    /// </summary>
    public int tobeStep;

    public GameObject TooltipCollection;

    public GameObject BGMusicManager;

    public GameObject HideWhenQuizShow;

    public string defaultTextPath;

    List<string> FollowingGuideText = new List<string>();

    List<string> WhiteBoardGuide = new List<string>();

    List<string> ToolTipText = new List<string>();

    List<Sprite> QuizResultMsgSprite = new List<Sprite>();

    /// <summary>
    /// Holds nine guide clips, one for each of steps 2 to 10; it is filled by LoadAudio, which
    /// within this class only ChangeLanguage calls.
    /// </summary>
    List<AudioClip> GuideNarr = new List<AudioClip>();

    public GameObject StatusExplainText;
    public GameObject StatusExplainPanel;
    public GameObject CabinetDoorManager;
    public GameObject ProtectCoat;
    public GameObject ExperimentGloves;
    public GameObject ExperimentMask;
    public GameObject ExperimentGoggle;
    public GameObject NitricAcidBottle;
    public GameObject MSDS;

    public bool MSDSOpened;
    public GameObject MSDSBookUI;
    public GameObject MainMenuUI;

    /// <summary>
    /// Nothing reads it; AllCheckMarkRight is what decides the MSDS outcome.
    /// </summary>
    public int[] RightCheckMarkList = { 1, 3, 9, 10 };
    /// <summary>
    /// Set outside this class; NitricAcidMSDSBookClosed reads it to choose between the success path
    /// and the retry path.
    /// </summary>
    public bool AllCheckMarkRight;

    List<string> StatusExplainString = new List<string>();

    // Quiz
    public List<PC_PracticeToolTip> ToolTipList = new List<PC_PracticeToolTip>();
    public GameObject Scenario1Quiz;

    public GameObject SteamVRLoadLevel;

    public GameObject LeftDoor;
    public GameObject RightDoor;

    public GameObject CabinetMark;
    public GameObject BottleMark;
    public GameObject MSDSMark;

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Pairs ToolTipList entries with ToolTipText lines by index, so the tooltip file needs at
    /// least ToolTipList.Count lines or the indexing throws; assigning DisplayText rebuilds each
    /// tooltip.
    /// </summary>
    public void SetToolTip()
    {
        for (int i = 0; i < ToolTipList.Count; i++)
        {
            ToolTipList[i].DisplayText = ToolTipText[i];
            ToolTipList[i].gameObject.SetActive(true);
        }
    }

    private void OnEnable()
    {
        // Runs on every enable, and on the first one before Start, so the shared singleton names
        // scenario 1 before Init loads anything.
        AppSingleton.Instance.StudyScenarioNum = 1;
    }

    public void Init()
    {
        // LoadText has to run first because SetToolTip reads ToolTipText.
        LoadText();
        SetToolTip();
    }

    void LoadAudio()
    {
        GuideNarr.Clear();
        // A missing isKorean key counts as English, so only a stored 1 selects the Korean clips
        // SC1_GUI_1 to SC1_GUI_9; otherwise the _En clips load.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1).ToString()));
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1).ToString() + "_En"));

            }
        }

    }

    void LoadSprite()
    {
        // Index 0 holds Quiz_O and index 1 holds Quiz_X, with _En variants used when not Korean.
        QuizResultMsgSprite.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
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
        // A file-system path under Application.dataPath that PC_Reader.ReadFile receives directly.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        // Clearing first stops a language switch from appending the new lines after the old ones.
        FollowingGuideText.Clear();
        WhiteBoardGuide.Clear();
        ToolTipText.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Each ReadFile leaves its lines in PC_Reader.Instance.resultListString, and they are
            // copied into this class's own list before the next ReadFile call.
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1FollowingGuide.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                FollowingGuideText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1WhiteboardGuide.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                WhiteBoardGuide.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("WhiteBoardGuide " + i + " = " + WhiteBoardGuide[i]);
            }

            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1ToolTipText.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
        else
        {
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1FollowingGuide_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                FollowingGuideText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1WhiteboardGuide_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                WhiteBoardGuide.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("WhiteBoardGuide " + i + " = " + WhiteBoardGuide[i]);
            }

            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1ToolTipText_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }

        }

    }

    void ArrangeUI()
    {
        if (TooltipCollection.transform.Find("MSDSTooltip"))
        {
            // The MSDS tooltip also gets its text written straight into both canvas faces.
            TooltipCollection.transform.Find("MSDSTooltip").transform.Find("TooltipCanvas").transform.Find("UITextFront").GetComponent<Text>().text = ToolTipText[0];
            TooltipCollection.transform.Find("MSDSTooltip").transform.Find("TooltipCanvas").transform.Find("UITextReverse").GetComponent<Text>().text = ToolTipText[0];
            TooltipCollection.transform.Find("MSDSTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[0];
        }
        if (TooltipCollection.transform.Find("NitricAcidBottleTooltip"))
        {
            TooltipCollection.transform.Find("NitricAcidBottleTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[1];
        }
        if (TooltipCollection.transform.Find("ProtectCoatTooltip"))
        {
            TooltipCollection.transform.Find("ProtectCoatTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[2];
        }
        if (TooltipCollection.transform.Find("ProtectGlovesTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGlovesTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[3];
        }
        if (TooltipCollection.transform.Find("ProtectMaskTooltip"))
        {
            TooltipCollection.transform.Find("ProtectMaskTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[4];
        }
        if (TooltipCollection.transform.Find("ProtectGoggleTooltip"))
        {
            TooltipCollection.transform.Find("ProtectGoggleTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[5];
        }
        if (TooltipCollection.transform.Find("CabinetTooltip"))
        {
            TooltipCollection.transform.Find("CabinetTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[6];
        }
        //숨겨논 툴팁 UI 다시 비활성화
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

    
    /// <summary>
    /// Runs the side effects of the given step and adds one to nowStep whatever the step is; a step
    /// outside 1 to 10 only counts up and plays the sound. Narration follows tobeStep, not the step
    /// argument.
    /// </summary>
    void StepControl(int step)
    {
        nowStep++;
        PlayUISound("StepUp");

        switch (step)
        {
            case 1:
                ShowStatusExplainPanel();
                break;
            case 2:
                PlayNarrationByStep(tobeStep);
                // The doors light up here and again at step 6, and are cleared at steps 3 and 7.
                CabinetMark.SetActive(true);
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;

                break;
            case 3:
                PlayNarrationByStep(tobeStep);
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                // Each gear step clears the highlight on the previous item and lights the next
                // one, using the HighlightingObject on the item's first child.
                ProtectCoat.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 4:
                PlayNarrationByStep(tobeStep);
                ProtectCoat.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                ExperimentGloves.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 5:
                PlayNarrationByStep(tobeStep);
                ExperimentGloves.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                ExperimentMask.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 6:
                PlayNarrationByStep(tobeStep);
                ExperimentMask.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                ExperimentGoggle.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 7:
                PlayNarrationByStep(tobeStep);
                ExperimentGoggle.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                BottleMark.SetActive(true);
                NitricAcidBottle.GetComponent<HighlightingObject>().isHighlighting = true;
                break;
            case 8:
                PlayNarrationByStep(tobeStep);
                BottleMark.SetActive(false);
                NitricAcidBottle.GetComponent<HighlightingObject>().isHighlighting = false;
                MSDSMark.SetActive(true);
                MSDS.transform.Find("MSDS").GetComponent<HighlightingObject>().isHighlighting = true;
                //질산의 MSDS 북 열 수 있게
                break;
            case 9:
                PlayNarrationByStep(tobeStep);
                MSDSMark.SetActive(false);
                MSDS.transform.Find("MSDS").GetComponent<HighlightingObject>().isHighlighting = false;
                // On the success path the quiz opens 7 seconds later.
                Invoke("ShowQuiz", 7f);
                break;
            case 10:
                // Failure path: NitricAcidMSDSBookClosed sets tobeStep to 10 and nowStep to 9 to
                // get here, and GetBackToRetryStep puts both counters at 8 ten seconds later.
                PlayNarrationByStep(tobeStep);
                MSDSMark.SetActive(false);
                MSDS.transform.Find("MSDS").GetComponent<HighlightingObject>().isHighlighting = false;
                //틀릴 시 정보 창 다시 열람 단계로
                Invoke("GetBackToRetryStep", 10f);
                break;
        }
        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    /// <summary>
    /// UI sounds and narration share this object's AudioSource, so starting one stops the other;
    /// the music is lowered for the clip length plus half a second, for example 1.2 s for a 0.7 s
    /// clip.
    /// </summary>
    public void PlayUISound(string fileName)
    {
        if (this.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<AudioSource>().Stop();
        }
        this.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(this.GetComponent<AudioSource>().clip.length + 0.5f);
        this.GetComponent<AudioSource>().Play();
    }

    public void PlayNarration(AudioClip clip)
    {
        if (this.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<AudioSource>().Stop();
        }

        this.GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + this.GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(this.GetComponent<AudioSource>().clip.length + 0.5f);
        this.GetComponent<AudioSource>().Play();
    }

    public void StopNarration()
    {
        if (this.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Step n from 2 to 10 plays GuideNarr[n - 2], so step 8 plays the clip at index 6; any other
    /// step plays nothing.
    /// </summary>
    void PlayNarrationByStep(int step)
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
        }
    }

    void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);

    }

    void HideStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(false);
        // Closing the status panel is what moves tobeStep past step 1.
        tobeStep++;
    }

    //Practice 1 추가부분

    void ShowNitricAcidMSDSBook()
    {
        //메인메뉴가 켜져있을 때
        if (MainMenuUI.activeInHierarchy)
        {
            // Closes the main menu so that it and the MSDS book are not open at the same time.
            MainMenuUI.SetActive(false);
        }
        MSDSBookUI.SetActive(true);
    }

    public void NitricAcidMSDSBookClosed()
    {
        // Closing the book has no effect on progress unless tobeStep is 8.
        if (tobeStep != 8)
            return;

        Debug.Log("NitricAcidMSDSBookClosed");

        // Success moves tobeStep to 9, the step that opens the quiz; failure sets tobeStep to 10
        // and nowStep to 9, which leads to the retry branch.
        if (AllCheckMarkRight)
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

    void GetBackToRetryStep()
    {
        // Puts both counters back at 8, the value at which NitricAcidMSDSBookClosed again accepts
        // the book being closed.
        tobeStep = 8;
        nowStep = 8;
    }

    void ShowQuiz()
    {
        // Hides the HideWhenQuizShow group before the quiz is shown.
        HideWhenQuizShow.SetActive(false);
        Scenario1Quiz.SetActive(true);
    }

    IEnumerator LoadHomeMenuScene()
    {
        //Start fading and store how many seconds it takes
        float fadeTime = transform.GetComponent<Fading>().BeginFade(1);

        //Wait for fading to finish before the creating new Scene and exiting this one.
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    //참고할 코드
    bool GetResultOfLabelWorks()
    {
        return false;
    }

    public void MissionFailStep()
    {
        // Advances tobeStep by one from its current value.
        tobeStep++;
    }

    public void MissionSuccessStep()//성공했을 때 이걸로 준비단계 끝내면 됌
    {
        // Leaves nowStep one step behind tobeStep, at 7 and 8, on the MSDS step.
        tobeStep = 8;
        nowStep = 7;
    }

    public void GetBackToStep3()
    {
        Debug.Log("GetBackToStep3");
    }

    

    void RetryLabeling()
    {
    }

    void ShowMessageBoxWithString(string msg)
    {
    }

    //두 개의 GameObject가 시설 범위 내에 인지
    bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        bool result = false;
        float distance = Vector3.Distance(object1.transform.position, object2.transform.position);

        // The check is inclusive: two objects exactly range apart, for example distance 2 with
        // range 2, count as in range.
        if (distance <= range)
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
        // The order matters: LoadText fills ToolTipText before ArrangeUI indexes it, and LoadAudio
        // refills GuideNarr for later narration.
        Debug.Log("Changing Language");
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();
    }
}
