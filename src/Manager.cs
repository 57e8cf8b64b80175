using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-level base manager that owns narration and UI sound playback, step counting and pausing.
/// Subclasses override the step flow per scenario.
/// </summary>
public class Manager : MonoBehaviour {

    static Manager _instance;
    public static Manager Instance{
        get{
			// Lazily looks up the object named "[GameManager]" once and caches its component, so
			// that object must exist in every scene that uses Instance.
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<Manager>();			
			}
			return _instance;
        }
    }

	// 글로벌 이벤트 처리를 위한 delegate (내가 만듬)
	public delegate void UI_IsOpened(bool IsActive);		

	// UI가 열리고 닫힘을 감지하는 이벤트 (내가 만듬)
	public event UI_IsOpened UIOpenEvent;	

	protected bool UI_isOpen;
    // 외부에서 UI의 Open상태를 변경시키고 체크할 수 있도록 만듬(내가 만듬)
	public virtual bool UI_IsOpen
	{
		get {
			return UI_isOpen;
		}
		set {
			// Setting the flag also re-evaluates the cursor lock and notifies listeners, so assign
			// it even when the value has not changed if those side effects are wanted.
			UI_isOpen = value;			

            // UI가 열려있으면 마우스 클릭으로 조작이 가능하도록 만듬 (내가 만듬)
            if(PC_CharacterManager.Instance != null) {
				PC_CharacterManager.Instance.SetCursorLocked();
			}
            else{
                Debug.LogWarning("PC_CharacterManager is null");
            }

            // event로 선언한 글로벌 이벤트를 Invoke 해서, UI가 열려있는 상태를 그 이벤트를 사용하는 스크립트로
            // 알려준다. 여기서는 Fluvio가 UI가 열려있을 때 화면에 초록색 반사되는 것을 비활성화하는데 이 이벤트를 사용한다.(내가 만듬)
            if(UIOpenEvent != null) {
                // Listeners get true if either this UI or the top menu is open, so closing this UI
                // alone does not report closed while the top menu stays up.
                UIOpenEvent.Invoke(value || TopMenuGUIManager.Instance.IsTopMenuOpend);
            }
            else{
                Debug.LogWarning("UIOpenEvnet is null");
            }
        }
	}

	protected BGMusicM BGMusicManager;
    protected virtual void Awake()
    {
        BGMusicManager = GameObject.Find("BGMusicManager").GetComponent<BGMusicM>();

        // Scenes start with the UI flagged open; this runs the setter side effects during Awake,
        // before any Start.
        UI_IsOpen = true;
    }

    public TextReader TR;

    //현재 가지고 있는 아이템 
    [SerializeField]
    protected DefaultObj _haveItem;
    public DefaultObj HaveItem {
        get {
            // Reading with no item held logs an error and returns null, so callers must handle
            // null.
            if (_haveItem) {
                return _haveItem;
            } else {
                Debug.LogError("******현재 가지고 있는 아이템이 없습니다.");
                return null;
            }
        }
        set {
            _haveItem = value;
        }
    }

    protected int StepCount;
	public int stepCount {
		get{
			return StepCount;
		}
		set{
			StepCount = value;
		}
	}

    protected int EndstepCount;
    public int EndStepCount
    {
        get
        {
            return EndstepCount;
        }
        set
        {
            EndstepCount = value;
            Debug.Log("*****EndstepCount : " + EndStepCount);
        }
    }   

    /// <summary>
    /// Loads from the Resources folder "UISound/", stopping whatever this object's source was
    /// playing, so a UI sound cuts off narration on the same source.
    /// </summary>
    public virtual void PlayUISound(string fileName) {
        if (GetComponent<AudioSource>().isPlaying) {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        // Background music is ducked for the clip length plus 0.5 s; for a 2 s clip that is 2.5 s.
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public virtual void PlayEffectSound(AudioClip clip) {
        if (GetComponent<AudioSource>().isPlaying) {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

	protected virtual void Start () {
       
        BGMusicManager.BGMusicStart();
        PlayUISound("StepUp");
        if (LevelManager.Instance.IsTraining())
        {
            // The first page is delayed by 0.1 s so it runs after this frame's Start calls.
            Invoke("FirstPage", 0.1f);
        }
    }

    protected virtual void FirstPage(){
        Debug.Log("*****FirstPage");
        FrameCheck();
    }

    // 맨 위 Frame을 결정해 줌
    protected virtual void FrameCheck() {
        PlayUISound("StepUp");
        GUIManager_PC.Instance.FrameCheck();
    }

    //TOP 메뉴 클릭시 실습 씬 자체가 로드되기 때문에 OnDisable() 보다 호출 순서가 늦은 OnEnalbe() 로
    //실습 씬 로드 시 ScenarioNum = 0 으로 하고, (수정 : singleton instance 을 이용하여 변수 접근)
    //LoadAudio() 함수로 시나리오 넘을 바꿔주는 방법을 사용해야 한다.
    protected virtual void OnEnable()
    {
       AppSingleton.Instance.StudyScenarioNum = 0;
    }

	// PracticeUI_PC.cs에 있는 이전 Step buttond에 연결돼어 있음
    public virtual void PreStep() {
        StepCount--;

        // Clamps at zero so stepping back from the first step stays on step 0.
        if (StepCount <= 0) {
            StepCount = 0;
        }

        FrameCheck();
    }

	// PracticeUI_PC.cs에 있는 다음 Step buttond에 연결돼어 있음
    public virtual void NextStep() {
        StepCount++;

        // In the base flow, passing the last step quits the application; scenario managers
        // override this to go to the quiz.
        if (StepCount >= EndStepCount) {
            Application.Quit();
        } else {
            FrameCheck();
        }       
    }

    public virtual void CheckStep()
    {
        FrameCheck();
    }

    public virtual void DestroyMyself() {
        Destroy(this.gameObject);
    }

    protected bool IsCheckTimeScal = true;
	/// <summary>
	/// Toggles pause: the first call pauses the tagged audio sources and freezes time, the next
	/// resumes both.
	/// </summary>
	public virtual void CheckTimeScale(){
        if (IsCheckTimeScal) {
            IsCheckTimeScal = false;
            GetAllAudioSourceObj();
            StopAudioSource();
            // timeScale 0 stops scaled time, so pending Invoke calls also wait until time is
            // resumed.
            Time.timeScale = 0;
        } else {
            IsCheckTimeScal = true;
            PlayeAudioSource();
            Time.timeScale = 1;
        }
	}
	/// <summary>
	/// Forces the resumed state whatever the toggle was, resuming only sources that the pause
	/// recorded.
	/// </summary>
	public virtual void StartTime(){
		IsCheckTimeScal = true;
		PlayeAudioSource();
		Time.timeScale = 1;
    }
    private bool IsStopAudio = true;
    private List<AudioSource> targetAudioSource = new List<AudioSource>();
    public List<AudioSource> HasAudioSources;
    public void GetAllAudioSourceObj() {
        if (HasAudioSources.Count > 0) {
            HasAudioSources.Clear();
        }
        // Only objects tagged "audio" are collected; each is assumed to carry an AudioSource.
        GameObject[] temp =  GameObject.FindGameObjectsWithTag("audio");        
        foreach (var item in temp) {
            HasAudioSources.Add(item.GetComponent<AudioSource>());
        }
    }

    public void PlayeAudioSource() {
        if (targetAudioSource.Count != 0) {
            foreach (AudioSource item in targetAudioSource) {
                if (item == null) {
                    continue;
                }
                item.Play();
            }
            // The list is cleared after resuming so a later pause records a fresh set.
            targetAudioSource.Clear();
        }
    }
    public void StopAudioSource() {
        GetAllAudioSourceObj();
        if (HasAudioSources.Count > 0) {
            foreach (AudioSource item in HasAudioSources) {
                if (item.isPlaying) {
                    item.Pause();
                    // Only sources that were playing are remembered, so resume does not start ones
                    // that were silent.
                    targetAudioSource.Add(item);
                }
            }
        } else {
            return;
        }
    }
	
	public void StopNarration() {	
        if(GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource>().Stop ();
		}
	}
}
