/*
 * Runs a per-scenario quiz panel. Init reads the scenario number from PracticeDefaultManager, then
 * loads question and answer texts, result sprites and narration for the language stored in
 * PlayerPrefs. It then lays out the current page and plays its narration. LoadQuizData takes the
 * answer key from a shared QuizDATA.txt, putting it into Answers or, for multi-pick quizzes, into
 * Scen3Answer. An answer check swaps the panels for a result image and, five seconds later, either
 * retries, advances through NextPage, or saves the scenario as finished and loads the main level.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class QuizManager_PC : MonoBehaviour
{
    /// <summary>
    /// Zero-based index of the current page into QuizDatas, QuizNarr and Answers; in this class
    /// only NextPage changes it, and Init leaves it alone, so a language reload redraws the same
    /// page.
    /// </summary>
    protected int PageNum;
    public Image QuizBG;
    public Text QuizText;
    public LayoutElement BotMenu;
    public Transform AnswerContainer;
    public Transform AnswerContainer_Vertical;
    public Transform AnswerContainer_OX;
    public Transform AnswerContainer_Multiple;
    public GameObject DoneBtn;
    public GameObject ResultMsg;
    public Image ResultMsgImage;
    public GameObject PracticecenterImage;
    private string defaultTextPath;

    /// <summary>
    /// Answer slots of the active layout in hierarchy order, filled by ArrangeUI; the multi-pick
    /// handlers index it by answer number minus one.
    /// </summary>
    protected QuizAnswer_PC[] QuizAnswers;

    private static QuizManager_PC _instance;
    /// <summary>
    /// Found on first use from the object named "[GUIManager]" and cached after that.
    /// </summary>
    public static QuizManager_PC Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("[GUIManager]");
                _instance = go.GetComponent<QuizManager_PC>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// The first two children of this object, cached lazily by QuizPanelActive.
    /// </summary>
    private GameObject mainmenupanel;
    private GameObject BottomMainMenuPanel;

    /// <summary>
    /// Init keeps itself subscribed once, so this one removal drops it.
    /// </summary>
    private void OnDisable()
    {
        TopMenuGUIManager.Instance.Kr_En_Init_event -= Init;
    }

    /// <summary>
    /// Entry point that shows the panel, flags the UI as open on Manager, and subscribes Init to
    /// Kr_En_Init_event before the first Init run.
    /// </summary>
    public void SetActive()
    {
        gameObject.SetActive(true);
        Manager.Instance.UI_IsOpen = true;
        TopMenuGUIManager.Instance.Kr_En_Init_event += Init;
        Init();

    }

    protected string TargetSceneName = string.Empty;
    protected int SceneNum = -1;

    /// <summary>
    /// One page per line of the scenario's question file, rebuilt by LoadText.
    /// </summary>
    private List<QuizData> QuizDatas = new List<QuizData>();

    /// <summary>
    /// Narration clips in page order, read at PageNum.
    /// </summary>
    private List<AudioClip> QuizNarr = new List<AudioClip>();
    /// <summary>
    /// Index 0 is shown for a correct answer with pages left, index 1 for any wrong answer.
    /// </summary>
    private List<Sprite> QuizNextResultMsgSprite = new List<Sprite>();
    /// <summary>
    /// Index 0 is shown when the last page is answered correctly.
    /// </summary>
    private List<Sprite> QuizFinishResultMsgSprite = new List<Sprite>();

    /// <summary>
    /// Single-choice key with one value per page in file order, compared as-is with the number
    /// passed to CheckUserAnswer(int).
    /// </summary>
    protected List<int> Answers = new List<int>();
    /// <summary>
    /// Multi-pick key: flag i is true when answer i+1 must be picked.
    /// </summary>
    protected bool[] Scen3Answer = new bool[4];
    /// <summary>
    /// The learner's current multi-pick choices, indexed the same way as Scen3Answer.
    /// </summary>
    protected bool[] Select3Answer = new bool[4];
    protected List<int> MultipleAnswer = new List<int>();

    public virtual void Init()
    {
        // Removing before adding means repeated Init calls, including ones raised by the event
        // itself, add no further copies of the handler.
        TopMenuGUIManager.Instance.Kr_En_Init_event -= Init;
        TopMenuGUIManager.Instance.Kr_En_Init_event += Init;

        TargetSceneName = PracticeDefaultManager.Instance.TargetSceneName;
        SceneNum = PracticeDefaultManager.Instance.SceneNum;

        // The center image is shown only for scenario 2.
        if (SceneNum == 2)
        {
            PracticecenterImage.SetActive(true);
        }
        else
        {
            PracticecenterImage.SetActive(false);
        }


        // Order matters: LoadText fills QuizDatas and sets defaultTextPath, which ArrangeUI and
        // LoadQuizData both use, and LoadAudio must fill QuizNarr before NarrationPlay indexes it.
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();
        // Answers is cleared and rebuilt here, so a rerun after a language change does not
        // duplicate the key.
        LoadQuizData();
        NarrationPlay();
    }


    public virtual void NarrationPlay()
    {
        // QuizNarr needs an entry at the current PageNum.
        PracticeDefaultManager.Instance.PlayNarration(QuizNarr[PageNum]);
    }
    public virtual void ArrangeUI()
    {
        // Sets the question text, then chooses the answer layout from the page's quiz type; each
        // case sets the bottom menu height, turns on its container and gathers that container's
        // answer slots.
        QuizText.text = QuizDatas[PageNum].Question;

        switch (QuizDatas[PageNum].quizType)
        {
            case QuizType.Quadruple:
                BotMenu.preferredHeight = 166f;
                AnswerContainer.gameObject.SetActive(true);
                QuizAnswers = AnswerContainer.GetComponentsInChildren<QuizAnswer_PC>();
                break;
            case QuizType.Triple:
                // The vertical three-answer layout needs a taller bottom menu: 250 instead of 166.
                BotMenu.preferredHeight = 250f;
                AnswerContainer_Vertical.gameObject.SetActive(true);
                QuizAnswers = AnswerContainer_Vertical.GetComponentsInChildren<QuizAnswer_PC>();
                break;
            case QuizType.OX:
                BotMenu.preferredHeight = 166f;
                AnswerContainer_OX.gameObject.SetActive(true);
                QuizAnswers = AnswerContainer_OX.GetComponentsInChildren<QuizAnswer_PC>();
                break;

            case QuizType.Mulitiple:
                BotMenu.preferredHeight = 166f;
                AnswerContainer_Multiple.gameObject.SetActive(true);
                QuizAnswers = AnswerContainer_Multiple.GetComponentsInChildren<QuizAnswer_PC>();
                // Only the multi-pick layout turns on DoneBtn.
                DoneBtn.SetActive(true);
                break;
            default:
                // Unknown types reuse the four-answer container without activating it.
                BotMenu.preferredHeight = 166f;
                QuizAnswers = AnswerContainer.GetComponentsInChildren<QuizAnswer_PC>();
                break;
        }

        for (int i = 0; i < QuizAnswers.Length; i++)
        {
            QuizAnswers[i].SetText(QuizDatas[PageNum].Answers[i]);
        }
    }

    public virtual void LoadText()
    {
        // Text files are read from Resources/Texts under Application.dataPath through PC_Reader,
        // not through Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        // Cleared first so a reload replaces the pages instead of appending to them.
        QuizDatas.Clear();
        // Scenarios 1 to 8 each have their own loader; any other SceneNum leaves QuizDatas empty.
        switch (SceneNum)
        {
            case 1:
                LoadText_Scen1();
                break;
            case 2:
                LoadText_Scen2();
                break;
            case 3:
                LoadText_Scen3();
                break;
            case 4:
                LoadText_Scen4();
                break;
            case 5:
                LoadText_Scen5();
                break;
            case 6:
                LoadText_Scen6();
                break;
            case 7:
                LoadText_Scen7();
                break;
            case 8:
                LoadText_Scen8();
                break;
            default:
                break;

        }
    }

    public virtual void LoadQuizData()
    {
        // Every line of QuizDATA.txt containing "scenario" followed by SceneNum is read as
        // "name:answers", with all spaces stripped before the split on the colon.
        PC_Reader reader = PC_Reader.Instance;
        reader.ReadFile(defaultTextPath + "Common/QuizDATA.txt");
        Answers.Clear();
        for (int i = 0; i < reader.resultListString.Count; i++)
        {
            if (reader.resultListString[i].Contains("scenario" + SceneNum))
            {
                string[] tmptmp = Regex.Replace(reader.resultListString[i], " ", string.Empty).Split(':');

                // The comma form lists one answer per page: "scenario1: 2, 3" gives Answers [2,
                // 3], so page 0 expects 2 and page 1 expects 3.
                if (tmptmp[1].Contains(","))
                {
                    string[] tmpAnswers = tmptmp[1].Split(',');
                    foreach (var str in tmpAnswers)
                    {
                        Answers.Add(int.Parse(str));
                    }
                }
                else if (tmptmp[1].Contains("&"))
                {
                    // The ampersand form marks each answer that must be picked: "scenario3: 1&3"
                    // sets Scen3Answer[0] and Scen3Answer[2] to true.
                    string[] tmpAnswer = tmptmp[1].Split('&');
                    foreach (var str in tmpAnswer)
                    {
                        Scen3Answer[int.Parse(str) - 1] = true;
                    }
                }
                else
                {
                    // A single number is one page's answer; "scenario4: 2" adds 2.
                    Answers.Add(int.Parse(tmptmp[1]));
                }
            }
        }
    }


    public void LoadText_Scen1()
    {
        PC_Reader reader = PC_Reader.Instance;
        // Korean files are used only when the isKorean key exists and equals 1; otherwise the _En
        // files are read.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Each question line becomes a four-answer page, and scenario 1 needs at least two
            // lines because pages 0 and 1 both receive answer lists below.
            reader.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            // Each answer file's lines are copied into a new list that becomes one page's answer
            // texts: file 1 goes to page 0, file 2 to page 1.
            reader.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);

            reader.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz2Answer.txt");
            QuizDatas[1].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);

            reader.ReadFile(defaultTextPath + "Scenario1/Quiz/Scenario1Quiz2Answer_En.txt");
            QuizDatas[1].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen2()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Scenario 2 uses its own file names and fills answers for page 0 only.
            reader.ReadFile(defaultTextPath + "Scenario2/Quiz/Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario2/Quiz/Question1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario2/Quiz/Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario2/Quiz/Question1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen3()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            reader.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                // Scenario 3 pages use the multi-pick layout.
                QuizDatas.Add(new QuizData(QuizType.Mulitiple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Mulitiple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario3/Quiz/Scenario3Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen4()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Scenarios 4, 5 and 8 build four-answer pages and fill answers for page 0 only.
            reader.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario4/Quiz/Scenario4Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen5()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            reader.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario5/Quiz/Scenario5Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen6()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            reader.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                // Scenario 6 uses the three-answer vertical layout.
                QuizDatas.Add(new QuizData(QuizType.Triple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Triple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario6/Quiz/Scenario6Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen7()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            reader.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                // Scenario 7 uses the OX layout.
                QuizDatas.Add(new QuizData(QuizType.OX, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.OX, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario7/Quiz/Scenario7Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }
    public void LoadText_Scen8()
    {
        PC_Reader reader = PC_Reader.Instance;
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            reader.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Question.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Quiz1Answer.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
        else
        {
            reader.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Question_En.txt");
            for (int i = 0; i < reader.resultListString.Count; i++)
            {
                QuizDatas.Add(new QuizData(QuizType.Quadruple, reader.resultListString[i]));
            }

            reader.ReadFile(defaultTextPath + "Scenario8/Quiz/Scenario8Quiz1Answer_En.txt");
            QuizDatas[0].Answers = new List<string>(reader.resultListString);
        }
    }

    public virtual void LoadAudio()
    {
        // Cleared so a reload swaps the clips instead of appending them.
        QuizNarr.Clear();

        switch (SceneNum)
        {
            // Scenario 1 loads two clips for its two pages; every other scenario loads a single
            // clip.
            case 1:
                LoadAudio_Scen1();
                break;
            default:
                LoadAudio_Scen_Default();
                break;
        }
    }

    private void LoadAudio_Scen1()
    {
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
    private void LoadAudio_Scen_Default()
    {
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // The path is built from SceneNum: SceneNum 4 loads
            // "Narration/Scenario4/Quiz/SC4_QUI_1".
            QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Quiz/SC" + SceneNum + "_QUI_1"));
        }
        else
        {
            QuizNarr.Add(Resources.Load<AudioClip>("Narration/Scenario" + SceneNum + "/Quiz/SC" + SceneNum + "_QUI_1_En"));
        }
    }
    public void LoadSprite()
    {
        QuizNextResultMsgSprite.Clear();
        QuizFinishResultMsgSprite.Clear();

        LoadSprite_Default();
    }

    public void LoadSprite_Default()
    {
        QuizNextResultMsgSprite.Clear();
        QuizFinishResultMsgSprite.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // The background and result images follow the same isKorean rule as the text; the X
            // image serves as the wrong-answer entry in both lists.
            QuizBG.sprite = Resources.Load<Sprite>("QuizUI/QuizQ_BG");
            QuizNextResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_2"));
            QuizNextResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
            QuizFinishResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O"));
            QuizFinishResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
        }
        else
        {
            QuizBG.sprite = Resources.Load<Sprite>("QuizUI/QuizQ_BG_En");
            QuizNextResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_2_En"));
            QuizNextResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
            QuizFinishResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
            QuizFinishResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
        }
    }
    public void PlayNarration(int quiznum)
    {
        // Plays the clip of any given page rather than the current one; quiznum must fall within
        // QuizNarr.
        PracticeDefaultManager.Instance.PlayNarration(QuizNarr[quiznum]);
    }
    public void CheckUserAnswer(int ansNum)
    {
        // The result image replaces the quiz panels at once, and a delayed Invoke decides what
        // returns five seconds later.
        ResultMsg.SetActive(true);
        QuizPanelActive(false);
        // ansNum is compared only with the key for the current page.
        if (ansNum == Answers[PageNum])
        {
            if (PageNum < QuizDatas.Count - 1)
            {
                ResultMsgImage.sprite = QuizNextResultMsgSprite[0];
                PracticeDefaultManager.Instance.PlayUISound("StepUp");
                // Invoke finds the method by its name string, so renaming NextPage, TryAgin or
                // GoToStudyRoom breaks these calls without a compile error.
                Invoke("NextPage", 5f);
            }
            else if (PageNum == QuizDatas.Count - 1)
            {
                ResultMsgImage.sprite = QuizFinishResultMsgSprite[0];
                PracticeDefaultManager.Instance.PlayUISound("YouWin");

                // On the last page the save is read, this scenario is marked finished at index
                // scenarionum minus one (scenario 1 is slot 0), and the save is written back
                // before the scene change.
                ScenarioPrefManager.ReadScenarioSave();
                ScenarioPrefManager.PracticeScenarioFinishSave[LevelManager.Instance.scenarionum - 1] = 1;
                ScenarioPrefManager.WriteScenarioSave();
                Invoke("GoToStudyRoom", 5f);
            }
        }
        else
        {
            ResultMsgImage.sprite = QuizNextResultMsgSprite[1];
            PracticeDefaultManager.Instance.PlayUISound("QuizWrong");
            // After a wrong answer the panels return on the same page, with PageNum unchanged.
            Invoke("TryAgin", 5f);
        }
    }

    public void CheckUserMultipleAnswers(int ansNum)
    {
        // ansNum is 1-based, so answer 2 toggles flag 1 and slot 1; it must be 1 to 4 to fit the
        // flag arrays and must also fall within QuizAnswers.
        if (Select3Answer[ansNum - 1])
        {
            Select3Answer[ansNum - 1] = false;
            QuizAnswers[ansNum - 1].SetCheckMark(false);
        }
        else
        {
            Select3Answer[ansNum - 1] = true;
            QuizAnswers[ansNum - 1].SetCheckMark(true);
        }
    }

    /// <summary>
    /// Clears the check marks and the learner's picks behind them.
    /// </summary>
    public void ResetCheckMark()
    {
        Array.Clear(Select3Answer, 0, Select3Answer.Length);
        for (int i = 0; i < QuizAnswers.Length; i++)
        {
            MultipleAnswer.Clear();
            QuizAnswers[i].SetCheckMark(false);
        }
    }

    public void CheckUserAnswer()
    {
        ResultMsg.SetActive(true);
        QuizPanelActive(false);

        bool tmpBool = true;

        // All four flags must match the key: with key 1&3, picks 1 and 3 pass, while picks 1, 2
        // and 3 fail on flag 1.
        for (int i = 0; i < Scen3Answer.Length; i++)
        {
            tmpBool = tmpBool && (Scen3Answer[i] == Select3Answer[i]);
        }

        if (tmpBool)
        {
            // Correct picks follow the same page rules as the single-choice check, through
            // NextAnswer or CorrectAnswer.
            if (PageNum < QuizDatas.Count - 1)
            {
                NextAnswer();
            }
            else if (PageNum == QuizDatas.Count - 1)
            {

                CorrectAnswer();
            }
        }
        else
        {
            WrongAnswer();

            // A wrong answer clears both the check marks and the stored picks, so the retry starts
            // with nothing selected.
            foreach (var info in QuizAnswers)
            {
                info.SetCheckMark(false);
            }

            for (int i = 0; i < Select3Answer.Length; i++)
            {
                Select3Answer[i] = false;
            }
        }
    }

    public void WrongAnswer()
    {
        // Shows the wrong-answer image and brings the panels back on the same page after five
        // seconds.
        ResultMsgImage.sprite = QuizNextResultMsgSprite[1];
        PracticeDefaultManager.Instance.PlayUISound("QuizWrong");
        Invoke("TryAgin", 5f);
    }


    public void CorrectAnswer()
    {
        ResultMsg.SetActive(true);
        ResultMsgImage.sprite = QuizFinishResultMsgSprite[0];
        PracticeDefaultManager.Instance.PlayUISound("YouWin");

        // Does the same last-page work as the single-choice check: finish image, win sound,
        // finished flag saved at scenarionum minus one, then GoToStudyRoom after five seconds.
        ScenarioPrefManager.ReadScenarioSave();
        ScenarioPrefManager.PracticeScenarioFinishSave[LevelManager.Instance.scenarionum - 1] = 1;
        ScenarioPrefManager.WriteScenarioSave();
        Invoke("GoToStudyRoom", 5f);
    }

    public void NextAnswer()
    {
        // Shows the next-page image and advances after five seconds.
        ResultMsgImage.sprite = QuizNextResultMsgSprite[0];
        PracticeDefaultManager.Instance.PlayUISound("StepUp");
        Invoke("NextPage", 5f);
    }

    public void TryAgin()
    {
        // Restores the quiz panels and leaves PageNum and the picks as they are.
        ResultMsg.SetActive(false);
        QuizPanelActive(true);
    }

    public void NextPage()
    {
        // PageNum is advanced first so that ArrangeUI and NarrationPlay read the next page's data.
        PageNum++;
        ResultMsg.SetActive(false);
        QuizPanelActive(true);
        ArrangeUI();
        NarrationPlay();
    }


    public void GoToStudyRoom()
    {
        // Leaves the quiz by loading the MAIN level.
        LevelManager.Instance.LoadingScene(Level.MAIN, -1);
    }

    public void QuizPanelActive(bool Isbool)
    {
        // The panels are found by child order, child 0 then child 1, so reordering the hierarchy
        // changes what gets hidden.
        if (mainmenupanel == null)
        {
            mainmenupanel = transform.GetChild(0).gameObject;
        }
        if (BottomMainMenuPanel == null)
        {
            BottomMainMenuPanel = transform.GetChild(1).gameObject;
        }

        mainmenupanel.SetActive(Isbool);
        BottomMainMenuPanel.SetActive(Isbool);
    }
}
