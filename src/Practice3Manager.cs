/*
 * Runs the scenario 3 practice. Narration is one situation clip plus six guide clips chosen by the
 * isKorean setting, and tooltip texts come from the base LoadText. Each step plays the clip whose
 * index equals StepCount. Start starts music and the StepUp sound, and in training it calls
 * FirstPage after 0.1 s. Reaching EndStepCount clamps StepCount back before the quiz starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Practice3Manager : PracticeDefaultManager {

    protected Transform TooltipListObj;

    static Practice3Manager _instance;
    public static new Practice3Manager Instance{
        get{
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<Practice3Manager>();			
			}
			return _instance;
        }
    }

    public override void LoadText() {
        base.LoadText();
    }

    public override void LoadAudio() {
        GuideNarr.Clear();
        //순서 1개
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Situation/SC3_SIT_1"));

            // Index 0 is the situation clip and indexes 1–6 hold SC3_GUI_1..6, so steps 0 to 6
            // each have a clip.
            for (int i = 0; i < 6; i++) {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Guide/SC3_GUI_" + (i+1)));
            }
        }
        else{
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Situation/SC3_SIT_1_En"));

            for (int i = 0; i < 6; i++) {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Guide/SC3_GUI_" + (i+1) + "_En"));
            }
        }
    }

    protected override void Start()
    {
        BGMusicManager.BGMusicStart();
        PlayUISound("StepUp");
        if (LevelManager.Instance.IsTraining())
        {
            // Invoke calls by method name, so renaming FirstPage breaks this without a compile
            // error.
            Invoke("FirstPage", 0.1f);
        }
    }

    //TooltipManager 안에있는 NormalBtn에 연결돼어있음.
    public override void NextStep()
    {
        StepCount++;

        if (StepCount >= EndStepCount)
        {
            // Pulls StepCount back to the last step before the quiz, e.g. EndStepCount 7 leaves it
            // at 6, so it stays a valid step index afterwards.
            StepCount = EndstepCount - 1;
            GotoQuiz();
        }
        else
        {
            FrameCheck();
            PlayNarrationByStep(StepCount);
        }
    }

    public override void PlayNarrationByStep(int step)
    {
        // Indexes by the StepCount field, not the step argument; from NextStep both are equal.
        // StepCount must be below GuideNarr.Count (7).
        PlayNarration(GuideNarr[StepCount]);
    }

    public virtual void DelayNarrations() {
        // Replays the current step's clip using the same lookup as PlayNarrationByStep.
        PlayNarration(GuideNarr[StepCount]);
    }

    public override void SetToolTip()
    {
        //SContents1 Chemicals Prefab 안에 있는 Tooltips 가 SetActive(true) or false(false) 될 때마다 이 함수가 호출된다. 
        //이 함수가 호출되면 Tooltips 하위에 저~엉 밑에 있는 Tooltip1 부터 Tooltip2...까지 자동으로 Find해서 Text만 할당 시켜준다. 
        //객체만 지정되어있다면 텍스트를 파일에 저장된 것으로 할당시켜줌 

        if (TooltipListObj == null)
        {
            TooltipListObj = GameObject.Find("Tooltips").transform;
        }

        ToolTipList = null;
        // Inactive tooltips are not found. Text i goes to tooltip i in hierarchy order, so
        // ToolTipText needs at least as many lines as there are tooltips.
        ToolTipList = new List<PC_PracticeToolTip>(TooltipListObj.GetComponentsInChildren<PC_PracticeToolTip>());
        for (int i = 0; i < ToolTipList.Count; i++)
        {
            ToolTipList[i].DisplayText = ToolTipText[i];
            ToolTipList[i].gameObject.SetActive(true);
        }

    }

}
