/*
 * Drives a practice scenario in which the user opens a cabinet, puts on a coat, gloves, mask and
 * goggle in order, and then gets a quiz. Start loads guide text, tooltip text, result sprites and
 * narration clips in the language picked by the PlayerPrefs key "isKorean". Update then walks a
 * step machine held in nowStep and tobeStep. Each step runs StepControl once to show its guide
 * line, play its narration and move the highlights. It then polls a completion condition, such as
 * the cabinet's isOpened flag or an item's WearThis flag, before raising tobeStep. After step 4
 * the controllers switch to glove hand models, and step 7 opens the quiz four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRTK;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

public class PracticeScenario3Manager : MonoBehaviour
{

	//For step control
	public int nowStep;
	public int tobeStep;

	//For Arrange UI
	public GameObject CameraRig;
	public GameObject VRNormalHead;
	public GameObject LeftController;
	public GameObject RightController;
	public GameObject LeftBareArm;
	public GameObject RightBareArm;
	public GameObject LeftGloveArm;
	public GameObject RightGloveArm;
	public GameObject LeftBareHandModel;
	public GameObject RightBareHandModel;
	public GameObject LeftGloveHandModel;
	public GameObject RightGloveHandModel;
	public GameObject SteamVRSDK;
	public GameObject FollowingUI;
	public GameObject FollowingGuideTextObj;
	public GameObject TooltipCollection;
	public GameObject BGMusicManager;
	public GameObject PointerCanvas;
	public GameObject HideWhenQuizShow;
	public GameObject UICameraEye;

	private const float distanceFromCamera = 1.32f;

	//For Get Text
	public string defaultTextPath;
	/// <summary>
	/// The loaders below pick the language from the PlayerPrefs key "isKorean", not from this
	/// field.
	/// </summary>
	public bool isKorean = true;
	/// <summary>
	/// OnEnable clears this flag. While it is false, Update applies ArrangeUI every frame until
	/// UIArrangeTimer reaches 0.5 seconds.
	/// </summary>
	bool UIArranged = false;
	float UIArrangeTimer = 0.0f;

	//For ReadFile
	public TextReader TR;

	//Following Guide Text
	List<string> FollowingGuideText = new List<string>();

	//Tooltip Text
	List<string> ToolTipText = new List<string>();

    //For Resarch Status Explain Text
    public GameObject StatusExplainText;
    public GameObject StatusExplainPanel;
    List<string> StatusExplainString = new List<string>();

	//For Open the Cabinet
	public GameObject CabinetDoorManager;

	//For Quiz Result Image
	List<Sprite> QuizResultMsgSprite = new List<Sprite>();

	//3 Protect Equips and MSDS
	public GameObject ProtectCoat;
	public GameObject ExperimentGloves;
	public GameObject ExperimentMask;
	public GameObject ExperimentGoggle;

	//For Go to Mainmenu
	public GameObject MainMenuUI;
	public GameObject Scenario3Quiz;
	public GameObject SteamVRLoadLevel;

	//For Guiding NArration
	List<AudioClip> GuideNarr = new List<AudioClip>();

	//For Make the cabinet highlight
	public GameObject CabinetMark;
    public GameObject LeftDoor;
    public GameObject RightDoor;

	// Use this for initialization
	void Start()
	{
		// Setting tobeStep one above nowStep makes the first Update run StepControl(1). The loads
		// below run after OnEnable and before the first Update, so ArrangeUI in that Update
		// already has its tooltip text.
		nowStep = 0;
		tobeStep = 1;

		BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();
		LoadText();
		LoadSprite();
		LoadAudio();
	}

	void OnEnable()
	{
		// Records scenario 3 in the app-wide singleton. It also re-arms the timed ArrangeUI loop
		// every time the object is enabled.
		AppSingleton.Instance.KindOfScenario = 3;
		AppSingleton.Instance.StudyScenarioNum = 3;

		UIArranged = false;
		UIArrangeTimer = 0.0f;

	}

	void LoadAudio()
	{
		// Clearing first lets ChangeLanguage reload the clips without appending a second set.
		GuideNarr.Clear();

		// Korean is chosen only when the key exists and equals 1. Any other value, or a missing
		// key, loads the files ending in "_En".
		if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) //if setting was set to Korean
		{
			for (int i = 0; i < 9; i++)
			{
				// For example, i = 0 loads Narration/Scenario3/Guide/SC3_GUI_1 and i = 8 loads
				// SC3_GUI_9.
				GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Guide/SC3_GUI_" + (i + 1).ToString()));
			}
		}
		else
		{
			for (int i = 0; i < 9; i++)
			{
				GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Guide/SC3_GUI_" + (i + 1).ToString() + "_En"));
			}
		}
	}

	void LoadSprite()
	{

		// Clearing first keeps the O sprite at index 0 and the X sprite at index 1 after a reload.
		QuizResultMsgSprite.Clear();


		if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) //if setting was set to Korean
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

	void LoadText()
	{
		// The text files are read from disk under the application's data path, not through
		// Resources.Load like the sprites and clips.
		defaultTextPath = Application.dataPath + "/Resources/Texts/";
		FollowingGuideText.Clear();
		ToolTipText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) //if setting was set to Korean
        {
            // Each ReadFile replaces resultListString, so its entries are copied out before the
            // tooltip file is read.
            TR.ReadFile(defaultTextPath + "Scenario3/Practice/Practice3FollowingGuide.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario3/Practice/Practice3ToolTipText.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
        else
        {
            TR.ReadFile(defaultTextPath + "Scenario3/Practice/Practice3FollowingGuide_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }

            TR.ReadFile(defaultTextPath + "Scenario3/Practice/Practice3ToolTipText_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
            }
        }
	}



	void ArrangeUI()
	{
		// Each tooltip is looked up by child name and skipped if absent, so one missing tooltip
		// does not stop the others from being set.
		if (TooltipCollection.transform.Find("ProtectCoatTooltip"))
			TooltipCollection.transform.Find("ProtectCoatTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[0];

		if (TooltipCollection.transform.Find("ProtectGlovesTooltip"))
			TooltipCollection.transform.Find("ProtectGlovesTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[1];

		if (TooltipCollection.transform.Find("ProtectMaskTooltip"))
			TooltipCollection.transform.Find("ProtectMaskTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[2];

		if (TooltipCollection.transform.Find("ProtectGoggleTooltip"))
			TooltipCollection.transform.Find("ProtectGoggleTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[3];

		if (TooltipCollection.transform.Find("CabinetTooltip"))
			TooltipCollection.transform.Find("CabinetTooltip").GetComponent<VRTK_ObjectTooltip>().displayText = ToolTipText[4];


		// Equipment tooltips stay hidden until the cabinet is opened in step 2; the cabinet
		// tooltip is left visible. From step 3 on they stay as the steps set them.
		if (tobeStep >= 3)
			return;

		if (TooltipCollection.transform.Find("ProtectCoatTooltip"))
			TooltipCollection.transform.Find("ProtectCoatTooltip").gameObject.SetActive(false);

		if (TooltipCollection.transform.Find("ProtectGlovesTooltip"))
			TooltipCollection.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(false);

		if (TooltipCollection.transform.Find("ProtectMaskTooltip"))
			TooltipCollection.transform.Find("ProtectMaskTooltip").gameObject.SetActive(false);

		if (TooltipCollection.transform.Find("ProtectGoggleTooltip"))
			TooltipCollection.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(false);
	}



	// Update is called once per frame
	void Update()
	{
		// For the first half second after enabling, tooltip texts and visibility are applied again
		// every frame. At 60 frames per second that is about 30 calls.
		if (!UIArranged)
		{
			UIArrangeTimer += Time.deltaTime;
			ArrangeUI();

			if (UIArrangeTimer >= 0.5f)
			{
				UIArranged = true;
			}
		}




		//For Step Control
		if (tobeStep == 1 && nowStep == 0)
        {
            // StepControl raises nowStep to 1, so this branch runs only once.
            StepControl(1);

			ArrangeUI();
		}

		else if (tobeStep == 1 && nowStep == 1)
		{
			//when everything for first step is done
			if(!StatusExplainPanel.activeSelf && !MainMenuUI.activeSelf )
			{
				tobeStep++;
			}
		}

		else if (tobeStep == 2 && nowStep == 1)
		{
			StepControl(2);
		}

		else if (tobeStep == 2 && nowStep == 2)
		{
			//when everything for second step is done
			if (CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened)
			{
				TooltipCollection.transform.Find("ProtectCoatTooltip").gameObject.SetActive(true);
				TooltipCollection.transform.Find("ProtectGlovesTooltip").gameObject.SetActive(true);
				TooltipCollection.transform.Find("ProtectMaskTooltip").gameObject.SetActive(true);
				TooltipCollection.transform.Find("ProtectGoggleTooltip").gameObject.SetActive(true);
				TooltipCollection.transform.Find("CabinetTooltip").gameObject.SetActive(false);


				tobeStep++;
			}
		}

		else if (tobeStep == 3 && nowStep == 2)
		{
			StepControl(3);
		}

		else if (tobeStep == 3 && nowStep == 3)
		{
			// Each wearing step polls the WearThis flag, which the item sets when it reaches the
			// camera rig.
			if (ProtectCoat.GetComponent<VRTK.Examples.Scenario3ProtectEquipScript>().WearThis)
			{
				tobeStep++;
			}
		}

		else if (tobeStep == 4 && nowStep == 3)
		{
			StepControl(4);
		}

		else if (tobeStep == 4 && nowStep == 4)
		{
			if (ExperimentGloves.GetComponent<VRTK.Examples.Scenario3ProtectEquipScript>().WearThis)
			{
				tobeStep++;
				// This runs in the same frame that the gloves step ends, so the mask and goggle
				// steps are done with the glove hands.
				ChangeToGloveController();
			}
		}

		else if (tobeStep == 5 && nowStep == 4)
		{
			StepControl(5);
		}

		else if (tobeStep == 5 && nowStep == 5)
		{
			if (ExperimentMask.GetComponent<VRTK.Examples.Scenario3ProtectEquipScript>().WearThis)
			{
				tobeStep++;
			}
		}

		else if (tobeStep == 6 && nowStep == 5)
		{
			StepControl(6);
		}

		else if (tobeStep == 6 && nowStep == 6)
		{
			// The goggle step also needs the cabinet closed again, which matches the door
			// highlights that step 6 turns back on.
			if (ExperimentGoggle.GetComponent<VRTK.Examples.Scenario3ProtectEquipScript>().WearThis && !CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened)
			{
				tobeStep++;
			}
		}

		else if (tobeStep == 7 && nowStep == 6)
		{
			// Step 7 sets no later step here. The quiz is opened by the timer that StepControl(7)
			// starts.
			StepControl(7);
		
		}

        else if (tobeStep == 7 && nowStep == 7)
		{
		}
	}

	void ChangeToGloveController()
	{
		// Swaps the visible arms and points the touch colliders, grab animation, grab attach point
		// and SDK controller model aliases at the glove models. Each glove hand model needs a
		// child named "CustomGrabAttachPoint" with a Rigidbody. This class has no path back to
		// bare hands.
		LeftBareArm.SetActive(false);
		LeftGloveArm.SetActive(true);

		RightBareArm.SetActive(false);
		RightGloveArm.SetActive(true);

		LeftController.GetComponent<VRTK_InteractTouch>().customColliderContainer = LeftGloveHandModel;
		RightController.GetComponent<VRTK_InteractTouch>().customColliderContainer = RightGloveHandModel;

		LeftController.GetComponent<GrapAnimation>().animationTimeline = LeftGloveArm.GetComponent<Animation>();
		RightController.GetComponent<GrapAnimation>().animationTimeline = RightGloveArm.GetComponent<Animation>();

		LeftController.GetComponent<VRTK_InteractGrab>().controllerAttachPoint = LeftGloveHandModel.transform.Find("CustomGrabAttachPoint").GetComponent<Rigidbody>();
		RightController.GetComponent<VRTK_InteractGrab>().controllerAttachPoint = RightGloveHandModel.transform.Find("CustomGrabAttachPoint").GetComponent<Rigidbody>();

		SteamVRSDK.GetComponent<VRTK_SDKSetup>().modelAliasLeftController = LeftGloveHandModel;
		SteamVRSDK.GetComponent<VRTK_SDKSetup>().modelAliasRightController = RightGloveHandModel;


	}




	void StepControl(int step)
	{

		// Raising nowStep first makes the pair equal, so Update does not call this again for the
		// same step. Callers pass the value tobeStep already holds.
		nowStep++;
		PlayUISound("StepUp");

		switch (step)
		{
			case 1:
				ShowStatusExplainPanel();
				break;

			case 2:
				// The guide text and narration are both picked by tobeStep, which equals step
				// here.
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				// Highlights move with the steps: the doors and cabinet mark now, each item in its
				// own step, and the doors again in step 6 so the cabinet gets closed.
				CabinetMark.SetActive(true);
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;
				break;

			case 3:
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				CabinetMark.SetActive(false);
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = false;
				ProtectCoat.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
				break;

			case 4:
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				ProtectCoat.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
				ExperimentGloves.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
				break;

			case 5:
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				ExperimentGloves.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
				ExperimentMask.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;

				break;

			case 6:
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				ExperimentMask.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
				ExperimentGoggle.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = true;
				LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                break;

			case 7:
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				ExperimentGoggle.transform.GetChild(0).GetComponent<HighlightingObject>().isHighlighting = false;
				LeftDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = false;
                // Invoke finds the method by name, so renaming ShowQuiz means changing this string
                // too.
                Invoke("ShowQuiz", 4.0f);
				break;
		}

		Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
	}



	//Sound Related		
	public void PlayUISound(string fileName)
	{
		// UI sounds and narration share this object's AudioSource, so starting one stops the
		// other. Background music is lowered for the clip length plus 0.5 seconds, for example 1.5
		// seconds for a 1.0 second clip.
		if (GetComponent<AudioSource>().isPlaying == true)
		{
			GetComponent<AudioSource>().Stop();
		}

		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);

		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
		GetComponent<AudioSource>().Play();
	}

	public void PlayNarration(AudioClip clip)
	{
		if (GetComponent<AudioSource>().isPlaying == true)
		{
			GetComponent<AudioSource>().Stop();
		}

		GetComponent<AudioSource>().clip = clip;
		Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);

		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
		GetComponent<AudioSource>().Play();
	}


	public void StopNarration()
	{
		if (GetComponent<AudioSource>().isPlaying == true)
		{
			GetComponent<AudioSource>().Stop();
		}
	}

    void PlayNarrationByStep(int step)
	{
		// Step n plays GuideNarr[n - 2], and steps outside 2 to 7 play nothing. Entries 6 to 8 are
		// therefore not reached from here.
		switch (step)
		{
			
			case 2:
				PlayNarration(GuideNarr[0]);
                break;
			case 3:
				PlayNarration(GuideNarr[1]);
                break;
			case 4:
				PlayNarration(GuideNarr[2]);
                break;
			case 5:
				PlayNarration(GuideNarr[3]);
                break;
			case 6:
				PlayNarration(GuideNarr[4]);
                break;
			case 7:
				PlayNarration(GuideNarr[5]);
                break;

		}
	}

    void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);
    }

	void HideStatusExplainPanel()
	{
		StatusExplainPanel.SetActive(false);
		tobeStep++;
	}

	void GetBackToRetryStep()
	{
		// The pair 8/8 matches no branch in Update, so the step machine stops.
		tobeStep = 8;
		nowStep = 8 ;
	}

	void ShowQuiz()
	{
		HideWhenQuizShow.SetActive(false);
		Scenario3Quiz.SetActive(true);
	}

	void GoToHomeMenu()
	{
		SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
	}

	IEnumerator LoadHomeMenuScene()
	{
		// BeginFade returns the fade duration, which the coroutine waits out before switching
		// scenes. The coroutine has to be started with StartCoroutine.
		float fadeTime = GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene("HomeMenu");
	}

	public void MissionFailStep()
	{
		// Moving tobeStep ahead of nowStep lets Update run the next setup. From 7/7 it gives 8/7,
		// which no branch handles.
		tobeStep++;
	}

	public void MissionSuccessStep()
	{
		// The pair 8/7 matches no branch in Update, so no further step runs.
		tobeStep = 8;
		nowStep = 7;
	}

	void ShowMessageBoxWithString(string msg)
	{

	}

	void ShowFollowingGuideText(int step)
	{
		// The panel is shown before the text is set. A step outside 2 to 7 leaves the previous
		// line in place.
		FollowingUI.SetActive(true);

		if (FollowingGuideTextObj)
		{
			switch (step)
			{
				case 2:
					FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[0];
					break;
				case 3:
					FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[1];
					break;
				case 4:
					FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[2];
					break;
				case 5:
					FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[3];
					break;
				case 6:
					FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[4];
					break;
				case 7:
					FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[5];
					break;
			}
		}
	}

	void ShowWhiteBoardTextWithString(string msg)
	{

	}


	//Utility Related

	bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
	{
		bool result = false;

		float distanceBetweenTwoObjects = Vector3.Distance(object1.transform.position, object2.transform.position);

		// The range is inclusive: a distance of 1.0 with a range of 1.0 gives true.
		if (distanceBetweenTwoObjects <= range)
		{
			result = true;
		}

		return result;
	}

	float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
	{
		return Vector3.Distance(object1.transform.position, object2.transform.position);
	}

	//Change Languag
	public void ChangeLanguage()
	{
		// Reloads all three language sets, then ArrangeUI applies the new tooltip text. ArrangeUI
		// also hides the equipment tooltips again while tobeStep is below 3.
		Debug.Log("Changing Language");
		LoadText();
		LoadSprite();
		LoadAudio();
		ArrangeUI();

        // Only steps 2 to 7 have a guide line; the text is refreshed and then the panel is hidden
        // below, as the main menu hid it and shows it again when it closes.
        if (tobeStep >= 2 && tobeStep <= 7 )   //only when it was step-up state 
            ShowFollowingGuideText(tobeStep);

        FollowingUI.SetActive(false);
	}
}
