/*
 * Runs the scenario 5 practice. It loads tooltip texts and six narration clips by language, and
 * advances steps through StepControl, which narrates and switches which shield dome and bottle
 * tooltip group is shown. SetToolTip sorts tooltips under Tooltips_Scenario5 into two bottle
 * groups by name prefix. At step 2 dome 0 and group 1 appear after a short delay, and step 3 swaps
 * to dome 1 and group 2. WrongAnswer raises InitializeStatusEvnet, empties the cart and replays
 * the current step. CheckCorrectStepObj decides which object is a valid target for the current
 * step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Practice5Manager : PracticeDefaultManager {

    public Scen5AreaObj Cart;

    protected Transform TooltipListObj;

    static Practice5Manager _instance;
    public static new Practice5Manager Instance{
        get{
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<Practice5Manager>();			
			}
			return _instance;
        }
    }

    public delegate void InitializeStatus();
    /// <summary>
    /// Raised by WrongAnswer without a null check, so it needs a subscriber by the time a wrong
    /// answer happens.
    /// </summary>
    public event InitializeStatus InitializeStatusEvnet;

    /// <summary>
    /// Needs at least two entries: index 0 is shown with bottle group 1, index 1 with group 2.
    /// </summary>
    public GameObject[] ShieldDomes;

    public override void LoadText() {

        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        ToolTipText.Clear();
        // The Korean file is read in both branches; the English branch reads again and copies only
        // that second result.
        PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario5/Practice/ToolTipText_PC.txt");
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
            }
        }
        else
        {
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario5/Practice/ToolTipText_PC_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                ToolTipText.Add(PC_Reader.Instance.resultListString[i]);
            }
        }
    }

    #region BOTTLETOOLTIP 설정관련 변수, 함수
    /// <summary>
    /// Filled by SetToolTip from name prefixes and toggled by StepControl and TooltipDelayActive.
    /// </summary>
    protected List<PC_PracticeToolTip> BottleGroup1 = new List<PC_PracticeToolTip>();
    protected List<PC_PracticeToolTip> BottleGroup2 = new List<PC_PracticeToolTip>();
    #endregion

    public override void LoadAudio() {
        GuideNarr.Clear();
        //순서 1개
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Situation/SC5_SIT_1"));

            //순서 5개
            for (int i = 6; i < 11; i++)
            {
                // i runs 6..10, so SC5_GUI_6..10 sit at indexes 1–5 after the situation clip, six
                // clips in all.
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Guide/SC5_GUI_" + i));
            }
        }
        else
        {
            GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Situation/SC5_SIT_1_En"));

            //순서 5개
            for (int i = 6; i < 11; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Guide/SC5_GUI_" + i + "_En"));
            }
        }

    }

    //TooltipManager 안에있는 NormalBtn에 연결돼어있음.
    public override void NextStep()
    {
        StepCount++;

        if (StepCount >= EndStepCount)
        {
            GotoQuiz();
        }
        else
        {
            FrameCheck();
            // Unlike the other practices, steps go through StepControl so scene objects change
            // along with the narration.
            StepControl(StepCount);
        }
    }

    /// <summary>
    /// Narration always plays first. Step 2 defers its changes by 0.1 s, step 3 swaps at once, and
    /// the other steps only narrate.
    /// </summary>
    public virtual void StepControl(int step) {
        PlayNarrationByStep(step);

        switch (step) {
            case 0:
                break;
            case 2:
                // Invoke calls by method name, so renaming TooltipDelayActive breaks this without
                // a compile error.
                Invoke("TooltipDelayActive", 0.1f);
                break;
            case 3:
                ShieldDomes[0].SetActive(false);
                ShieldDomes[1].SetActive(true);

                foreach (var item in BottleGroup1)
                {
                    item.gameObject.SetActive(false);
                }

                foreach (var item in BottleGroup2)
                {
                    item.gameObject.SetActive(true);
                }
                break;
        }
    }

    protected virtual void TooltipDelayActive() {
        ShieldDomes[0].SetActive(true);
        ShieldDomes[1].SetActive(false);
        foreach (var item in BottleGroup1) {
            item.gameObject.SetActive(true);
        }
        foreach (var item in BottleGroup2) {
            item.gameObject.SetActive(false);
        }
    }


    public override void PlayNarrationByStep(int step)
    {
        // The step is used directly as the index, so it must be below 6.
        PlayNarration(GuideNarr[step]);
    }

    public virtual void WrongAnswerNarration()
    {
        // The last clip is SC5_GUI_10 at index 5, the same clip step 5 plays.
        PlayNarration(GuideNarr[GuideNarr.Count - 1]);
    }

    public override void SetToolTip()
    {
        //SContents1 Chemicals Prefab 안에 있는 Tooltips 가 SetActive(true) or false(false) 될 때마다 이 함수가 호출된다. 
        //이 함수가 호출되면 Tooltips 하위에 저~엉 밑에 있는 Tooltip1 부터 Tooltip2...까지 자동으로 Find해서 Text만 할당 시켜준다. 
        //객체만 지정되어있다면 텍스트를 파일에 저장된 것으로 할당시켜줌 
        BottleGroup1.Clear();
        // Both groups are emptied first so repeated calls don't add tooltips twice.
        BottleGroup2.Clear();

        if (TooltipListObj == null)
        {
            TooltipListObj = GameObject.Find("Tooltips_Scenario5").transform;
        }

        // GetComponentsInChildren skips inactive objects by default. Text i goes to tooltip i in
        // hierarchy order. Visibility is left to StepControl.
        List<PC_PracticeToolTip> TempList = new List<PC_PracticeToolTip>(TooltipListObj.GetComponentsInChildren<PC_PracticeToolTip>());
        for (int i = 0; i < TempList.Count; i++)
        {
            TempList[i].DisplayText = ToolTipText[i];
            // Tooltips matching neither prefix get their text but join no group, so the step logic
            // never toggles them.
            if (TempList[i].gameObject.name.StartsWith("BottleTooltip1"))
            {
                BottleGroup1.Add(TempList[i]);
            }
            else if (TempList[i].gameObject.name.StartsWith("BottleTooltip2"))
            {
                BottleGroup2.Add(TempList[i]);
            }
        }
    }

    public virtual void WrongAnswer() {
        // Subscribers reset their state first, then the cart is emptied, and the current step's
        // frame, narration and object layout are rebuilt.
        InitializeStatusEvnet();
        Cart.BottlesClear();


        FrameCheck();
        StepControl(StepCount);
    }

    public virtual bool CheckCorrectStepObj(Collider collider) {
        // Reads the step through Manager.Instance, the Manager component on [GameManager]. Step 2
        // accepts ChemicalBottle1*, step 3 accepts ChemicalBottle2*, Cart counts at every step
        // except 0 and 1, and Book_Scenario5 counts at any step.
        if (Manager.Instance.stepCount == 2 && collider.name.StartsWith("ChemicalBottle1")) {
            return true;
        }
        if (Manager.Instance.stepCount == 3 && collider.name.StartsWith("ChemicalBottle2")) {
            return true;
        }
        if (Manager.Instance.stepCount != 0 && Manager.Instance.stepCount != 1 && collider.name == "Cart") {
            return true;
        }
        if (collider.name == "Book_Scenario5") {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same rules as the Collider overload except Book_Scenario5 is not accepted, e.g. at step 3
    /// "Cart" is true and "ChemicalBottle1_a" false.
    /// </summary>
    public virtual bool CheckCorrectStepObj(string name) {
        if (Manager.Instance.stepCount == 2 && name.StartsWith("ChemicalBottle1")) {
            return true;
        }
        if (Manager.Instance.stepCount == 3 && name.StartsWith("ChemicalBottle2")) {
            return true;
        }
        if (Manager.Instance.stepCount != 0 && Manager.Instance.stepCount != 1 && name == "Cart") {
            return true;
        }
        return false;
    }
}
