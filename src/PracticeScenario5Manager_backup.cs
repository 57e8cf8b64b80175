/*
 * Runs a step-by-step VR chemical-safety practice as a frame-polled state machine built on two
 * counters. Update watches scene objects until the current task is done and then raises tobeStep.
 * When tobeStep is one ahead of nowStep, StepControl catches nowStep up and shows that step's
 * guide text or panel. Guide and tooltip strings come from language-specific text files through
 * TR. In the bottle-sorting step, the right pair on the cart leads to a quiz, and a wrong result
 * leads to a retry step that later resets the bottles and returns to sorting.
 */
using UnityEngine;
using System.Collections;
using VRTK.Examples;
using UnityEngine.UI;
using System.Collections.Generic;

public class PracticeScenario5Manager_backup : MonoBehaviour {
	/// <summary>
	/// Update reads the pair this way: when tobeStep == nowStep + 1, the next StepControl call is
	/// pending; when the two are equal, the code is waiting for the learner to finish that step's
	/// task.
	/// </summary>
	public int nowStep; //현재 튜토리얼 단계 체크
	public int tobeStep; //다음 해야할 튜토리얼 단계 체크
	public GameObject CameraRig;
	public GameObject VRNormalHead;
	public GameObject FollowingUI;
	public GameObject FollowingGuideTextObj;
	public GameObject TooltipCollection;
	public GameObject BGMusicManager;
	public GameObject PointerCanvas;
	public GameObject HideWhenQuizShow;

	public GameObject UICameraEye;
	private const float distanceFromCamera = 1.32f;

	/// <summary>
	/// StepControl shows entry step - 2 for steps 2..10, so the guide file needs at least 9 lines.
	/// ArrangeUI reads indexes 0..18 of ToolTipText, so the tooltip file needs at least 19 lines or
	/// it throws.
	/// </summary>
	private List<string> FollowingGuideText = new List<string>();
	private List<string> ToolTipText = new List<string>();
	/// <summary>
	/// LoadSprite fills this with two entries: index 0 is the O sprite and index 1 the X sprite.
	/// </summary>
	private List<Sprite> QuizResultMsgSprite = new List<Sprite>();
	private List<string> StatusExplainString = new List<string>();
	
	public string defaultTextPath;
	/// <summary>
	/// OnEnable resets both, so tooltip text is applied again every frame for the first half second
	/// after each enable.
	/// </summary>
	bool UIArranged = false;
	float UIArrangeTimer = 0;

	public TextReader TR;

	public GameObject StatusExplainText;
	public GameObject StatusExplainPanel;
	public GameObject CabinetDoorManager;
	public GameObject ProtectCoat;
	public GameObject ExperimentGloves;
	public GameObject ExperimentMask;
	public GameObject ExperimentGoggle;

	public GameObject MainMenuUI;
	public GameObject Desk1;
	public GameObject Desk2;
	public GameObject CartCollider;
	public GameObject Group1Bottles;
	public GameObject Group2Bottles;
	public GameObject Scenario5Quiz;

	/// <summary>
	/// Each group holds bottles named ChemicalBottle1_1..1_6 and ChemicalBottle2_1..2_6. The
	/// answers name the correct bottles, ChemicalBottle1_1 and ChemicalBottle2_3.
	/// </summary>
	private int BottleCount = 6;
	private int Group1Answer = 1;
	private int Group2Answer = 3;

	/// <summary>
	/// Latches after the first cart result, so only one AnswersAreRight/AnswersAreWrong Invoke is
	/// queued per attempt. GetBackToRetryStep clears it.
	/// </summary>
	private bool AnswerMoved = false;

	public GameObject SteamVRLoadLevel;

	/// <summary>
	/// Starting at 0/1 makes the first Update call StepControl(1).
	/// </summary>
	void Start () {
		this.nowStep = 0;
		this.tobeStep = 1;

		//배경음악 시작
		BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();

		// Start runs before the first Update, so the text lists are filled before ArrangeUI
		// indexes them.
		LoadText ();
		LoadSprite ();
	}

