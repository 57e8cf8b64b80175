/*
 * Sets up the study room whenever it is enabled. It takes the scenario number from AppSingleton
 * and loads tooltip and objective text, sprites and the subject narration in Korean or English. It
 * then moves the camera rig to that scenario's spot and fills the tooltips and objective panel.
 * Half a second later it shows the objective panel when a scenario is set, or the main menu for 0.
 * One AudioSource plays the subject narration, StudyBookManager's narrations and UI sounds, so
 * each play stops the current clip and ducks the background music. ChangeLanguage reruns the
 * loading and arranging steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRTK;

public class StudyRoomSceneManager : MonoBehaviour
{
    public GameObject BGMusicManager;

    const float distanceFromCamera = 1.5f;  // 북가이드가 카메라로부터 떨어진 거리
    const float yHeightOfUI = 1.5f; // UI가 뜨는 높이 (디폴트 1.5로 함)

    public int SelectedScenarioNum; // 책에 의해 결정되는 선택된 시나리오의 번호
    public int currentOpeningBookIndex; // Book2 와 Index(책래퍼 메뉴) 에 의해 결정되는 시나리오 번호

    string defaultTextPath;
    public TextReader TR; //textReader
    public GameObject Book2StudyCanvas; // 책(두번째) _캔버스
    Sprite ObjectiveBG;
    public GameObject InstructObjective;    // 목적 보여줄 거
    public GameObject ObjectiveTextObj;
    public GameObject ObjectiveBGObj;
    public GameObject ObjectiveOKBtnObj;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    public GameObject StudyContent; // 해당 시나리오 책을 여는 UI
    public GameObject HideOnStudyUI;
    public GameObject ToolTipCollection;
    public GameObject MainMenuUI;   // 메인메뉴 UI - 씬 시작 시 비활성
    
    float UIArrangeTimer = 0;   // UI 세팅이 출력되는 시간
    bool UIArranged = false;    // UI 세팅이 되었는가 여부

    /// <summary>
    /// One tooltip string per scenario, at index n-1 for the ScenarioNStudy tooltip, filled line by
    /// line from the text file.
    /// </summary>
    List<string> ToolTipText = new List<string>();
    /// <summary>
    /// Objective text per scenario, at index scenario-1.
    /// </summary>
    List<string> ObjectiveText = new List<string>();
    List<string> ScenarioTheme = new List<string>();
    List<AudioClip> SubjectNarr = new List<AudioClip>();
    /// <summary>
    /// Index 0 holds the OK button's normal sprite and index 1 its highlighted sprite.
    /// </summary>
    List<Sprite> ObjectiveOKBtn = new List<Sprite>();

    int Book2CurrentPage = 1;   // 몇페이지 일 때 열어야 할지
    
    public GameObject EyeCamera;
    public GameObject CameraRig;

    void Start()
    {
        BGMusicManager.GetComponent<BGMusicM>().BGMusicTheoryRoomStart();
    }
    void OnEnable()
    {
        // A value of 0 means no scenario is chosen, which selects the entry pose and the main menu
        // below; LocatePlayerToPositionByScenarioNum reads the same value again.
        SelectedScenarioNum = AppSingleton.Instance.StudyScenarioNum;
        LoadText();
        LoadSprite();
        LocatePlayerToPositionByScenarioNum();
        LoadAudio();
        ArrangeUI();

        if(SelectedScenarioNum > 0)
        {
            Invoke("ShowObjective", 0.5f);
        }
        else
        {
            Invoke("ShowMainMenu", 0.5f);
        }
    }
    void LoadAudio()
    {
        SubjectNarr.Clear();
        // Only one subject clip is loaded: THE_SUB_ plus the scenario number, with _En for
        // English. That makes SubjectNarr[0] the clip PlaySubjectNarration plays.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            SubjectNarr.Add(Resources.Load<AudioClip>("Narration/StudyRoom/Subject/THE_SUB_" + SelectedScenarioNum.ToString()));
        }
        else
        {
            SubjectNarr.Add(Resources.Load<AudioClip>("Narration/StudyRoom/Subject/THE_SUB_" + SelectedScenarioNum.ToString() + "_En"));
        }
    }
    void LoadText()
    {
        // Reads from the Resources/Texts folder on disk through Application.dataPath, not through
        // Resources.Load. Each file's lines are copied out of TR.resultListString right after its
        // ReadFile call, before the next file is read.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        ToolTipText.Clear();
        ObjectiveText.Clear();

        // A missing isKorean key selects the _En files.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            TR.ReadFile(defaultTextPath + "StudyRoom/ToolTipText.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }

            TR.ReadFile(defaultTextPath + "StudyRoom/StudyObjective.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ObjectiveText.Add(TR.resultListString[i]);
                Debug.Log("ObjectiveText " + i + " = " + ObjectiveText[i]);
            }
        }
        else
        {
            TR.ReadFile(defaultTextPath + "StudyRoom/ToolTipText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }

            TR.ReadFile(defaultTextPath + "StudyRoom/StudyObjective_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ObjectiveText.Add(TR.resultListString[i]);
                Debug.Log("ObjectiveText " + i + " = " + ObjectiveText[i]);
            }
        }

    }
    void LoadSprite()
    {
        ObjectiveOKBtn.Clear();
        if(PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            ObjectiveBG = Resources.Load<Sprite>("StudyRoom/UI/InstructionalObjectives_BG");
            ObjectiveOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_kr_normal"));
            ObjectiveOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_kr_over"));
        }
        else
        {
            ObjectiveBG = Resources.Load<Sprite>("StudyRoom/UI/InstructionalObjectives_Eng_BG");
            ObjectiveOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_normal"));
            ObjectiveOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_over"));
        }
    }
    void ArrangeUI()
    {
        // 스터디룸에서 보이는 시나리오별 툴팁들의 한글/영문 스트링 분기
        for (int i = 0; i < ToolTipCollection.transform.childCount; i++)
        {
            // Walks i from 0 to childCount-1 and fills only children named Scenario{i+1}Study, so
            // scenario 3's tooltip takes ToolTipText[2]. The text file needs a line for every such
            // child number that exists.
            if(ToolTipCollection.transform.Find("Scenario"+(i+1).ToString()+"Study"))
            {
                ToolTipCollection.transform.Find("Scenario"+(i+1).ToString()+ "Study").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[i];
            }
        }
        // With scenario 0 the objective panel is left unchanged, matching OnEnable, which shows
        // the main menu instead.
        if(SelectedScenarioNum > 0)
        {
            ObjectiveTextObj.GetComponent<Text>().text = ObjectiveText[SelectedScenarioNum - 1];
            ObjectiveBGObj.GetComponent<Image>().sprite = ObjectiveBG;
            ObjectiveOKBtnObj.GetComponent<Image>().sprite = ObjectiveOKBtn[0];

            Debug.Log("sprite name = " + ObjectiveOKBtnObj.GetComponent<Image>().sprite.name);
            // A fresh SpriteState sets only the highlighted sprite, so the pressed and disabled
            // states get none.
            SpriteState ss = new SpriteState();
            ss.highlightedSprite = ObjectiveOKBtn[1];
            ObjectiveOKBtnObj.GetComponent<Button>().spriteState = ss;
        }
    }
    /// <summary>
    /// 씬 진입 시 선택된 시나리오 번호에 따라 카메라(=CameraRig)의 위치를 조정해주는 함수
    /// </summary>
    public void LocatePlayerToPositionByScenarioNum()
    {
        // Takes the number from AppSingleton again and overwrites the field.
        SelectedScenarioNum = AppSingleton.Instance.StudyScenarioNum;

        Vector3 pos = Vector3.zero;
        Vector3 rot = Vector3.zero;
        // Numbers 0 to 8 each have a fixed local pose for the rig; 7 and 8 are turned 180 degrees
        // about y, and 0 is turned -90. Any other number leaves pos and rot at zero, so the rig
        // sits at its parent's origin unrotated.
        switch (SelectedScenarioNum)
        {
            case 0:
                pos = new Vector3(8.92f, 0f, 3.56f);
                rot = new Vector3(0f, -90f, 0f);
                break;
            case 1:
                pos = new Vector3(1.76f, 0f, -3.5f);
                rot = new Vector3(0f, 0f, 0f);
                break;
            case 2:
                pos = new Vector3(0.31f, 0f, -3.5f);
                rot = new Vector3(0f, 0f, 0f);
                break;
            case 3:
                pos = new Vector3(-2.89f, 0f, -3.5f);
                rot = new Vector3(0f, 0f, 0f);
                break;
            case 4:
                pos = new Vector3(-2.78f, 0, 4.42f);
                rot = new Vector3(0, 0f, 0f);
                break;
            case 5:
                pos = new Vector3(-1.06f, 0, 4.42f);
                rot = new Vector3(0, 0f, 0f);
                break;
            case 6:
                pos = new Vector3(1.62f, 0f, 4.42f);
                rot = new Vector3(0f, 0f, 0f);
                break;
            case 7:
                pos = new Vector3(1.62f, 0f, 9.81f);
                rot = new Vector3(0f, 180f, 0f);
                break;
            case 8:
                pos = new Vector3(-4.23f, 0, 9.81f);
                rot = new Vector3(0, 180f, 0f);
                break;
            default:
                break;
        }

        // These are local values, so the pose is relative to the rig's parent.
        CameraRig.transform.localPosition = pos;
        CameraRig.transform.localRotation = Quaternion.Euler(rot);
    }

    void Update()
    {
    }
    void ShowMainMenu()
    {
        MainMenuUI.SetActive(true);
    }
    void ShowObjective()
    {
        // Flags the menu as open and moves both controllers to layer 5, the UI layer, until
        // HideObjective reverses both.
        AppSingleton.Instance.RealMenuOpened = true;
        InstructObjective.SetActive(true);
        // GetUISoundLength loads StepUp onto the audio source to read its length. The subject
        // narration starts that long plus 0.25 s later, after the step sound, since
        // PlaySubjectNarration stops whatever is playing.
        float ClipLength = GetUISoundLength("StepUp");
        PlayUISound("StepUp");
        Invoke("PlaySubjectNarration", (ClipLength + 0.25f));
        
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);
        
        // Same placement as the book but 1.5 m out: ahead of the camera at eye height, then turned
        // by a quaternion holding only the camera's y and w, so it rotates about the vertical axis
        // alone.
        InstructObjective.transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        InstructObjective.transform.position = new Vector3(InstructObjective.transform.position.x, EyeCamera.transform.position.y, InstructObjective.transform.position.z);
        InstructObjective.transform.LookAt(InstructObjective.transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        InstructObjective.transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }
    void HideObjective()
    {
        AppSingleton.Instance.RealMenuOpened = false;
        InstructObjective.SetActive(false);
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);
        // Also cuts off the subject narration if OK is pressed while it plays.
        StopNarration();
    }
    public void ObjectiveOKBtnPressed()
    {
        HideObjective();
    }
    #region Book1_Functions
    //1번 책 리스트
    public void OpenStudyContent(int ScenarioNum)
    {
        Debug.Log("OpenStudyContent");
        HideOnStudyUI.SetActive(false);
        // Sets the scenario number in the fields and the singleton before activating StudyContent,
        // so StudyBookManager sees the new value when it reads SelectedScenarioNum in its
        // OnEnable.
        currentOpeningBookIndex = ScenarioNum;
        SelectedScenarioNum = ScenarioNum;
        AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;
        StudyContent.SetActive(true); 
    } 
    #endregion
    void PlaySubjectNarration()
    {
        if(GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        // The current clip is stopped first because narrations and UI sounds share this
        // AudioSource; the music is ducked for the clip length plus 0.5 s.
        GetComponent<AudioSource>().clip = SubjectNarr[0];
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }
    public void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = clip;
        // clip.name is read here, so a null clip throws before playing; StudyBookManager calls
        // this only with a non-null clip.
        Debug.Log("PlayNarration - clip name = " + clip.name + "/ clip length = " + GetComponent<AudioSource>().clip.length);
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
    #region Book2_Functions
    void SetUpBookCanvas(int currentBookIndex)
    {
    }
    public void TurnToNextPage()
    {
    }

    public void TurnToPrevPage()
    {
    }

    public void TurnToFirstPage()
    {
    }
    /// <summary>
    /// 책 캔버스 닫기(=연습 씬으로 가기) 버튼 이벤트
    /// </summary>
    public void CloseBookOfIndex(int ScenarioNum)
    {
       
    }
    /// <summary>
    /// 바로 연습 하러 가기 버튼 이벤트
    /// </summary>
    public void GoToScenarioPractice(int ScenarioNum)
    {

    }
    /// <summary>
    /// 몇 번째 시나리오의 연습 씬을 불러올 것인지
    /// </summary>
    IEnumerator LoadPracticeScene()
    {
        // Fades with this object's Fading component and waits the returned time, then loads
        // Practice_Scenario followed by currentOpeningBookIndex, e.g. Practice_Scenario5.
        float fadeTime = transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Practice_Scenario" + currentOpeningBookIndex);
    }
    #endregion
    public void PlayUISound(string fileName)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        // Loads UISound/ plus the name on every call, stops the current clip and ducks the music
        // for the clip length plus 0.5 s.
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }
    public float GetUISoundLength(string fileName)
    {
        // Assigns the loaded clip to the audio source as a side effect; callers then call
        // PlayUISound, which loads and assigns it again.
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        return GetComponent<AudioSource>().clip.length;
    }
    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");
        // Same order as OnEnable without the rig move, so the tooltips, objective text and sprites
        // switch language in place; LoadText must run before ArrangeUI indexes the lists.
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();
    }
}
