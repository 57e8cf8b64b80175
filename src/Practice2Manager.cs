/*
 * Runs the scenario 2 practice. It loads tooltip texts and narration clips in Korean or English
 * according to the isKorean PlayerPrefs value, and it steps through the practice, refreshing the
 * frame and playing that step's narration. It also hands the loaded texts to the tooltip
 * components found under the Tooltips object. Narration is dropped while the MSDS object is
 * active. CheckLabelEvent ends the exercise by playing one of the last two clips as the success or
 * failure result.
 */
using UnityEngine;
using System.Collections.Generic;
public class Practice2Manager : PracticeDefaultManager {

    protected Transform TooltipListObj;

    static Practice2Manager _instance;
    /// <summary>
    /// Looks up [GameManager] once and caches its Practice2Manager; `new` hides Manager.Instance,
    /// so code typed as Manager still goes through the base property.
    /// </summary>
    public static new Practice2Manager Instance{
        get{
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<Practice2Manager>();			
			}
			return _instance;
        }
    }

    public GameObject MSDS;

    public override void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        ToolTipText.Clear();
        // The Korean file is read in both branches; the English branch reads again and copies only
        // that second result.
        PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario2/Practice/ToolTipText.txt");
        // Korean needs the key to exist and equal 1; a missing key or any other value selects the
        // English files.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
            }
        }
        else
        {
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario2/Practice/ToolTipText_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
            }
        }
    }

    public override void LoadAudio()
    {
        GuideNarr.Clear();

        //순서 1개
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Clip layout: index 0 situation, 1–6 guide clips SC2_GUI_1..6, 7–8 results, nine
            // clips in all.
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Situation/SC2_SIT_1"));

            for (int i = 0; i < 6; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Guide/SC2_GUI_" + (i + 1)));
            }

            //순서 2개
            for (int i = 1; i < 3; i++)
            {
                // i runs 1..2, so SC2_RES_1 and SC2_RES_2 land at indexes 7 and 8, the last two
                // entries that CheckLabelEvent reads.
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Result/SC2_RES_" + i));
            }
        }
        else
        {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Situation/SC2_SIT_1_En"));

            for (int i = 0; i < 6; i++)
            {
                // English names put _En after the number, e.g. SC2_GUI_3_En.
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Guide/SC2_GUI_" + (i + 1) + "_En"));
            }

            //순서 2개
            for (int i = 1; i < 3; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Result/SC2_RES_" + i + "_En"));
            }
        }
    }

    //TooltipManager 안에있는 NormalBtn에 연결돼어있음.
    public override void NextStep()
    {
        StepCount++;

        // With EndStepCount 6, a click at StepCount 5 makes it 6 and goes to the quiz with no
        // frame refresh or narration.
        if (StepCount >= EndStepCount)
        {
            GotoQuiz();
        }
        else
        {
            FrameCheck();
            PlayNarrationByStep(StepCount);
        }
    }

    /// <summary>
    /// Step-to-clip map: 0→0, 1→1, 2→2, 3 silent, 4→4, 5→6; any other step plays nothing, and clips
    /// 3 and 5 are never reached from here.
    /// </summary>
    public override void PlayNarrationByStep(int step)
    {
        switch (step) {
            case 0:
                PlayNarration(GuideNarr[0]);
                break;
            case 1:
                PlayNarration(GuideNarr[1]);
                break;
            case 2:
                PlayNarration(GuideNarr[2]);
                break;
            case 3:
                break;
            case 4:
                PlayNarration(GuideNarr[4]);
                break;
            case 5:
                PlayNarration(GuideNarr[6]);
                break;
        } 
    }

    public override void PlayNarration(AudioClip clip)
    {
        // While the MSDS object is shown, the clip is discarded, not queued for later.
        if (MSDS.activeSelf == false)
        {
            base.PlayNarration(clip);
        }
    }

    /// <summary>
    /// True plays MissionComplete and the second-to-last clip (SC2_RES_1 under the LoadAudio
    /// layout); false plays YouLose and the last clip.
    /// </summary>
    public virtual void CheckLabelEvent(bool IsClear) {
        if (IsClear) {
            PlayUISound("MissionComplete");
            PlayNarration(GuideNarr[GuideNarr.Count - 2]);
        } else {
            PlayUISound("YouLose");
            PlayNarration(GuideNarr[GuideNarr.Count - 1]);
        }
    }


    public override void SetToolTip()
    {
        //SContents1 Chemicals Prefab 안에 있는 Tooltips 가 SetActive(true) or false(false) 될 때마다 이 함수가 호출된다. 
        //이 함수가 호출되면 Tooltips 하위에 저~엉 밑에 있는 Tooltip1 부터 Tooltip2...까지 자동으로 Find해서 Text만 할당 시켜준다. 
        //객체만 지정되어있다면 텍스트를 파일에 저장된 것으로 할당시켜줌 

        if (TooltipListObj == null)
        {
            // Found by name only on the first call; later calls reuse the cached transform.
            TooltipListObj = GameObject.Find("Tooltips").transform;
        }

        ToolTipList = null;
        // GetComponentsInChildren skips inactive objects by default. Text i goes to tooltip i in
        // hierarchy order, so ToolTipText needs at least as many lines as there are tooltips
        // found.
        ToolTipList = new List<PC_PracticeToolTip>(TooltipListObj.GetComponentsInChildren<PC_PracticeToolTip>());
        for (int i = 0; i < ToolTipList.Count; i++)
        {
            ToolTipList[i].DisplayText = ToolTipText[i];
            ToolTipList[i].gameObject.SetActive(true);
        }

    }
}
