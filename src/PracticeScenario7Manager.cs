/*
 * Runs a scripted practice session as a step machine: tobeStep is the step wanted and nowStep the
 * step entered, and Update compares the pair each frame, calling StepControl to bring nowStep up
 * to tobeStep. The flow is a status panel, then an explanation narration once the status panel and
 * main menu are closed, then an animator sequence timed by AnimationDuration, then an incident
 * response object whose ClosingResponse call leads to step 3, where a guide line, narration and a
 * delayed quiz appear. Text, sprites and narration are loaded per language from the isKorean
 * preference, and every sound goes through this object's single AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PracticeScenario7Manager : MonoBehaviour
{
	public int nowStep;
	public int tobeStep;
	public GameObject CameraRig;
	public GameObject VRNormalHead;
	public GameObject FollowingUI;
	public GameObject FollowingGuideTextObj;
	public GameObject BGMusicManager;
	public GameObject UICameraEye;
	const float distanceFromCamera = 1.32f;
	public string defaultTextPath;
	bool UIArranged;
	float UIArrangeTimer;
	public TextReader TR;
	public GameObject StatusExplainPanel;
	public GameObject MainMenuUI;
	public GameObject ScenarioQuiz;
	public GameObject SteamVRLoadLevel;
	public Animator MainAnimator;
	bool AnimationStarted;
	float AnimationTimer;
	bool StartExpNarr;
	float ExpNarrTimer;
	public GameObject IncidentResponse;

	/// <summary>
	/// Lines read from the following-guide text file; only index 0 is displayed, at step 3.
	/// </summary>
	List<string> FollowingGuideText = new List<string>();
	/// <summary>
	/// Filled with two quiz result sprites, the O image first and the X image second.
	/// </summary>
	List<UnityEngine.Sprite> QuizResultMsgSprite = new List<UnityEngine.Sprite>();
	/// <summary>
	/// Nine guide narration clips; only the first is played, at step 3.
	/// </summary>
	List<AudioClip> GuideNarr = new List<AudioClip>();
	List<AudioClip> ExpGuideNarr = new List<AudioClip>();

	/// <summary>
	/// Seconds the step-2 branch of Update waits after StartAnimation before scheduling the
	/// response 4 seconds later, so the response appears about 29 seconds after the animation
	/// starts.
	/// </summary>
	float AnimationDuration = 25f;
	/// <summary>
	/// Overwritten in StartExpNarration with the explanation clip length plus one second before
	/// Update compares the timer against it.
	/// </summary>
	float ExpNarrLength = 1f;


	#region LifeCycle
	// Start is called before the first frame update
	void Start()
	{
		// Starting tobeStep one ahead of nowStep makes the first Update call StepControl(1).
		nowStep = 0;
		tobeStep = 1;
		BGMusicManager.GetComponent<BGMusicM>().BGMusicTheoryRoomStartWithLowVolume();
		GameObject.Find("AmbientSoundManager").GetComponent<AmbientSoundManager>().LaboractorySoundPlay();
		LoadText();
		LoadSprite();
		LoadAudio();
	}

	void OnEnable()
	{
		AppSingleton.Instance.KindOfScenario = 3;  // VR, Scenario
		AppSingleton.Instance.StudyScenarioNum = 7;
		UIArranged = false;
		UIArrangeTimer = 0f;
		AnimationTimer = 0f;
	}

	void LoadAudio()
	{
		// Clearing first lets ChangeLanguage reload without the lists growing.
		GuideNarr.Clear();
		ExpGuideNarr.Clear();
		// isKorean equal to 1 loads the Korean assets; 0, any other value, or a missing key falls
		// back to the files with the _En suffix.
		if (PlayerPrefs.HasKey("isKorean"))
		{
			// 0 = English , 1 = korean
			if (PlayerPrefs.GetInt("isKorean") == 1)
			{
				// The guide clips SC6_GUI_1 through SC6_GUI_9 come from the Scenario6 folder,
				// index i holding clip i + 1; only the explanation clip below is loaded from
				// Scenario7.
				for (int i = 0; i < 9; i++)
				{
					GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Guide/SC6_GUI_" + (i + 1).ToString()));
				}
				ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Guide/SC7_ExpGuide"));
			}
			else
			{
				
				for (int i = 0; i < 9; i++)
				{
					GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Guide/SC6_GUI_" + (i + 1).ToString() + "_En"));
				}
				ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Guide/SC7_ExpGuide_En"));
			}
		}
		else
		{
			for (int i = 0; i < 9; i++)
			{
				GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Guide/SC6_GUI_" + (i + 1).ToString() + "_En"));
			}
			ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Guide/SC7_ExpGuide_En"));
		}
	}
	void LoadSprite()
	{
		QuizResultMsgSprite.Clear();
		if (PlayerPrefs.HasKey("isKorean"))
		{
			// 0 = English , 1 = korean
			if (PlayerPrefs.GetInt("isKorean") == 1)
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
		else
		{
			QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
			QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
		}
	}
	void LoadText()
	{
		// The path is built from Application.dataPath, a file-system location, and read through
		// TR.ReadFile; the guide text file is taken from the Scenario6 folder.
		defaultTextPath = Application.dataPath + "/Resources/Texts/";
		FollowingGuideText.Clear();
		if (PlayerPrefs.HasKey("isKorean"))
		{
			// 0 = English , 1 = korean
			if (PlayerPrefs.GetInt("isKorean") == 1)
			{
				// TR.ReadFile fills TR.resultListString, which is then copied line by line into
				// FollowingGuideText.
				TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6FollowingGuide.txt");
				for (int i = 0; i < TR.resultListString.Count; i++)
				{
					FollowingGuideText.Add(TR.resultListString[i]);
					Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
				}
			}
			else
			{
				TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6FollowingGuide_En.txt");
				for (int i = 0; i < TR.resultListString.Count; i++)
				{
					FollowingGuideText.Add(TR.resultListString[i]);
					Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
				}
			}
		}
		else
		{
			TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6FollowingGuide_En.txt");
			for (int i = 0; i < TR.resultListString.Count; i++)
			{
				FollowingGuideText.Add(TR.resultListString[i]);
				Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
			}
		}


	}

	void ArrangeUI()
	{
	}

	// Update is called once per frame
	void Update()
	{

		// For the first half second after enabling, ArrangeUI runs every frame; then UIArranged
		// latches and the calls stop.
		if (!UIArranged)
		{
			UIArrangeTimer += Time.deltaTime;
			ArrangeUI();
			if (UIArrangeTimer >= 0.5f)
			{
				UIArranged = true;
			}
		}

		// The animation timer advances whenever AnimationStarted is set, whichever step branch is
		// active.
		if (AnimationStarted)
		{
			AnimationTimer += Time.deltaTime;
		}
		// Each branch matches one (tobeStep, nowStep) pair; a branch where tobeStep is ahead calls
		// StepControl, which raises nowStep so the next frame falls into the waiting branch for
		// that step.
		if (tobeStep == 1 && nowStep == 0)
		{
			StepControl(1);
			ArrangeUI();
		}
		else if (tobeStep == 1 && nowStep == 1)
		{
			// Waits until both the status panel and the main menu are closed; StartExpNarr makes
			// the narration start only once.
			if (!StatusExplainPanel.activeSelf && !MainMenuUI.activeSelf)
			{

				if (!StartExpNarr)
				{
					StartExpNarration();
					StartExpNarr = true;
				}
				if (StartExpNarr)
				{
					ExpNarrTimer += Time.deltaTime;
					// Example: an 8 second explanation clip gives ExpNarrLength 9, so about 9
					// seconds later tobeStep becomes 2 and the animation starts; the changed
					// tobeStep keeps this branch from running again.
					if (ExpNarrTimer > ExpNarrLength)
					{
						tobeStep++;
						StartAnimation();
					}
				}
			}
		}

		else if (tobeStep == 2 && nowStep == 1)
		{
			StepControl(2);
		}
		else if (tobeStep == 2 && nowStep == 2)
		{
			//Animation 실행중!

			if (AnimationStarted && AnimationTimer > AnimationDuration)
			{
				// Clearing AnimationStarted in the same frame stops the timer and keeps Invoke
				// from being scheduled again on later frames.
				Invoke("AnimationPlayed", 4.0f);
				AnimationStarted = false;
			}
		}
		else if (tobeStep == 3 && nowStep == 2)
		{
			StepControl(3);
		}
		else if (tobeStep == 3 && nowStep == 3)
		{

		}
	}

	#endregion
	void StartExpNarration()
	{
		// If the clip failed to load, reading its length throws.
		ExpNarrLength = ExpGuideNarr[0].length + 1f;
		PlayNarration(ExpGuideNarr[0]);
	}
	void StartAnimation()
	{
		Debug.Log("StartAnimation");
		MainAnimator.SetBool("StartAni", true);
		AnimationStarted = true;
		AnimationTimer = 0f;
	}
	bool AnimatorIsPlaying()
	{
		return MainAnimator.GetCurrentAnimatorStateInfo(0).length >
		MainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}
	void AnimationPlayed()
	{
		ShowResponse();
	}
	void ShowResponse()
	{
		IncidentResponse.SetActive(true);
	}

	/// <summary>
	/// Moving tobeStep from 2 to 3 lets Update call StepControl(3).
	/// </summary>
	public void ClosingResponse()
	{
		tobeStep++;
	}
	#region StepControl
	/// <summary>
	/// The step argument picks the action, while tobeStep is what the display helpers receive;
	/// nowStep is raised first, so the log shows the entered step.
	/// </summary>
	void StepControl(int step)
	{
		nowStep++;
		PlayUISound("StepUp");
		switch (step)
		{
			case 1:
				ShowStatusExplainPanel();
				break;
			case 2:
				break;
			case 3:
				// PlayUISound and PlayNarration share one AudioSource, so this narration stops the
				// StepUp sound started just above.
				ShowFollowingGuideText(tobeStep);
				PlayNarrationByStep(tobeStep);
				Invoke("ShowQuiz", 4f);
				break;
			case 4:
				ShowFollowingGuideText(tobeStep);
				break;
			case 5:
				ShowFollowingGuideText(tobeStep);
				break;
			case 6:

				ShowFollowingGuideText(tobeStep);
				break;
			case 7:
				ShowFollowingGuideText(tobeStep);
				Invoke("ShowQuiz", 4f);
				break;
		}
		Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
	}
	public void PlayUISound(string fileName)
	{
		if (GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
		// Background music is lowered for the clip length plus half a second, e.g. a 1.2 second
		// clip lowers it for 1.7 seconds.
		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
		GetComponent<AudioSource>().Play();
	}
	public void PlayEffectSound(AudioClip clip)
	{
		if (GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
		GetComponent<AudioSource>().clip = clip;
		Debug.Log("PlayEffectSound - clip length = " + GetComponent<AudioSource>().clip.length);
		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// Stops whatever the shared AudioSource is playing, so a narration replaces a UI or effect
	/// sound instead of mixing with it.
	/// </summary>
	public void PlayNarration(AudioClip clip)
	{
		if (GetComponent<AudioSource>().isPlaying)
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
		if (GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Stop();
		}
	}
	void PlayNarrationByStep(int step)
	{
		switch (step)
		{
			case 3:
				PlayNarration(GuideNarr[0]);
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
		// Raising tobeStep while nowStep is 1 sends Update straight to the StepControl(2) branch.
		tobeStep++;
	}
	void GetBackToRetryStep()
	{
		// Update has no branch for step 8, so with both values at 8 the step machine stays idle
		// until they are changed elsewhere.
		tobeStep = 8;
		nowStep = 8;
	}
	void ShowQuiz()
	{
		ScenarioQuiz.SetActive(true);
	}
	void GoToHomeMenu()
	{
		SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
	}
	IEnumerator LoadHomeMenuScene()
	{
		// BeginFade(1) returns the fade duration, which is waited out before the HomeMenu scene
		// loads.
		float fadeTime = transform.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		UnityEngine.SceneManagement.SceneManager.LoadScene("HomeMenu");
	}
	public void MissionFailStep()
	{
		tobeStep++;
	}
	public void MissionSuccessStep()
	{
		tobeStep = 8;
		nowStep = 7;
	}
	#endregion
	#region UIManipulation
	void ShowMessageBoxWithString(string msg)
	{
	}
	void ShowFollowingGuideText(int step)
	{
		FollowingUI.SetActive(true);
		// Unity's object truth test skips the label when the reference is unassigned or destroyed;
		// only step 3 writes text, and it needs at least one loaded guide line.
		if (FollowingGuideTextObj)
		{
			switch (step)
			{
				case 3:
					FollowingGuideTextObj.GetComponent<UnityEngine.UI.Text>().text = FollowingGuideText[0];
					break;
			}
		}
	}
	void ShowWhiteBoardTextWithString(string msg)
	{
	}
	#endregion
	#region Misc Functions
	bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
	{
		bool check = false;
		float distance;
		distance = Vector3.Distance(object1.transform.position, object2.transform.position);

		// The test is inclusive: a distance of 1.5 with a range of 1.5 returns true.
		if (distance <= range)
		{
			check = true;
		}

		return check;
	}

	float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
	{
		return Vector3.Distance(object1.transform.position, object2.transform.position);
	}
	public void ChangeLanguage()
	{
		Debug.Log("Changing Language");
		LoadText();
		LoadSprite();
		LoadAudio();
		ArrangeUI();
		// At step 3 the label is rewritten in the newly loaded language; the following UI is then
		// deactivated in every case.
		if (tobeStep == 3)
		{
			ShowFollowingGuideText(tobeStep);
		}

		FollowingUI.SetActive(false);
	}
	#endregion
}