	/// <summary>
	/// Runs on every enable, and before Start on the first one. It stamps the scenario identifiers
	/// into the shared singleton.
	/// </summary>
	void OnEnable() {
		AppSingleton.Instance.KindOfScenario = 3;
		AppSingleton.Instance.StudyScenarioNum = 5;
		UIArranged = false;
		UIArrangeTimer = 0;
	}
	void LoadSprite(){
		QuizResultMsgSprite.Clear ();
		// A missing key counts as English. Only a stored value of 1 selects Korean.
		if(PlayerPrefs.HasKey ("isKorean") && PlayerPrefs.GetInt ("isKorean") == 1){
			QuizResultMsgSprite.Add(Resources.Load<Sprite> ("QuizUI/Quiz_O"));
			QuizResultMsgSprite.Add(Resources.Load<Sprite> ("QuizUI/Quiz_X"));
		} else{
			QuizResultMsgSprite.Add(Resources.Load<Sprite> ("QuizUI/Quiz_O_En"));
			QuizResultMsgSprite.Add(Resources.Load<Sprite> ("QuizUI/Quiz_X_En"));
		}
	}

	void LoadText(){
		// Files are read from disk under Application.dataPath, not through Resources.Load.
		defaultTextPath = Application.dataPath + "/Resources/Texts/";
		FollowingGuideText.Clear ();
		ToolTipText.Clear ();
		if(PlayerPrefs.HasKey ("isKorean") && PlayerPrefs.GetInt ("isKorean") == 1){
			// ReadFile is expected to refill TR.resultListString. Each line is copied in order, so
			// line order in the file decides the index used later.
			TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				FollowingGuideText.Add(TR.resultListString[i]);
				Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
			}
			TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5ToolTipText.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				ToolTipText.Add(TR.resultListString[i]);
				Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
			}

		} else{
			TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide_En.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				FollowingGuideText.Add(TR.resultListString[i]);
				Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
			}
			TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5ToolTipText_En.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				ToolTipText.Add(TR.resultListString[i]);
				Debug.Log("ToolTipText " + i + " = " + ToolTipText[i]);
			}
		}
	} 
	/// <summary>
	/// Each tooltip is looked up by child name under TooltipCollection. A missing child is skipped,
	/// but the matching ToolTipText index is fixed either way.
	/// </summary>
	void ArrangeUI(){
		if(TooltipCollection.transform.Find("ProtectCoatTooltip")){
			TooltipCollection.transform.Find("ProtectCoatTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[0];
		}
		if(TooltipCollection.transform.Find("ProtectGlovesTooltip")){
			TooltipCollection.transform.Find("ProtectGlovesTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[1];
		}
		if(TooltipCollection.transform.Find("ProtectMaskTooltip")){
			TooltipCollection.transform.Find("ProtectMaskTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[2];
		}
		if(TooltipCollection.transform.Find("ProtectGoggleTooltip")){
			TooltipCollection.transform.Find("ProtectGoggleTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[3];
		}
		if(TooltipCollection.transform.Find("CabinetTooltip")){
			TooltipCollection.transform.Find ("CabinetTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[4];
		}
		if(TooltipCollection.transform.Find("Scenario5BookTooltip")){
			TooltipCollection.transform.Find ("Scenario5BookTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[5];
		}
		if(TooltipCollection.transform.Find("BottleTooltip1_1")){
			TooltipCollection.transform.Find ("BottleTooltip1_1").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[6];
		}
		if(TooltipCollection.transform.Find("BottleTooltip1_2")){
			TooltipCollection.transform.Find ("BottleTooltip1_2").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[7];
		}
		if(TooltipCollection.transform.Find("BottleTooltip1_3")){
			TooltipCollection.transform.Find ("BottleTooltip1_3").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[8];
		}
		if(TooltipCollection.transform.Find("BottleTooltip1_4")){
			TooltipCollection.transform.Find ("BottleTooltip1_4").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[9];
		}
		if(TooltipCollection.transform.Find("BottleTooltip1_5")){
			TooltipCollection.transform.Find ("BottleTooltip1_5").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[10];
		}
		if(TooltipCollection.transform.Find("BottleTooltip1_6")){
			TooltipCollection.transform.Find ("BottleTooltip1_6").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[11];
		}
		if(TooltipCollection.transform.Find("BottleTooltip2_1")){
			TooltipCollection.transform.Find ("BottleTooltip2_1").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[12];
		}
		if(TooltipCollection.transform.Find("BottleTooltip2_2")){
			TooltipCollection.transform.Find ("BottleTooltip2_2").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[13];
		}
		if(TooltipCollection.transform.Find("BottleTooltip2_3")){
			TooltipCollection.transform.Find ("BottleTooltip2_3").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[14];
		}
		if(TooltipCollection.transform.Find("BottleTooltip2_4")){
			TooltipCollection.transform.Find ("BottleTooltip2_4").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[15];
		}
		if(TooltipCollection.transform.Find("BottleTooltip2_5")){
			TooltipCollection.transform.Find ("BottleTooltip2_5").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[16];
		}
		if(TooltipCollection.transform.Find("BottleTooltip2_6")){
			TooltipCollection.transform.Find ("BottleTooltip2_6").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[17];
		}
		if(TooltipCollection.transform.Find("CartTooltip")){
			TooltipCollection.transform.Find ("CartTooltip").GetComponent<VRTK.VRTK_ObjectTooltip>().displayText = ToolTipText[18];
		}
	}
	void Update () {
		// Keeps calling ArrangeUI until 0.5 s of frame time has added up. At 60 fps that is about
		// 30 calls.
		if(!UIArranged){
			UIArrangeTimer += Time.deltaTime;
			ArrangeUI();
			if(UIArrangeTimer >= 0.5f){
				UIArranged = true;
			}
		}


		// Step 1 shows the status panel, and ArrangeUI runs once more in the same frame.
		if(tobeStep == 1 && nowStep == 0){
			StepControl(1);
			ArrangeUI();
		}
		else if (tobeStep == 1 && nowStep == 1){ //상태설명판 확인
			// Step 1 is finished once the panel has been hidden by something outside this method.
			if(StatusExplainPanel.activeSelf == false){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 2 && nowStep == 1){
			StepControl(2);
		}
		else if (tobeStep == 2 && nowStep == 2){ //문 열기
			// Advances only once the cabinet reports isOpened.
			if(CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 3 && nowStep == 2){
			StepControl(3);
		}
		else if (tobeStep == 3 && nowStep == 3){ //보호장구 1
			if(ProtectCoat.GetComponent<Scenario5ProtectEquipScript>().WearThis){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 4 && nowStep == 3){
			StepControl(4);
		}
		else if (tobeStep == 4 && nowStep == 4){ //보호장구 2
			if(ExperimentGloves.GetComponent<Scenario5ProtectEquipScript>().WearThis){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 5 && nowStep == 4){
			StepControl(5);
		}
		else if (tobeStep == 5 && nowStep == 5){ //보호장구 3
			if(ExperimentMask.GetComponent<Scenario5ProtectEquipScript>().WearThis){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 6 && nowStep == 5){
			StepControl(6);
		}
		else if (tobeStep == 6 && nowStep == 6){ //보호장구 4
			// The last piece of equipment only counts once the cabinet door is closed again.
			if(ExperimentGoggle.GetComponent<Scenario5ProtectEquipScript>().WearThis && this.CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened == false){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 7 && nowStep == 6){
			StepControl(7);
		}
		else if (tobeStep == 7 && nowStep == 7){ //책상으로 이동
			Debug.Log(GetDistanceBetweenTwoObjects(Desk1, VRNormalHead));
			// The learner's head must be within 4 units, inclusive, of either desk. The distance
			// is logged every frame while waiting.
			if(checkIfTwoObjectAreInRange(Desk1, VRNormalHead, 4.0f) || checkIfTwoObjectAreInRange(Desk2, VRNormalHead, 4.0f)){
				tobeStep = tobeStep + 1;
			}
		}
		else if (tobeStep == 8 && nowStep == 7){
			StepControl(8);
		}
		else if (tobeStep == 8 && nowStep == 8){ //섞으면 안 되는 약품을 분류해서 한 곳에 두기
			// Looks each bottle up by global name every frame. As soon as any bottle in either
			// group is grabbed, both highlight domes are turned off.
			for(int i = 0; i < BottleCount; i++){
				if(GameObject.Find("ChemicalBottle1_" + (i+1).ToString()).GetComponent<Scenario5BottleActionScript>().GrabbingNow ||
				   GameObject.Find("ChemicalBottle2_" + (i+1).ToString()).GetComponent<Scenario5BottleActionScript>().GrabbingNow){
					TurnOffBottleDomeEffect();
					break;
				}
			}
			// The answer is judged right only when exactly one object is in each cart list and
			// their names match. For example, ["ChemicalBottle1_1"] and ["ChemicalBottle2_3"] run
			// AnswersAreRight 2.5 s later, which moves tobeStep to 9.
			if(!AnswerMoved && CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved 
			   && CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1.Count == 1 && CartCollider.GetComponent<CartColliderScript>().CollisionObjectList2.Count == 1){
				if(CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1[0] == ("ChemicalBottle1_" + Group1Answer.ToString()) 
				   && CartCollider.GetComponent<CartColliderScript>().CollisionObjectList2[0] == ("ChemicalBottle2_" + Group2Answer.ToString())){
					CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
					AnswerMoved = true;
					Invoke("AnswersAreRight", 2.5f);
				} else{
					AnswerMoved = true;
					CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
					Invoke("AnswersAreWrong", 2.5f);
				}
			} else if(!AnswerMoved && CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved){
				AnswerMoved = true;
				CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
				Invoke("AnswersAreWrong", 2.5f);
			}
		}
		else if (tobeStep == 9 && nowStep == 8){
			StepControl(9);
		}
		else if (tobeStep == 9 && nowStep == 9){ //Quiz 1 출현
			// Step 9 stays idle here; only outside calls such as MissionFailStep or
			// MissionSuccessStep move the counters on.
			return;
		}
		else if (tobeStep == 10 && nowStep == 9){ //다시하기 단계
			StepControl(10);
		}
	}


	/// <summary>
	/// Incrementing nowStep makes it equal tobeStep, so Update returns to waiting. Guide text is
	/// chosen by tobeStep, which equals step on every call from Update.
	/// </summary>
	void StepControl(int step){
		nowStep++;
		PlayUISound ("StepUp");
		switch(step){
		case 1:
			ShowStatusExplainPanel();
			break;
		case 2:
			ShowFollowingGuideText(tobeStep);
			break;
		case 3:
			ShowFollowingGuideText(tobeStep);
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
			TurnOnBottleDomeEffect();
			break;
		case 8:
			ShowFollowingGuideText(tobeStep);
			break;
		case 9:
			ShowFollowingGuideText(tobeStep);
			// The quiz appears 4 s after the step 9 guide text.
			Invoke ("ShowQuiz", 4f);
			break;
		case 10:
			ShowFollowingGuideText(tobeStep);
			// Five seconds later, GetBackToRetryStep resets the attempt.
			Invoke ("GetBackToRetryStep", 5f);
			break;
		}
		Debug.Log ("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
	}

	/// <summary>
	/// Stops any clip already playing on this object's AudioSource and loads the new one from
	/// Resources/UISound. Background music is lowered for the clip length plus 0.5 s; for example,
	/// a 1.2 s clip lowers it for 1.7 s.
	/// </summary>
	public void PlayUISound(string fileName){
		if(GetComponent<AudioSource>().isPlaying){
			GetComponent<AudioSource>().Stop();
		}
		
		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);

		//배경음악을 낮추어 들려주십시요
		BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);

		GetComponent<AudioSource>().Play();
	}

	void ShowStatusExplainPanel(){
		StatusExplainPanel.SetActive(true);
	}

	/// <summary>
	/// Hides the panel and raises tobeStep, which is what finishes step 1.
	/// </summary>
	void HideStatusExplainPanel(){
		StatusExplainPanel.SetActive(false);
		tobeStep = tobeStep + 1;
	}

	void AnswersAreRight(){
		tobeStep = tobeStep + 1;
	}

	/// <summary>
	/// Setting 10/9 makes Update call StepControl(10), which shows the retry text and schedules the
	/// reset.
	/// </summary>
	void AnswersAreWrong(){
		tobeStep = 10;
		nowStep = 9;
	}

	void TurnOnBottleDomeEffect(){
		Group1Bottles.transform.Find ("ShieldDomeGreen").gameObject.SetActive (true);
		Group2Bottles.transform.Find ("ShieldDomeBlue").gameObject.SetActive (true);
	}

	void TurnOffBottleDomeEffect(){
		Group1Bottles.transform.Find ("ShieldDomeGreen").gameObject.SetActive (false);
		Group2Bottles.transform.Find ("ShieldDomeBlue").gameObject.SetActive (false);
	}

	/// <summary>
	/// Bottles are found under their group parents by name, and each one and the cart are reset.
	/// Setting 8/7 makes Update re-enter StepControl(8), so the sorting guide shows again and
	/// nowStep becomes 8.
	/// </summary>
	void GetBackToRetryStep(){
		Debug.Log ("GetBackToRetryStep");
		PlayUISound ("StepUp");
		for(int i = 0; i < BottleCount; i++){
			Group1Bottles.transform.Find("ChemicalBottle1_" + (i+1).ToString()).GetComponent<Scenario5BottleActionScript>().InitializeStatus();
			Group2Bottles.transform.Find("ChemicalBottle2_" + (i+1).ToString()).GetComponent<Scenario5BottleActionScript>().InitializeStatus();
		}
		CartCollider.GetComponent<CartColliderScript>().InitializeStatus();
		AnswerMoved = false;
		tobeStep = 8;
		nowStep = 7;
	}

	void ShowQuiz(){
		HideWhenQuizShow.SetActive (false);
		Scenario5Quiz.SetActive (true);
	}

	void GoToHomeMenu(){
		SteamVRLoadLevel.GetComponent<LevelSwitch> ().GoToHomeMenu ();
	}


	/// <summary>
	/// BeginFade(1) returns the fade length, and the HomeMenu scene loads only after that many
	/// seconds have passed.
	/// </summary>
	IEnumerator LoadHomeMenuScene(){
		float fadeTime = transform.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		UnityEngine.SceneManagement.SceneManager.LoadScene("HomeMenu");
	}



	/// <summary>
	/// Raises tobeStep by one. From 9/9 this gives 10/9, which leads to the retry step.
	/// </summary>
	public void MissionFailStep(){
		tobeStep++;
	}

	/// <summary>
	/// Returns the counters to 8/7, so the next Update runs StepControl(8) and the sorting step
	/// starts again.
	/// </summary>
	public void MissionSuccessStep(){
		tobeStep = 8;
		nowStep = 7;
	}

	void ShowMessageBoxWithString(string msg){
	}

	/// <summary>
	/// Step n shows FollowingGuideText[n - 2]; for example, step 7 shows index 5. Other values
	/// leave the text unchanged. FollowingUI is activated even when the text object is missing.
	/// </summary>
	void ShowFollowingGuideText(int step){
		FollowingUI.SetActive (true);
		if(FollowingGuideTextObj){
			switch(step){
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
			case 8:
				FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[6];
				break;
			case 9:
				FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[7];
				break;
			case 10:
				FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[8];
				break;
			default:
				break;
			}
		}
	}

	void ShowWhiteBoardTextWithString(string msg){
	}
	/// <summary>
	/// The bound is inclusive: a distance of exactly 4.0 against a range of 4.0 counts as in range.
	/// </summary>
	private bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range){
		bool isInRange = false;
		float distanceBetweenObject = Vector3.Distance(object1.transform.position, object2.transform.position);
		if(distanceBetweenObject <= range){
			isInRange = true;
		}
		return isInRange;
	}
	
	private float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2){
		return Vector3.Distance(object1.transform.position, object2.transform.position);
	}


	/// <summary>
	/// Reloads both languages' assets and reapplies the tooltips. The current guide text is
	/// refreshed only for steps 2..10, because step 1 has none, and FollowingUI is then hidden.
	/// </summary>
	public void ChangeLanguage () {
		Debug.Log ("Changing Language");
		LoadText ();
		LoadSprite ();
		ArrangeUI ();
		if(tobeStep >= 2 && tobeStep <= 10){
			ShowFollowingGuideText(tobeStep);
		}
		FollowingUI.SetActive (false);
	}
}
