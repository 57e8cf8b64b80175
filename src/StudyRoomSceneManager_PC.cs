/*
 * Sets up the study room each time its object is enabled. It reads the scenario number, loads
 * Korean or English text, sprites and narration from Resources, builds eight scenario tooltips,
 * moves the camera rig to that scenario's spot and fills the UI. Half a second later it either
 * shows the objective panel, whose StepUp sound is followed by the subject narration, or clears
 * the UI-open flag. Every sound goes through this object's single AudioSource, so each play stops
 * the current clip and lowers the background music for the clip length plus 0.5 s. ChangeLanguage
 * reruns the load steps after a language switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StudyRoomSceneManager_PC : MonoBehaviour {

	public GameObject BGMusicManager;

	// Book Manager variables
	public int currentOpeningBookIndex;
	private int Book2CurrentPage = 1; //변경사항 : currentPageOfTheBook 배열이 인덱스 1부터 시작하므로 0부터 돌아가는 page number과 혼동방지 위해 1로 초기화
	public GameObject Book2StudyCanvas;
	public GameObject InstructObjective;
	public GameObject PointerCanvas;
	public GameObject StudyContent;
	public GameObject HideOnStudyUI;

	//Look At Camera
	public GameObject EyeCamera;
	private const float distanceFromCamera = 1.5f;
	private const float yHeightOfUI = 1.5f;

	//Camera Rig
	public GameObject CameraRig;

	public int SelectedScenarioNum;

	private string defaultTextPath;

	public PC_Reader TR;

	private List<string> ToolTipText = new List<string>();
	private List<string> ObjectiveText = new List<string>();
	private Sprite ObjectiveBG;
	private List<Sprite> ObjectiveOKBtn = new List<Sprite>();

	private List<string> ScenarioTheme = new List<string>();

	public GameObject ObjectiveTextObj;
	public GameObject ObjectiveBGObj;
	public GameObject ObjectiveOKBtnObj;

	public GameObject ToolTipCollection;
	public GameObject ToolTipObj;

	private List<AudioClip> SubjectNarr = new List<AudioClip>();

    public GameObject MainMenuUI;

	// UI 재배치
	float UIArrangeTimer;
	bool UIArranged;

	/// <summary>
	/// Cached on first access by searching for an object named "[GameManager]", so that object must
	/// exist and carry this component.
	/// </summary>
	private static StudyRoomSceneManager_PC _instance;
	public static StudyRoomSceneManager_PC Instance
	{
		get {
			if (_instance == null) {
				GameObject go = GameObject.Find ("[GameManager]");
				_instance = go.GetComponent<StudyRoomSceneManager_PC> ();
			}
			
			return _instance; }
	}

	/// <summary>
	/// Runs once, while OnEnable reruns the whole setup each time the object is re-enabled.
	/// </summary>
	void Start () {
		BGMusicManager.GetComponent<BGMusicM>().BGMusicTheoryRoomStart();
	}


	void OnEnable()
    {
		Init();
    }

	/// <summary>
	/// Order matters: text and tooltips must exist before ArrangeUI reads them by index and name.
	/// </summary>
	void Init () {
		SelectedScenarioNum = AppSingleton.Instance.StudyScenarioNum;

		LoadText();
		LoadSprite();
		SetToolTips();
		LoadAudio();
		// This call overwrites SelectedScenarioNum with LevelManager's scenarionum, so the branch
		// below and ArrangeUI use that value rather than the one read from AppSingleton.
		LocatePlayerToPositionByScenarioNum();
		ArrangeUI();

		// Scenario 0 has no objective line, so only scenarios 1 and up open the objective panel.
		if (SelectedScenarioNum > 0)
		{
			Invoke("ShowObjective", 0.5f);
		} else
		{
			Invoke("OnDelayUIActive", 0.5f);
		}
	}

	void OnDelayUIActive()
    {
		Manager.Instance.UI_IsOpen = false;
	}

	void ShowMainMenu()
    {
    }

	void SetToolTips()
	{
		// Tooltips are built only when the container is empty, so repeated OnEnable calls do not
		// add more.
		if (ToolTipCollection.transform.childCount == 0)
		{
			for (int i = 0; i < 8; i++)
			{
				GameObject GO = Instantiate(ToolTipObj);
				Transform TF = GO.transform;
				// Tooltips are numbered 1 to 8, matching the scenario numbers.
				GO.GetComponent<BookUIToolTip>().scenarionum = i + 1;
				TF.SetParent(ToolTipCollection.transform);
				TF.localScale = new Vector3(1, 1, 1);
				// ArrangeUI finds each tooltip by this exact name, for example "Scenario3Study"
				// for i = 2.
				GO.name = "Scenario" + (i + 1).ToString() + "Study";
			}
		}
	}

	void LoadAudio()
    {
		SubjectNarr.Clear();
		// Korean only when the isKorean key exists and equals 1; a missing key means English.
		if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
			// For scenario 3 this loads "Narration/StudyRoom/Subject/THE_SUB_3", and the English
			// branch loads "THE_SUB_3_En".
			SubjectNarr.Add((AudioClip)Resources.Load("Narration/StudyRoom/Subject/THE_SUB_" + LevelManager.Instance.scenarionum));
        } else
        {
			SubjectNarr.Add((AudioClip)Resources.Load("Narration/StudyRoom/Subject/THE_SUB_" + LevelManager.Instance.scenarionum + "_En"));
		}
    }
	void LoadText()
	{		
		// An absolute file path under the project's data folder, passed to PC_Reader.ReadFile
		// rather than to Resources.Load.
		defaultTextPath = Application.dataPath + "/Resources/Texts/";
		TR = PC_Reader.Instance;

		ToolTipText.Clear();
		ObjectiveText.Clear();

		if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
			TR.ReadFile(defaultTextPath + "StudyRoom/ToolTipText.txt");
			// Each ReadFile result is copied out of resultListString before the next ReadFile call
			// on the same reader.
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
		} else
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

			TR.ReadFile(defaultTextPath + "MainMenu/ScenarioName_En.txt");
			for (int i = 0; i < TR.resultListString.Count; i++)
			{
				ScenarioTheme.Add(TR.resultListString[i]);
				Debug.Log("ScenarioTheme " + i + " = " + ScenarioTheme[i]);
			}
		}
		
	}

	/// <summary>
	/// The background and the normal/over OK button sprites are swapped as a set to match the
	/// language.
	/// </summary>
	void LoadSprite()
    {
		ObjectiveOKBtn.Clear();

		if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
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
		// ToolTipText needs at least as many lines as there are tooltip children, eight after
		// SetToolTips.
		for (int i = 0; i < ToolTipCollection.transform.childCount; i++)
		{
			ToolTipCollection.transform.Find("Scenario" + (i + 1).ToString() + "Study").GetComponent<BookUIToolTip>().DisplayText = ToolTipText[i];
		}

		if (SelectedScenarioNum > 0)
		{
			// Objective lines are zero-based, so scenario 3 shows line index 2.
			ObjectiveTextObj.GetComponent<Text>().text = ObjectiveText[SelectedScenarioNum - 1];
			ObjectiveBGObj.GetComponent<Image>().sprite = ObjectiveBG;

			ObjectiveOKBtnObj.GetComponent<Image>().sprite = ObjectiveOKBtn[0];
			Debug.Log("sprite name = " + ObjectiveOKBtnObj.GetComponent<Image>().sprite.name);
			// The button keeps the normal sprite on its Image and gets the "over" sprite as its
			// highlighted state.
			SpriteState spriteStateTemp = new SpriteState();
			spriteStateTemp.highlightedSprite = ObjectiveOKBtn[1];
			ObjectiveOKBtnObj.GetComponent<Button>().spriteState = spriteStateTemp;
		}

		// The book manager is initialized again only when its object is active.
		if (StudyBookManager_PC.Instance.gameObject.activeSelf)
        {
			StudyBookManager_PC.Instance.Init();
		}
	}
	/// <summary>
	/// Positions and rotations are in the CameraRig's local space.
	/// </summary>
	public void LocatePlayerToPositionByScenarioNum()
    {
		SelectedScenarioNum = LevelManager.Instance.scenarionum;
		Vector3 position = Vector3.zero;
		Vector3 rotation = Vector3.zero;

		// A scenario number outside 0 to 8 matches no case and leaves the rig at the local origin
		// with zero rotation.
		switch (SelectedScenarioNum) {
				// Case 0 turns the rig to -90 degrees yaw, cases 1 to 6 keep 0, and cases 7 and 8
				// face 180.
				case 0:
					position = new Vector3(8.92f, 0, 3.56f);
					rotation = new Vector3(0f, -90f, 0f);
					break;
				case 1:
					position = new Vector3(1.76f, 0f, -3.50f);
					rotation = new Vector3(0f, 0f, 0f);
					break;
				case 2:
					position = new Vector3(0.31f, 0f, -3.50f);
					rotation = new Vector3(0f, 0f, 0f);
					break;
				case 3:
					position = new Vector3(-2.89f, 0f, -3.50f);
					rotation = new Vector3(0f, 0f, 0f);
					break;
				case 4:
					position = new Vector3(-2.78f, 0f, 4.42f);
					rotation = new Vector3(0f, 0f, 0f);
					break;
				case 5:
					position = new Vector3(-1.06f, 0f, 4.42f);
					rotation = new Vector3(0f, 0f, 0f);
					break;
				case 6:
					position = new Vector3(1.62f, 0f, 4.42f);
					rotation = new Vector3(0f, 0f, 0f);
					break;
				case 7:
					position = new Vector3(1.62f, 0f, 9.81f);
					rotation = new Vector3(0f, 180f, 0f);
					break;
				case 8:
					position = new Vector3(-4.23f, 0f, 9.81f);
					rotation = new Vector3(0f, 180f, 0f);
					break;
			}
			CameraRig.transform.localPosition = position;
			CameraRig.transform.localRotation = Quaternion.Euler(rotation);
	}

	void Update()
	{
	}

	void ShowObjective()
	{

		// Marks a UI as open while the objective panel is shown; HideObjective clears the flag.
		Manager.Instance.UI_IsOpen = true;
		InstructObjective.SetActive(true);
		// Narration follows the StepUp sound's length plus 0.25 s, as both share one AudioSource.
		float ClipLength = GetUISoundLength("StepUp");
		PlayUISound("StepUp");
		Invoke("PlaySubjectNarration", ClipLength + 0.25f);
	}

	void HideObjective()
    {
		// Cancelling the pending Invoke keeps the narration from starting after the panel has been
		// closed.
		Manager.Instance.UI_IsOpen = false;
		InstructObjective.SetActive(false);
		CancelInvoke("PlaySubjectNarration");
		StopNarration();
	}

	public void ObjectiveOKBtnPressed()
    {
		HideObjective();
    }
	
	/// <summary>
	/// Stores the chosen scenario in AppSingleton, so the next Init reads it as the study scenario.
	/// </summary>
	public void OpenStudyContent(int ScenarioNum)
    {
		Debug.Log("OpenStudyContent");
		HideOnStudyUI.SetActive(false);
		currentOpeningBookIndex = ScenarioNum;
		SelectedScenarioNum = ScenarioNum;
		AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;
		StudyContent.SetActive(true);
	}

	void PlaySubjectNarration()
    {
		if (GetComponent<AudioSource>().isPlaying)
        {
			GetComponent<AudioSource>().Stop();
		}

		// SubjectNarr holds exactly one clip after LoadAudio, chosen for the current scenario and
		// language.
		GetComponent<AudioSource>().clip = SubjectNarr[0];
		// A 4 s clip lowers the music for 4.5 s.
		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
		GetComponent<AudioSource>().Play();
    }
	/// <summary>
	/// Stops whatever the shared AudioSource is playing before switching clips.
	/// </summary>
	public void PlayNarration(AudioClip clip)
    {
		if (GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}

		GetComponent<AudioSource>().clip = clip;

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

	public void CloseBookOfIndex(int ScenarioNum)
	{

	}

	public void GoToScenarioPractice(int ScenarioNum)
	{
	}

	/// <summary>
	/// Coroutine that starts a fade to black, waits for the fade time BeginFade returns, then loads
	/// "Practice_Scenario" followed by the current book index, for example Practice_Scenario2.
	/// </summary>
	private IEnumerator LoadPracticeScene()
	{
		float fadeTime = GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene("Practice_Scenario" + currentOpeningBookIndex);
	}

	/// <summary>
	/// Loads the clip from Resources/UISound by name each time it is called.
	/// </summary>
	public void PlayUISound(string fileName)
	{
		if (GetComponent<AudioSource>().isPlaying)
        {
			GetComponent<AudioSource>().Stop();
        }

			GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Assigns the clip to the AudioSource without playing it; a later play call replaces it.
	/// </summary>
	public float GetUISoundLength(string fileName)
    {
		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
		return GetComponent<AudioSource>().clip.length;
	}
	/// <summary>
	/// Reloads text, sprites and narration for the new language and applies them to the UI again.
	/// </summary>
	public void ChangeLanguage()
    {
		Debug.Log("Changing Language");
		LoadText();
		LoadSprite();
		LoadAudio();
		ArrangeUI();

		// If the objective panel is open, its narration restarts in the new language.
		if (InstructObjective.activeSelf)
        {
			PlaySubjectNarration();
		}
	}
}
