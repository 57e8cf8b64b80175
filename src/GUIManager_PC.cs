/*
 * Loads the CSV and text data that drive a training scene's steps, quests and objects, and tells
 * listeners when the step changes. LoadText fills the main and common rows through the shared
 * PC_Reader buffer. FrameCheck takes the row at Manager.Instance.stepCount, loads any quest or
 * scene data that row names, and raises CheckAllFrameEvent with it. Every loader reads
 * PC_Reader.Instance.resultListString right after ReadFile, so calls must not interleave. The
 * lists are created in OnEnable and must exist before LoadText or Init adds to them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIManager_PC : MonoBehaviour
{
    [Header("경로관련 String")]
    public string MainTextPath;
    public string CommonTextPath;

    protected string defaultTextPath;//경로

    public string ObjectDataPath = string.Empty;

    /// <summary>
    /// There is one row per step, and Manager.Instance.stepCount indexes it. Its Count becomes
    /// Manager's EndStepCount.
    /// </summary>
    List<CsvReaderContent> MainCsvReaderDatas = new List<CsvReaderContent>();
    public List<CsvCommonReaderContent> CommonCsvReaderDatas { get; set; }
    public List<CsvQuestContent> CsvQuestContentDatas = new List<CsvQuestContent>();
    public List<CsvObjectDataContent> CsvObejctDatas { get; private set; }
    public List<string> ScenData = new List<string>();

    public delegate void GetObjectData();

    public delegate void StepCheck(CsvReaderContent frame);
    /// <summary>
    /// FrameCheck raises this with the current step's row. ArrowManager is one subscriber.
    /// </summary>
    public event StepCheck CheckAllFrameEvent;
    public event GetObjectData GetObjectEvent;

    public Language Language;//다국어 방식 입력

    public delegate void StepObjCheck();
    public event StepObjCheck ObjCheckEvent;

    protected StepCheck CheckFrame;

    /// <summary>
    /// Holds distinct object names, kept unique by HavaObj and emptied by ClearHavaObj.
    /// </summary>
    List<string> HaveobjName = new List<string>();

    const float distanceFromCamera = 3f;

    private static GUIManager_PC _instance;

    /// <summary>
    /// The manager is found lazily by the scene object name "[GUIManager]" and cached. If that
    /// object is missing, this returns null and logs a warning, so callers can receive null.
    /// </summary>
    public static GUIManager_PC Instance
    {
        get
        {
            if (_instance == null)
            {
                var obj = GameObject.Find("[GUIManager]");

                if (obj)
                {
                    _instance = obj.GetComponent<GUIManager_PC>();
                }
                else
                {
                    Debug.LogWarning("Manager is null");
                }
            }
            return _instance;
        }
    }

    public DefaultFrame[] Frames;//모든 프레임 for문을 이용해서 체크할떄 사용하고 이 배열에 있는
    public Transform FrameGroup;

    /// <summary>
    /// GetQuest and GetQuestData match quest rows against this value. Start sets it to 1.
    /// </summary>
    public int QuestNumber { get; set; }

    /// <summary>
    /// This is true only while Init_Language runs FrameCheck, so event handlers can tell a language
    /// refresh from a normal step change.
    /// </summary>
    public bool IsLanguageInitBool { get; set; }

    protected virtual void OnEnable()
    {
        IsLanguageInitBool = false;
        // These lists are created here because LoadText and Init add to them and clear them, and
        // they would be null otherwise.
        CommonCsvReaderDatas = new List<CsvCommonReaderContent>();
        CsvObejctDatas = new List<CsvObjectDataContent>();
    }
    protected void OnDisable()
    {
    }
    public virtual void Start()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        //--------------------------manager에서 게임 씬 부터 이 manager가 사용되므로 시작될때 down으로 해줌
        LevelManager.Instance.GetComponent<Fading>().BeginFade(-1);

        QuestNumber = 1;

        // The main CSV is loaded only once per instance, so a Start after the rows already exist
        // does not read the file again.
        if (MainCsvReaderDatas.Count == 0)
        {
            LoadText();
        }
    }

    /// <summary>
    /// stepObjCheck를 Action에 등록
    /// </summary>
    /// <param name="stepObjCheck"></param>
    public virtual void RegistrationStepObjCheck(StepObjCheck stepObjCheck)
    {
        // Removing a delegate that is not in the list does nothing, so remove-then-add leaves each
        // handler registered exactly once.
        if (ObjCheckEvent != null)
        {
            ObjCheckEvent -= stepObjCheck;
            ObjCheckEvent += stepObjCheck;
        }
        else
        {
            ObjCheckEvent += stepObjCheck;
        }
    }
    /// <summary>
    /// stepObjCheck의 등록해제
    /// </summary>
    /// <param name="stepObjCheck"></param>
    public virtual void UnregisterStepObjCheck(StepObjCheck stepObjCheck)
    {
        if (ObjCheckEvent != null)
        {
            ObjCheckEvent -= stepObjCheck;
        }
    }


    public virtual void FrameCheck()
    {
        // Outside training, or once stepCount reaches the row count, nothing is loaded or raised.
        // For example, with 10 rows the last step handled is index 9.
        if (LevelManager.Instance.IsTraining() && Manager.Instance.stepCount < MainCsvReaderDatas.Count)
        {
            LoadObjectText();

            CsvReaderContent MainData = MainCsvReaderDatas[Manager.Instance.stepCount];
            // A Content of "A_Quest.csv|A_DATA.txt" gives two parts: the quest file comes from
            // part 0 and the scene data from part 1. Without a '|', the single value is checked
            // for either kind.
            string[] assistData = MainData.Content.Split('|');
            if (assistData.Length == 1)
            {
                if (MainData.Content.Contains("Quest.csv"))
                {
                    // The quest file is read only while the quest list is empty, so later steps
                    // that name it don't add duplicate rows.
                    if (CsvQuestContentDatas.Count == 0)
                    {
                        PC_Reader.Instance.ReadFile(defaultTextPath + MainData.Content);
                        LoadQuestText();
                    }
                }
                else if (MainData.Content.Contains("_DATA.txt"))
                {

                    PC_Reader.Instance.ReadFile(defaultTextPath + MainData.Content);
                    // The lines are copied before the shared buffer is cleared on the next line.
                    // Otherwise ScenData would share a list that gets emptied.
                    ScenData = new List<string>(PC_Reader.Instance.resultListString);
                    PC_Reader.Instance.resultListString.Clear();
                }
            }
            else
            {
                if (assistData[0].Contains("Quest.csv"))
                {
                    if (CsvQuestContentDatas.Count == 0)
                    {
                        PC_Reader.Instance.ReadFile(defaultTextPath + assistData[0]);
                        LoadQuestText();
                    }
                }
                if (assistData[1].Contains("_DATA.txt"))
                {
                    PC_Reader.Instance.ReadFile(defaultTextPath + assistData[1]);
                    ScenData = new List<string>(PC_Reader.Instance.resultListString);
                    PC_Reader.Instance.resultListString.Clear();
                }
            }

            // Without subscribers, the step's data is still loaded but nobody is notified.
            if (CheckAllFrameEvent != null)
            {
                Debug.Log("CheckAllFrameEvent : " + CheckAllFrameEvent.GetInvocationList().Length);
                CheckAllFrameEvent(MainData);
            }
            else
            {
                Debug.LogWarning("CheckFrame is null");
            }
        }
    }

    public void QuestFrameObjectCheck()
    {
        if (ObjCheckEvent != null)
        {
            ObjCheckEvent();
        }
        else
        {
            Debug.LogWarning("ObjCheck is null");
        }
    }


    public virtual void SetActive(bool IsActive)
    {
        gameObject.SetActive(IsActive);
    }


    public virtual void Init_Language()
    {
        // This flips the saved language. A stored 1 becomes 0 and English, and anything else
        // becomes 1 and Korean. The current step is then refreshed through FrameCheck.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
			PlayerPrefs.SetInt("isKorean", 0);
			Instance.Language = Language.En;
		}
        else
        {
			PlayerPrefs.SetInt("isKorean", 1);
			Instance.Language = Language.Kor;
		}

        IsLanguageInitBool = true;
        FrameCheck();
        IsLanguageInitBool = false;
    }

    protected virtual void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Language = Language.Kor;
        }
        else
        {
            Language = Language.En;
        }

		// Each main row must have at least seven comma-separated columns, or indexing throws. An
		// empty MainTextPath skips the main data entirely.
		if (!string.IsNullOrEmpty(MainTextPath))
		{
			PC_Reader.Instance.ReadFile(defaultTextPath + MainTextPath);

			for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
			{
				string[] columns = PC_Reader.Instance.resultListString[i].Split(',');
				// Text fields store commas as '^', because a raw comma would split the field.
				// Columns 2 and 3 turn '^' back into ','.
				MainCsvReaderDatas.Add(new CsvReaderContent(columns[0], columns[1],
					columns[2].Replace('^', ','), columns[3].Replace('^', ','), columns[4], columns[5],
					columns[6])); // DB에 넣기
			}
			// The buffer is cleared so the common-text read that follows starts empty, and
			// EndStepCount is then set from the final row count.
			PC_Reader.Instance.resultListString.Clear();
			//씬마다 가지고 있는 스탭 카운트를 Manager에 전달 시킴 => 스탭마다 화살표 및 오브젝트 표시를 매니저의 스틱 카운트로 판단 시킴
			Manager.Instance.EndStepCount = MainCsvReaderDatas.Count;
		}
		if (!string.IsNullOrEmpty(CommonTextPath))
		{
			PC_Reader.Instance.ReadFile(defaultTextPath + CommonTextPath);
			for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
			{
				string[] columns = PC_Reader.Instance.resultListString[i].Split(',');
				CommonCsvReaderDatas.Add(new CsvCommonReaderContent(columns[0], columns[1],
					columns[2].Replace('^', ','), columns[3].Replace('^', ','), columns[4])); // DB에 넣기
			}
		}
		if (Manager.Instance == null)
        {
            Debug.Log("test");
        }
    }

    public virtual List<CsvQuestContent> GetQuest()
    {
        //현재 퀘스트 번호에 맞는 컨텐츠 전달
        List<CsvQuestContent> list = new List<CsvQuestContent>();
        // Every row whose Number equals QuestNumber is returned in file order. If none match, the
        // list is empty.
        for (int i = 0; i < CsvQuestContentDatas.Count; i++)
        {
            if (CsvQuestContentDatas[i].Number == QuestNumber)
            {
                list.Add(CsvQuestContentDatas[i]);
            }
        }
        return list;
    }
    /// <summary>
    /// 오브젝트에 해당하는 오브젝트에 퀘스트넘버에 맞는 퀘스트를 가져오는 함수
    /// </summary>
    /// <param name="QuestContent"> 데이터를 가져와 채울 변수</param>
    /// <param name="UnityObjName">요청한느 오브젝트의 이름</param>
    public virtual void GetQuestData(ref CsvQuestContent questContent, string UnityObjName)
    {
        // When several rows match both the object name and QuestNumber, the last one wins. With no
        // match, questContent is left as the caller passed it.
        if (CsvQuestContentDatas.Count != 0)
        {
            for (int i = 0; i < CsvQuestContentDatas.Count; i++)
            {
                if (CsvQuestContentDatas[i].TargetObjectName == UnityObjName)
                {
                    if (CsvQuestContentDatas[i].Number == GUIManager_PC.Instance.QuestNumber)
                    {
                        questContent = CsvQuestContentDatas[i];
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning("*****호출하는 오브젝트 이름 : " + UnityObjName + "\n" + "퀘스트에 맞는 오브젝트 값이 없습니다.");
        }
    }

    public virtual void LoadQuestText()
    {
        // This parses whatever the last ReadFile left in the shared buffer, six columns per row,
        // so a quest ReadFile must come directly before it.
        for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
        {
            string[] columns = PC_Reader.Instance.resultListString[i].Split(',');
            CsvQuestContentDatas.Add(new CsvQuestContent(columns[0], columns[1], columns[2],
                columns[3], columns[4], columns[5])); // DB에 넣기
        }
        PC_Reader.Instance.resultListString.Clear();
    }
    /// <summary>
    /// Clearing before LoadText matters because LoadText only appends. LoadObjectText then refills
    /// the emptied object list, and FrameCheck republishes the current step.
    /// </summary>
    public virtual void Init()
    {
        MainCsvReaderDatas.Clear();
        CommonCsvReaderDatas.Clear();
        CsvQuestContentDatas.Clear();
        CsvObejctDatas.Clear();
        LoadText();
        LoadObjectText();
        FrameCheck();
    }
    public virtual void LanaguageInit()
    {
    }


    public void LoadObjectText()
    {
        // Object data loads once, while the list is empty, and never for the THEORY level.
        // GetObjectEvent fires only after a real load.
        if (CsvObejctDatas.Count == 0 && LevelManager.Instance.level != Level.THEORY)
        {
            PC_Reader.Instance.ReadFile(defaultTextPath + ObjectDataPath);
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                string[] s = PC_Reader.Instance.resultListString[i].Split(',');
                CsvObejctDatas.Add(new CsvObjectDataContent(s[0], s[1], s[2], s[3])); // DB에 넣기
            }
            if (GetObjectEvent != null)
            {
                GetObjectEvent();
            }
        }
    }

    public void HavaObj(GameObject obj)
    {
        if (!HaveobjName.Contains(obj.name))
        {
            HaveobjName.Add(obj.name);
        }
    }

    public void ClearHavaObj()
    {
        HaveobjName.Clear();
    }

    public virtual void DestroyMyself()
    {
        Destroy(gameObject);
    }
}
