/*
 * Runs the scenario-selection menu. Each enable, or an explicit SetMainMenu call, picks theory or
 * training mode, loads localized labels from text files, and switches the Korean or English title
 * buttons. It also hides the other menus and paints every progress-bar slot as finished or not
 * from saved progress, then marks the current scenario. MainMenuBtn_PC buttons call
 * LoadScenarioScene, which records the number and hands loading to LevelManager in the current
 * mode. CloseMainMenu and GoToHomeMenu restore what Init hid, depending on whether the active
 * scene is HomeMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenuManager_PC : MonoBehaviour {

	public GameObject ScenarioProgressBar;
	public GameObject HomeMenu;

	public GameObject MenuKindBtn;

	public GameObject FollowingGuideMenu;
	public GameObject ControllerLeft;
	public GameObject ControllerRight;
	public GameObject EventSystem;
	public GameObject SteamVRLoadLevel;
	public GameObject SoundOnOffBtn;

	public GameObject HideOnMainMenu;
	/// <summary>
	/// Within this class it is only read, as the scenario number for LoadPracticeScene and
	/// LoadPracticeScene2.
	/// </summary>
	public int SelectedScenarioNum;

	public GameObject EyeCamera;
	public GameObject PointerCanvas;
	/// <summary>
	/// World units ahead of EyeCamera at which SetUpMainMenuPositionAndRotation places the menu.
	/// </summary>
	const float distanceFromCamera = 2.5f;

	List<string> ScenarioNameList = new List<string>();
	/// <summary>
	/// Holds the two mode labels from the kind file; ArrangeUI reads index 0 for theory and index 1
	/// for training.
	/// </summary>
	List<string> MainMenuKindText = new List<string> ();

	string defaultTextPath;

	public bool isTheoryMenu;
	bool OptionBtnOpened;

	public GameObject LanguageSelectionObj;

	/// <summary>
	/// Set when Init hides an open FollowingGuideMenu, so that CloseMainMenu reopens the guide only
	/// in that case.
	/// </summary>
	bool FollowingUIWasOn = false;

	public GameObject CloseBtn;

	private static MainMenuManager_PC _instance;

	/// <summary>
	/// GameObject.Find returns only active objects, so while the menu is inactive the lookup falls
	/// back to transform.Find under "[GUIManager]", which also finds inactive children. The
	/// component is cached, and Unity's null check makes a destroyed one be looked up again.
	/// </summary>
	public static MainMenuManager_PC Instance{
		get{
			if (_instance == null) 
			{
				GameObject go = GameObject.Find ("[MainMenu]");
				if (go != null) {
					_instance = go.GetComponent<MainMenuManager_PC> ();
				} else {
					_instance = GameObject.Find ("[GUIManager]").transform.Find("[MainMenu]").GetComponent<MainMenuManager_PC> ();
				}
			}
			return _instance;
		}
	}



	/// <summary>
	/// Redraws with whatever isTheoryMenu already holds, since enabling alone does not change the
	/// mode.
	/// </summary>
	void OnEnable(){

		Init ();

	}

	/// <summary>
	/// If the object was inactive, SetActive(true) fires OnEnable and Init with the old mode first.
	/// The Init at the end then redraws with the mode chosen here, and any level other than
	/// TRAINING or THEORY falls back to theory.
	/// </summary>
	public void SetMainMenu(Level _level)
	{

		gameObject.SetActive (true);

		switch (_level) {
		case Level.TRAINING:
			isTheoryMenu = false;
			break;
		case Level.THEORY:
			isTheoryMenu = true;
			break;
		default:
			isTheoryMenu = true;
			break;
		}
		Init ();
	}

	/// <summary>
	/// Same as SetMainMenu, but takes the level from LevelManager.Instance.level instead of a
	/// parameter.
	/// </summary>
	public void SetmainMenu()
	{
		gameObject.SetActive (true);

		Level level = LevelManager.Instance.level;

		switch (level) {
		
		case Level.TRAINING:
			isTheoryMenu = false;
			break;
		case Level.THEORY:
			isTheoryMenu = true;
			break;
		default:
			isTheoryMenu = true;
			break;
		}

		Init ();
	}

	/// <summary>
	/// LoadText must run before ArrangeUI, because ArrangeUI indexes MainMenuKindText[0] and [1]. A
	/// kind file with fewer than two lines makes it throw.
	/// </summary>
	void Init()
	{
		OptionBtnOpened = false;
			
		LoadText ();
		ArrangeUI ();

		if (FollowingGuideMenu && FollowingGuideMenu.activeSelf) {
			FollowingGuideMenu.SetActive (false);
			FollowingUIWasOn = true;
		}
		if (HomeMenu) {
			HomeMenu.SetActive (false);
		}
		if (HideOnMainMenu) {
			HideOnMainMenu.SetActive (false);
		}

		// Reloads the saved finish flags so the slot loop below reflects current progress.
		ScenarioPrefManager.ReadScenarioSave ();

		// Array index i drives children "SN{i+1}_On", "_Off" and "_TitleBtn", and a value of 1
		// means finished. For example, a theory save of {1,0,…} shows SN1_On and SN2_Off. An array
		// longer than the number of SN children makes Find return null and throw.
		if (isTheoryMenu) {
			for (int i = 0; i < ScenarioPrefManager.TheoryScenarioFinishSave.Length; i++) {
				if (ScenarioPrefManager.TheoryScenarioFinishSave [i] == 1) {
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_On").gameObject.SetActive (true);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_Off").gameObject.SetActive (false);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn").GetComponentInChildren<Text> (true).color = GetBarBtnTextColorForScenario (i + 1);
				} else {
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_On").gameObject.SetActive (false);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_Off").gameObject.SetActive (true);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn").GetComponentInChildren<Text> (true).color = Color.white;
				}
			}
		} else {
			for (int i = 0; i < ScenarioPrefManager.PracticeScenarioFinishSave.Length; i++) {
				if (ScenarioPrefManager.PracticeScenarioFinishSave [i] == 1) {
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_On").gameObject.SetActive (true);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_Off").gameObject.SetActive (false);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn").GetComponentInChildren<Text> (true).color = GetBarBtnTextColorForScenario (i + 1);
				} else {
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_On").gameObject.SetActive (false);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_Off").gameObject.SetActive (true);
					ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn").GetComponentInChildren<Text> (true).color = Color.white;
				}
			}
		}
		DisplayCurrentLocation ();

	}

	void OnDisable()
	{
	}

	/// <summary>
	/// The language comes from the PlayerPrefs key "isKorean" equal to 1. A missing key or any
	/// other value loads the "_En" files. The lines are copied out of PC_Reader's resultListString
	/// right after each ReadFile, before the next read.
	/// </summary>
	void LoadText()
	{
		defaultTextPath = Application.dataPath + "/Resources/Texts/";
		// Cleared first so that repeated Init calls do not append duplicate labels.
		ScenarioNameList.Clear ();
		MainMenuKindText.Clear ();

		if (PlayerPrefs.HasKey ("isKorean") && PlayerPrefs.GetInt ("isKorean") == 1) {
			Debug.Log ("Mainmenu LoadText Kor");
			PC_Reader.Instance.ReadFile (defaultTextPath + "MainMenu/ScenarioName.txt");

			for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++) {
				ScenarioNameList.Add (PC_Reader.Instance.resultListString [i]);
				Debug.Log ("ScenarioNameList " + i + " = " + ScenarioNameList [i]);
			}

			PC_Reader.Instance.ReadFile (defaultTextPath + "MainMenu/MainMenuKind.txt");

			for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++) {
				MainMenuKindText.Add (PC_Reader.Instance.resultListString [i]);
				Debug.Log ("MainMenuKindText " + i + " = " + MainMenuKindText [i]);
			}
		} 
		else {
			Debug.Log ("Mainmenu LoadText Eng");


			PC_Reader.Instance.ReadFile (defaultTextPath + "MainMenu/ScenarioName_En.txt");

			for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++) {
				ScenarioNameList.Add (PC_Reader.Instance.resultListString [i]);
				Debug.Log ("ScenarioNameList " + i + " = " + ScenarioNameList [i]);
			}

			PC_Reader.Instance.ReadFile (defaultTextPath + "MainMenu/MainMenuKind_En.txt");

			for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++) {
				MainMenuKindText.Add (PC_Reader.Instance.resultListString [i]);
				Debug.Log ("MainMenuKindText " + i + " = " + MainMenuKindText [i]);
			}

		}



	}

	/// <summary>
	/// Shows exactly one of the two title buttons for each of slots 1 to 8. PlayerPrefs.GetInt
	/// returns 0 for a missing key, which matches LoadText's English fallback.
	/// </summary>
	void ArrangeUI()
	{
		Debug.Log ("MainMenuKindText 0 = " + MainMenuKindText[0] + " 1 = " + MainMenuKindText[1]);
		if (isTheoryMenu) {
			Debug.Log ("Here 1");
			
			ScenarioProgressBar.transform.Find ("MenuKindButton").GetComponentInChildren<Text> ().text = MainMenuKindText [0];

		} else {
			Debug.Log ("Here 2");

			ScenarioProgressBar.transform.Find ("MenuKindButton").GetComponentInChildren<Text> ().text = MainMenuKindText [1];
		}

		if (PlayerPrefs.GetInt ("isKorean") == 1) {
			for (int i = 0; i < 8; i++) {
				ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn").gameObject.SetActive (true);
				ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn_En").gameObject.SetActive (false);
			}
		} else {
			for (int i = 0; i < 8; i++) {
				ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn").gameObject.SetActive (false);
				ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_TitleBtn_En").gameObject.SetActive (true);
			}
		}

		OptionBtnOpened = false;

	}

	/// <summary>
	/// Puts the menu distanceFromCamera along the camera's forward, then resets its height to the
	/// camera's. For example, a camera at y 1.6 pitched 30° down gives y 1.6 − 2.5·0.5 = 0.35,
	/// which is raised back to 1.6. The last line replaces the LookAt result with a rotation built
	/// from only the camera rotation's y and w components.
	/// </summary>
	void SetUpMainMenuPositionAndRotation()
	{
		transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;

		transform.position = new Vector3 (transform.position.x, EyeCamera.transform.position.y, transform.position.z);

		transform.LookAt(transform.position + (EyeCamera.transform.rotation * Vector3.forward), EyeCamera.transform.rotation * Vector3.up);
		transform.rotation = new Quaternion(0f, EyeCamera.transform.rotation.y, 0f, EyeCamera.transform.rotation.w);
	}

	/// <summary>
	/// Hides every "SN{n}_Point" marker, counting slots by PracticeScenarioFinishSave even in
	/// theory mode. It then shows and highlights the marker for StudyScenarioNum, so 3 lights
	/// SN3_Point. A value of 0 or less leaves all markers hidden.
	/// </summary>
	void DisplayCurrentLocation()
	{
		for (int i = 0; i < ScenarioPrefManager.PracticeScenarioFinishSave.Length; i++) {
			
			ScenarioProgressBar.transform.Find ("SN" + (i + 1).ToString () + "_Point").gameObject.SetActive (false);
		}
			
		int ScNum = AppSingleton.Instance.StudyScenarioNum;
		Debug.Log ("Scnum = " + ScNum);
		if (ScNum >= 1) {
			ScenarioProgressBar.transform.Find ("SN" + (ScNum).ToString () + "_Point").gameObject.SetActive (true);
			ScenarioProgressBar.transform.Find ("SN" + (ScNum).ToString () + "_Point").GetComponent<Highlighting2DUI>().isHighlighting = true;
		}

	}

	/// <summary>
	/// Inside HomeMenu it reopens the home menu and sets RealMenuOpened. Elsewhere it returns both
	/// controllers and the event system to layer 0, hides the pointer canvas and restores the guide
	/// if Init hid it. The menu deactivates itself last.
	/// </summary>
	public void CloseMainMenu()
	{
		if (HideOnMainMenu) {
			HideOnMainMenu.SetActive (true);
		}
		if (SceneManager.GetActiveScene ().name == "HomeMenu") {
			if (HomeMenu) {
				HomeMenu.SetActive (true);
			}
			AppSingleton.Instance.RealMenuOpened = true;
		} else {
			AppSingleton.Instance.RealMenuOpened = false;
			Utility.SetLayerOnAll(ControllerLeft, 0);
			Utility.SetLayerOnAll(ControllerRight, 0);
			Utility.SetLayerOnAll(EventSystem, 0);
			if (PointerCanvas) {
				PointerCanvas.SetActive (false);
			}
			if (FollowingGuideMenu && FollowingUIWasOn) {
				FollowingGuideMenu.SetActive (true);
			}
			if (SceneManager.GetActiveScene ().name == "Tutorial") {
			}
		}
		transform.gameObject.SetActive (false);
	}

	/// <summary>
	/// In the HomeMenu scene this only swaps panels. Elsewhere the scene change is delegated to the
	/// LevelSwitch on SteamVRLoadLevel.
	/// </summary>
	public void GoToHomeMenu()
	{
		if (SceneManager.GetActiveScene ().name == "HomeMenu") {
			if (HomeMenu) {
				HomeMenu.SetActive (true);
			}
			transform.gameObject.SetActive (false);
			AppSingleton.Instance.RealMenuOpened = true;
		} else {
			AppSingleton.Instance.RealMenuOpened = false;
			LoadHomeMenuScene2 ();
		
		}
	}

	/// <summary>
	/// Toggles the global AudioListener volume between 0 and 1, and any nonzero value, such as 0.5,
	/// counts as on and goes to 0. The new SpriteState carries only a highlighted sprite, so any
	/// pressed or disabled sprites set on the button are cleared.
	/// </summary>
	public void SoundOnOff()
	{
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			SoundOnOffBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("MenuUI/Option_Sound_normal");
			Sprite soundImage;

			soundImage = Resources.Load<Sprite> ("MenuUI/Option_Sound_over");
			SpriteState soundButtonState;

			soundButtonState = new SpriteState ();

			soundButtonState.highlightedSprite = soundImage;

			SoundOnOffBtn.GetComponent<Button> ().spriteState = soundButtonState;

		} else {
			AudioListener.volume = 0;
			SoundOnOffBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("MenuUI/Option_SoundOff_normal");
			Sprite soundImage;

			soundImage = Resources.Load<Sprite> ("MenuUI/Option_SoundOff_over");
			SpriteState soundButtonState;

			soundButtonState = new SpriteState ();

			soundButtonState.highlightedSprite = soundImage;

			SoundOnOffBtn.GetComponent<Button> ().spriteState = soundButtonState;
		}
	}


	/// <summary>
	/// The number is stored in AppSingleton before loading, which lets DisplayCurrentLocation mark
	/// this scenario the next time the menu opens.
	/// </summary>
	public void LoadScenarioScene(int ScNum)
	{
		Debug.Log ("LoadScenarioScene - num" + ScNum);
		AppSingleton.Instance.StudyScenarioNum = ScNum;
		if (isTheoryMenu) {
			LevelManager.Instance.LoadingScene (Level.THEORY, ScNum);
		}
		else
		{
			LevelManager.Instance.LoadingScene (Level.TRAINING, ScNum);
		}
	}

	/// <summary>
	/// Records SelectedScenarioNum as the study scenario and composes a name such as
	/// "Practice_Scenario3_PC" for 3.
	/// </summary>
	void LoadPracticeScene2()
	{
		string SceneName = string.Empty;

		AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;

		SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString ()+ "_PC";
	}
	void LoadHomeMenuScene2()
	{
		SteamVRLoadLevel.GetComponent<LevelSwitch> ().GoToHomeMenu ();
	}

	/// <summary>
	/// Waits for the duration that BeginFade(1) returns on VRSceneManager's Fading before switching
	/// scenes.
	/// </summary>
	IEnumerator LoadHomeMenuScene()
	{
		float fadeTime = GameObject.Find("VRSceneManager").transform.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene ("HomeMenu");

	}

	IEnumerator LoadStudyRoomScene()
	{
		yield return new WaitForSeconds(.1f);
		SceneManager.LoadScene("StudyRoom");
	}

	/// <summary>
	/// Maps 1 to 8 onto "Practice_Scenario{n}". Any other number leaves SceneName as string.Empty
	/// when LoadScene is called.
	/// </summary>
	IEnumerator LoadPracticeScene()
	{
		float fadeTime = GameObject.Find("VRSceneManager").transform.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		string SceneName = string.Empty;

		AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;

		switch(SelectedScenarioNum)
		{
		    case 1:	
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 2:
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 3:	
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 4:
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 5:	
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 6:
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 7:	
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
			case 8:
				SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString();
				break;
		}

		SceneManager.LoadScene(SceneName);
	}

	/// <summary>
	/// Maps scenarios 1 to 8 onto alternating Top and Bottom clear sprites, and returns null for
	/// any other number.
	/// </summary>
	Sprite GetFinishedBarBtnImageForScenario(int ScNum)
	{
		Sprite ReturnSprite = null;

		switch(ScNum)
		{
		case 1:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear01");
			break;
		case 2:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear01");
			break;
		case 3:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear02");
			break;
		case 4:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear02");
			break;
		case 5:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear03");
			break;
		case 6:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear04");
			break;
		case 7:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear05");
			break;
		case 8:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear05");
			break;
		}
		return ReturnSprite;
	}

	/// <summary>
	/// Odd numbers from 1 to 7 get the Top normal sprite and even numbers from 2 to 8 the Bottom
	/// one. Other numbers return null.
	/// </summary>
	Sprite GetNotFinishedBarBtnImageForScenario(int ScNum)
	{
		Sprite ReturnSprite = null;

		switch(ScNum)
		{
		case 1:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
			break;
		case 2:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
			break;
		case 3:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
			break;
		case 4:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
			break;
		case 5:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
			break;
		case 6:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
			break;
		case 7:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
			break;
		case 8:
			ReturnSprite = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
			break;
		}
		return ReturnSprite;
	}

	/// <summary>
	/// Returns white for every number, so finished and unfinished titles are coloured alike.
	/// </summary>
	Color GetBarBtnTextColorForScenario(int ScNum)
	{
		return Color.white;
	}

	/// <summary>
	/// Application.Quit has no effect when running in the Unity editor.
	/// </summary>
	public void QuitVR()
	{
		Application.Quit ();
	}
		
	/// <summary>
	/// Resumes time through Manager, marks the top menu closed and hides this menu.
	/// </summary>
	public void Quit()
	{
		Manager.Instance.StartTime ();
		TopMenuGUIManager.Instance.IsTopMenuOpend = false;
		if (Manager.Instance.UI_IsOpen) {
			Manager.Instance.UI_IsOpen = true;
		}else
		{
			Manager.Instance.UI_IsOpen = false;
		}
		gameObject.SetActive (false);
	}
}
