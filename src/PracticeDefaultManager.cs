/*
 * Drives a practice scene: it loads Korean or English tooltip text, quiz result sprites and guide
 * narration, and plays the narration tied to each step. FirstPage runs Init, which reads the scene
 * number before loading, so text paths use the right scenario folder. Kr_En_Init, subscribed while
 * enabled, reloads the same resources on a language switch without re-reading the scene number.
 * NextStep advances StepCount and replays narration, and GotoQuiz hides scene objects before
 * handing control to the quiz manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PracticeDefaultManager : Manager
{
    protected List<Sprite> QuizResultMsgSprite = new List<Sprite>();
    protected List<AudioClip> GuideNarr = new List<AudioClip>();
    protected List<string> ToolTipText = new List<string>();
    protected string defaultTextPath;
    public string TargetSceneName;
    public int SceneNum;

    public List<PC_PracticeToolTip> ToolTipList = new List<PC_PracticeToolTip>();
    public QuizManager_PC quizmanager_pc;

    private static PracticeDefaultManager _instance;
    /// <summary>
    /// Looked up lazily from the object named "[GameManager]"; if that object is absent, m is null
    /// and the GetComponent call throws.
    /// </summary>
    public static PracticeDefaultManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject m = GameObject.Find("[GameManager]");
                _instance = m.GetComponent<PracticeDefaultManager>();
            }
            return _instance;
        }
    }

    protected override void OnEnable()
    {
        TopMenuGUIManager.Instance.Kr_En_Init_event += Kr_En_Init;
    }

    protected virtual void OnDisable()
    {
        // Pairs the subscription made in OnEnable so that repeated enable cycles do not stack
        // duplicate handlers.
        TopMenuGUIManager.Instance.Kr_En_Init_event -= Kr_En_Init;
    }

    protected override void FirstPage()
    {
        Debug.Log("*****FirstPage / NAME : " + gameObject.name);
        Init();
        FrameCheck();
        PlayNarrationByStep(StepCount);
    }

    public virtual void Init()
    {
        GetSceneNum();
        LoadText();
        LoadAudio();
        LoadSprite();
        SetToolTip();
    }

    /// <summary>
    /// The scene number selects the "ScenarioN" text folder in LoadText.
    /// </summary>
    public virtual void GetSceneNum()
    {
        TargetSceneName = SceneManager.GetActiveScene().name;
        if (TargetSceneName.Contains("AssetBundle"))
        {
            SceneNum = 1;
        }
        else
        {
            // Reads the single character four from the end, so a name ending in "5abc" gives 5; a
            // non-digit there makes int.Parse throw a FormatException.
            SceneNum = int.Parse(TargetSceneName.Substring(TargetSceneName.Length - 4, 1));
        }
    }

    /// <summary>
    /// Uses the SceneNum set earlier by Init, then replays the current step's narration in the
    /// newly chosen language.
    /// </summary>
    public virtual void Kr_En_Init()
    {
        LoadText();
        LoadAudio();
        LoadSprite();
        SetToolTip();
        PlayNarrationByStep(StepCount);
    }

    public virtual void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        ToolTipText.Clear();
        PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario" + SceneNum + "/Practice/Practice" + SceneNum + "ToolTipText.txt");
        // Korean applies only when the stored flag is exactly 1; a missing key or any other value
        // falls through to English.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
        else
        {
            // This branch copies resultListString only after the English file is read.
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario" + SceneNum + "/Practice/Practice" + SceneNum + "ToolTipText_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
    }

    public virtual void LoadSprite()
    {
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

    public virtual void LoadAudio()
    {
        // Fills eleven clips: index 0 is the situation clip, 1 to 9 are guide clips 1 to 9, and 10
        // is the MSDS guide. The indices used in PlayNarrationByStep and PlayETCNarration depend
        // on this order.
        GuideNarr.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Situation/SC1_SIT_1"));
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1)));
            }
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_MSDSGuide"));
        }
        else
        {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Situation/SC1_SIT_1_En"));
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_GUI_" + (i + 1) + "_En"));
            }
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_MSDSGuide_En"));
        }
    }

    public virtual void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Stop();

        GetComponent<AudioSource>().clip = clip;
        // Background music is lowered for the clip length plus half a second, so a 4 s clip ducks
        // it for 4.5 s.
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public virtual bool IsPlayNarration()
    {
        return GetComponent<AudioSource>().isPlaying;
    }

    public virtual void PlayNarrationByStep(int step)
    {
        switch (step)
        {
            case (int)Seq.S1_Amb_Online:
                PlayNarration(GuideNarr[0]);
                break;
            case (int)Seq.S2_Amb_Observe:
                // Index 6 is guide clip 6; indices 7 to 9 below map to guide clips 7 to 9, and
                // steps without a case play nothing.
                PlayNarration(GuideNarr[6]);
                break;
            case (int)Seq.S4_Quiz:
                PlayNarration(GuideNarr[7]);
                break;
            case (int)Seq.S5_MSDS_Show:
                PlayNarration(GuideNarr[8]);
                break;
            case (int)Seq.S6_Show_MSDSDetail:
                PlayNarration(GuideNarr[9]);
                break;
            default:
                break;
        }
    }

    public virtual void PlayETCNarration(NarrType type)
    {
        switch (type)
        {
            case NarrType.MSDS:
                // The last entry is the MSDS guide clip added at the end of LoadAudio.
                PlayNarration(GuideNarr[GuideNarr.Count - 1]);
                break;
        }
    }

    public override void NextStep()
    {
        // The counter is incremented before the end check: with EndStepCount 5 and StepCount 4, it
        // becomes 5 and returns without running FrameCheck or narration.
        StepCount++;
        if (StepCount >= EndStepCount)
        {
            return;
        }
        FrameCheck();
        PlayNarrationByStep(StepCount);
    }

    public virtual void SetToolTip()
    {
        for (int i = 0; i < ToolTipList.Count; i++)
        {
            // Tooltip i receives text line i, so the text file must have at least as many lines as
            // ToolTipList has entries, or indexing throws.
            ToolTipList[i].DisplayText = ToolTipText[i];
            ToolTipList[i].gameObject.SetActive(true);
        }
    }

    public virtual void ActiveToolTip(bool IsActive)
    {
        for (int i = 0; i < ToolTipList.Count; i++)
        {
            ToolTipList[i].gameObject.SetActive(IsActive);
        }
    }

    protected virtual void GotoQuiz()
    {
        // GameObject.Find only finds active objects, so objects that are already hidden are
        // skipped by the null checks.
        if (GameObject.Find("FHT") != null)
            GameObject.Find("FHT").SetActive(false);
        if (GameObject.Find("[Dataview]") != null)
            GameObject.Find("[Dataview]").SetActive(false);
        if (GameObject.Find("HideWhenQuizShow") != null)
            GameObject.Find("HideWhenQuizShow").SetActive(false);
        quizmanager_pc.SetActive();
    }
}
