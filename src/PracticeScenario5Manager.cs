/*
 * Runs a VR practice scenario as a step machine that is checked every frame. When tobeStep is one
 * ahead of nowStep, Update calls StepControl, which advances nowStep and shows that step's guide
 * text, narration, marks and bottle domes. While the two are equal, Update waits for a condition
 * in the scene (cabinet opened, equipment worn, player near a desk, bottles on the cart) and then
 * raises tobeStep, either directly or through a delayed Invoke. Start loads text, sprites and
 * audio for the chosen language into lists that later methods read by fixed index. A wrong bottle
 * choice forces the state to 11/10 and rewinds to step 8 after a delay; a right choice reaches
 * step 10, which opens the quiz.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using VRTK;
using VRTK.Examples;
using UnityEngine.SceneManagement;

public class PracticeScenario5Manager : MonoBehaviour {

	/// <summary>
	/// Step reached so far; StepControl raises it by one, and AnswersAreWrong and
	/// GetBackToRetryStep set it directly so that the next StepControl call lands on the step they
	/// want.
	/// </summary>
	public int nowStep;
	/// <summary>
	/// Step being requested. Update advances only when this is exactly one above nowStep; when the
	/// two are equal, Update waits for that step's condition.
	/// </summary>
	public int tobeStep;

	// GameObject variables
	public GameObject CameraRig;
	/// <summary>
	/// Position used as the player's location for the desk-distance check in step 7.
	/// </summary>
	public GameObject VRNormalHead;
	public GameObject FollowingUI;
	public GameObject FollowingGuideTextObj;
	public GameObject TooltipCollection;
	public GameObject BGMusicManager;
	public GameObject PointerCanvas;
	public GameObject HideWhenQuizShow;

	public GameObject UICameraEye;
	private const float distanceFromCamera = 1.32f;

	// paht of txt foler
	public string defaultTextPath;

	// FollowingText
	List<string> FollowingGuideText = new List<string> ();

	// ToolTipText
	List<string> ToolTipText = new List<string> ();

	// Is UI arranged?
	bool UIArranged;
	/// <summary>
	/// Time accumulated since OnEnable. Update keeps reapplying tooltip text every frame until this
	/// reaches 0.5 seconds, then sets UIArranged.
	/// </summary>
	float UIArrangeTimer;

	//get TextReader
	public TextReader TR;

	// Initial Status Explaination
	public GameObject StatusExplainText;
	public GameObject StatusExplainPanel;

	// Cabinet Door Manager
	public GameObject CabinetDoorManager;

	// Protection Cloth
	public GameObject ProtectCoat;
	public GameObject ExperimentGloves;
	public GameObject ExperimentMask;
	public GameObject ExperimentGoggle;

	// MainMenu
	public GameObject MainMenuUI;

	// Desks
	public GameObject Desk1;
	public GameObject Desk2;
	public GameObject CartCollider;

	// Bottles
	public GameObject Group1Bottles;
	public GameObject Group2Bottles;

	// Quiz
	public GameObject Scenario5Quiz;
	/// <summary>
	/// Latch for step 9: it keeps a single cart result from scheduling more than one
	/// AnswersAreRight or AnswersAreWrong call. GetBackToRetryStep clears it.
	/// </summary>
	bool AnswerMoved;

	// fade
	public GameObject SteamVRLoadLevel;

	// Mark
	public GameObject Group1Mark;
	public GameObject Group2Mark;

	// Cart
	public GameObject CartMark;
	public GameObject Cart;

	// answer
	int BottleCount = 6;
	/// <summary>
	/// Bottle numbers that count as correct: they are appended to "ChemicalBottle1_" and
	/// "ChemicalBottle2_" and compared with the names the cart collider recorded, so group 1
	/// expects ChemicalBottle1_1 and group 2 expects ChemicalBottle2_3.
	/// </summary>
	int Group1Answer = 1;
	int Group2Answer = 3;
	/// <summary>
	/// Latch for step 8 so that the first bottle on the cart is judged only once; StepControl(8)
	/// clears it each time step 8 is entered, including after a retry.
	/// </summary>
	bool OneBottleMoved;

	// QuizResultMsgSprite
	List<Sprite> QuizResultMsgSprite = new List<Sprite> ();

	// Guide Narration
	List<AudioClip> GuideNarr = new List<AudioClip> ();

	// Status Explain String
	List<string> StatusExplainString = new List<string> ();

	// Use this for initialization
	void Start () {

		// The 0/1 pair makes the first Update run StepControl(1), which raises nowStep to 1 and
		// opens the status panel.
		nowStep = 0;
		tobeStep = 1;

		BGMusicManager.GetComponent<BGMusicM> ().BGMusicStart ();

		// Read Text from File
		LoadText ();

		// Load Sprite from Resource
		LoadSprite ();

		// Load Audio from Resource
		LoadAudio ();
	}

	/// <summary>
	/// Writes this scenario's identifiers into the shared AppSingleton, then resets the arrange
	/// timer so that every enable reapplies tooltip text for another half second.
	/// </summary>
	void OnEnable(){
		AppSingleton.Instance.KindOfScenario = 3;
		AppSingleton.Instance.StudyScenarioNum = 5;

		UIArranged = false;
		UIArrangeTimer = 0f;
	}

	/// <summary>
	/// Loads exactly ten guide clips, SC5_GUI_1 to SC5_GUI_10, with an "_En" suffix unless the
	/// "isKorean" preference exists and equals 1. PlayNarrationByStep reads indexes 0 to 9, so all
	/// ten entries must be present.
	/// </summary>
	void LoadAudio(){
		GuideNarr.Clear ();
		if (PlayerPrefs.HasKey ("isKorean") && PlayerPrefs.GetInt ("isKorean") == 1) {
			for (int i = 0; i < 10; i++) {
				GuideNarr.Add (Resources.Load<AudioClip> ("Narration/Scenario5/Guide/SC5_GUI_" + (i + 1).ToString ())); // load audio
			}
		} else {
			for (int i = 0; i < 10; i++) {
				GuideNarr.Add (Resources.Load<AudioClip> ("Narration/Scenario5/Guide/SC5_GUI_" + (i + 1).ToString () + "_En")); // load audio
			}
		}
	}

	/// <summary>
	/// Fills the list with two sprites, index 0 then index 1, taken from the Korean or the English
	/// files using the same "isKorean" test as the other loaders.
	/// </summary>
	void LoadSprite(){
		QuizResultMsgSprite.Clear ();
		if (PlayerPrefs.HasKey ("isKorean") && PlayerPrefs.GetInt ("isKorean") == 1) {
			QuizResultMsgSprite.Add (Resources.Load<Sprite> ("QuizUI/Quiz_O"));
			QuizResultMsgSprite.Add (Resources.Load<Sprite> ("QuizUI/Quiz_X"));
		} else {
			QuizResultMsgSprite.Add (Resources.Load<Sprite> ("QuizUI/Quiz_O_En"));
			QuizResultMsgSprite.Add (Resources.Load<Sprite> ("QuizUI/Quiz_X_En"));
		}
	}


	/// <summary>
	/// Reads the guide and tooltip text files for the chosen language through TR. Each result list
	/// is copied out before the next ReadFile call reuses TR. A missing key or any value other than
	/// 1 selects English.
	/// </summary>
	void LoadText(){
		defaultTextPath = Application.dataPath + "/Resources/Texts/";
		FollowingGuideText.Clear ();
		ToolTipText.Clear ();

		if (PlayerPrefs.HasKey ("isKorean") && PlayerPrefs.GetInt ("isKorean") == 1) {
			// Korean
			TR.ReadFile (defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				FollowingGuideText.Add (TR.resultListString [i]);
				UnityEngine.Debug.Log ("FollowingGuideText " + i + " = " + FollowingGuideText [i]);
			}

			TR.ReadFile (defaultTextPath + "Scenario5/Practice/Practice5ToolTipText.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				ToolTipText.Add (TR.resultListString [i]);
				UnityEngine.Debug.Log ("ToolTipText " + i + " = " + ToolTipText [i]);
			}

		} else {
			// English
			TR.ReadFile (defaultTextPath + "Scenario5/Practice/Practice5FollowingGuide_En.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				FollowingGuideText.Add (TR.resultListString [i]);
				UnityEngine.Debug.Log ("FollowingGuideText " + i + " = " + FollowingGuideText [i]);
			}

			TR.ReadFile (defaultTextPath + "Scenario5/Practice/Practice5ToolTipText_En.txt");
			for (int i = 0; i < TR.resultListString.Count; i++) {
				ToolTipText.Add (TR.resultListString [i]);
				UnityEngine.Debug.Log ("ToolTipText " + i + " = " + ToolTipText [i]);
			}

		}
	}

	/// <summary>
	/// Copies tooltip strings onto the tooltip children, chosen by child name, using fixed indexes
	/// 0 to 18, so ToolTipText needs at least 19 lines. A child that is not found is skipped
	/// without error.
	/// </summary>
	void ArrangeUI(){
		if (TooltipCollection.transform.Find ("ProtectCoatTooltip")) {
			TooltipCollection.transform.Find ("ProtectCoatTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText [0];
		}

		if (TooltipCollection.transform.Find ("ProtectGlovesTooltip")) {
			TooltipCollection.transform.Find ("ProtectGlovesTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText [1];
		}

		if (TooltipCollection.transform.Find ("ProtectMaskTooltip")) {
			TooltipCollection.transform.Find ("ProtectMaskTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[2];
		}

		if (TooltipCollection.transform.Find ("ProtectGoggleTooltip")) {
			TooltipCollection.transform.Find ("ProtectGoggleTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[3];
		}

		if (TooltipCollection.transform.Find ("CabinetTooltip")) {
			TooltipCollection.transform.Find ("CabinetTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[4];
		}

		if (TooltipCollection.transform.Find ("Scenario5BookTooltip")) {
			TooltipCollection.transform.Find ("Scenario5BookTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[5];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip1_1")) {
			TooltipCollection.transform.Find ("BottleTooltip1_1").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[6];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip1_2")) {
			TooltipCollection.transform.Find ("BottleTooltip1_2").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[7];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip1_3")) {
			TooltipCollection.transform.Find ("BottleTooltip1_3").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[8];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip1_4")) {
			TooltipCollection.transform.Find ("BottleTooltip1_4").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[9];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip1_5")) {
			TooltipCollection.transform.Find ("BottleTooltip1_5").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[10];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip1_6")) {
			TooltipCollection.transform.Find ("BottleTooltip1_6").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[11];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip2_1")) {
			TooltipCollection.transform.Find ("BottleTooltip2_1").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[12];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip2_2")) {
			TooltipCollection.transform.Find ("BottleTooltip2_2").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[13];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip2_3")) {
			TooltipCollection.transform.Find ("BottleTooltip2_3").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[14];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip2_4")) {
			TooltipCollection.transform.Find ("BottleTooltip2_4").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[15];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip2_5")) {
			TooltipCollection.transform.Find ("BottleTooltip2_5").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[16];
		}

		if (TooltipCollection.transform.Find ("BottleTooltip2_6")) {
			TooltipCollection.transform.Find ("BottleTooltip2_6").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[17];
		}

		if (TooltipCollection.transform.Find ("CartTooltip")) {
			TooltipCollection.transform.Find ("CartTooltip").GetComponent<VRTK_ObjectTooltip> ().displayText = ToolTipText[18];
		}
	}
	// Update is called once per frame
	void Update () {
		// UI Arrange
		if (UIArranged == false) {
			// Reapplies tooltip text every frame for the first 0.5 seconds after enable, not just
			// once.
			UIArrangeTimer += Time.deltaTime;
			ArrangeUI ();
			if (UIArrangeTimer >= 0.5f) {
				UIArranged = true;
			}
		}

		// At first INITIALIZE 
		if (tobeStep == 1 && nowStep == 0) {
			// Step Control
			StepControl (1);

			// Also assigns the tooltips in the same frame that step 1 starts, since the status
			// panel opens at that point.
			ArrangeUI ();
		} 
		// Status Explain Panel is Off
		else if (tobeStep == 1 && nowStep == 1) {
			// Status Explain show
			if (StatusExplainPanel.activeSelf == false && MainMenuUI.activeSelf == false) {
				// This branch runs only if tobeStep is still 1 once both panels are closed; the
				// state jumps to 7/6, so the next frame runs StepControl(7) and steps 2 to 6 are
				// bypassed. If HideStatusExplainPanel has already raised tobeStep to 2, this
				// branch no longer matches and the equipment steps run instead.
				tobeStep = 7;
				nowStep = 6;
			}
		} 
		// Protection Equipment explain
		else if (tobeStep == 2 && nowStep == 1) {
			// Step Control
			StepControl (2);
		}
		// Show Protection Equipment
		else if (tobeStep == 2 && nowStep == 2) {
			// Cabinet is opened
			if (CabinetDoorManager.GetComponent<CabinetDoorManager> ().isOpened) {
				// Each wait step follows the same pattern: raising tobeStep lets the next frame
				// match the "tobeStep == N && nowStep == N-1" branch, which calls StepControl(N).
				tobeStep++;
			}
		} 
		// Coat
		else if (tobeStep == 3 && nowStep == 2) {
			// Step Control
			StepControl (3);
		}
		// Coat is placed
		else if (tobeStep == 3 && nowStep == 3) {
			// Protection Equipment is Wear
			if (ProtectCoat.GetComponent<Scenario5ProtectEquipScript> ().WearThis) {
				tobeStep++;
			}
		} 

		// Gloves
		else if (tobeStep == 4 && nowStep == 3) {
			// Step Control
			StepControl (4);
		}
		// Gloves is placed
		else if (tobeStep == 4 && nowStep == 4) {
			// Protection Equipment is Wear
			if (ExperimentGloves.GetComponent<Scenario5ProtectEquipScript> ().WearThis) {
				tobeStep++;
			}
		} 

		// Mask
		else if(tobeStep == 5 && nowStep == 4){
			// Step Control
			StepControl(5);
		}
		// Mask is placed
		else if(tobeStep == 5 && nowStep == 5){
			// Protection Equipment is Wear
			if (ExperimentMask.GetComponent<Scenario5ProtectEquipScript> ().WearThis) {
				tobeStep++;
			}
		}
			
		// Goggle
		else if (tobeStep == 6 && nowStep == 5) {
			// Step Control
			StepControl (6);
		}
		// Goggle is placed
		else if (tobeStep == 6 && nowStep == 6) {
			// Protection Equipment is Wear
			if (ExperimentGoggle.GetComponent<Scenario5ProtectEquipScript> ().WearThis && CabinetDoorManager.GetComponent<CabinetDoorManager>().isOpened == false) {
				// The goggle step also requires the cabinet door to be closed again before the
				// player can go on to the desks.
				tobeStep++;
			}
		} 
			
			
		// delete cabinet and move to desk
		else if (tobeStep == 7 && nowStep == 6) {
			// Step Control
			StepControl (7);
		}
		// Move to two desks placed
		else if (tobeStep == 7 && nowStep == 7) {

			UnityEngine.Debug.Log ("" + GetDistanceBetweenTwoObjects (Desk1, VRNormalHead) + "/" + GetDistanceBetweenTwoObjects (Desk2, VRNormalHead));
			// Only Desk1 is tested; the boundary is inclusive, so a distance of exactly 3.0
			// passes. Desk2's distance is only logged.
			if (checkIfTwoObjectAreInRange (Desk1, VRNormalHead, 3.0f)) {
				tobeStep++;
			}
		} 

		// Select One bottle, move to cart
		else if (tobeStep == 8 && nowStep == 7) {
			// Step Control
			StepControl (8);
		}
		// One bottle move to cart
		else if (tobeStep == 8 && nowStep == 8) {

		// Judges the first bottle that reaches the cart. The latch is set at once, because the
		// Invoke below fires only after a delay and this branch keeps running every frame until
		// then.
		if(CartCollider.GetComponent<CartColliderScript>().CollidedObjNumber >= 1 && OneBottleMoved == false) {
				OneBottleMoved = true;
				// Correct only if the first entry in group 1's list is ChemicalBottle1_1. An empty
				// list takes the wrong path.
				if(CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1.Count > 0 && CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1[0] == "ChemicalBottle1_" + Group1Answer.ToString())
				{
					// After 2 seconds tobeStep becomes 9, so StepControl(9) switches the marks and
					// domes to group 2.
					Invoke("GoToNextStep", 2.0f);
				}
				else
				{
					// After 1.5 seconds the state becomes 11/10, which runs the failure step
					// StepControl(11).
					Invoke("AnswersAreWrong", 1.5f);
				}
			}
		}

		// Select another bottle, move to cart
		else if (tobeStep == 9 && nowStep == 8) {
			// Step Control
			StepControl (9);
		}
		// Another bottle move to cart
		else if (tobeStep == 9 && nowStep == 9) {

		// Judges the cart only after the collider reports TwoBottlesMoved and each group list
		// holds exactly one name. AnswerMoved keeps this from repeating during the Invoke delay.
		if(AnswerMoved == false && CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved && CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1.Count == 1 && CartCollider.GetComponent<CartColliderScript>().CollisionObjectList2.Count == 1) {
				// Both names must match: with the current answers, ChemicalBottle1_1 in list 1 and
				// ChemicalBottle2_3 in list 2.
				if(CartCollider.GetComponent<CartColliderScript>().CollisionObjectList1[0] == "ChemicalBottle1_" + Group1Answer.ToString()
					&& CartCollider.GetComponent<CartColliderScript>().CollisionObjectList2[0] == "ChemicalBottle2_" + Group2Answer.ToString() )
				{

					// Clears the collider's flag so that later frames do not see the same
					// two-bottle event again.
					CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;

					AnswerMoved = true;
					Invoke("AnswersAreRight", 2.5f);
				}
				else
				{
					AnswerMoved = true;
					CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;

					Invoke("AnswersAreWrong", 2.5f);
				}
				// Removes both domes whichever way the answer went.
				TurnOffBottleDomeEffect ();
			}
			else if (AnswerMoved == false && CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved)
			{
				// TwoBottlesMoved with any other list count (for example two names in list 1 and
				// none in list 2) is treated as wrong.
				AnswerMoved = true;
				CartCollider.GetComponent<CartColliderScript>().TwoBottlesMoved = false;
				Invoke("AnswersAreWrong", 2.5f);
				TurnOffBottleDomeEffect ();
			}
		}


		// After Mission, ShowMessageBox
		else if (tobeStep == 10 && nowStep == 9) {
			// Success path: StepControl(10) raises nowStep to 10, and the empty 10/10 branch below
			// then idles while the quiz is scheduled.
			StepControl(10);
		}


		// Mission Success => show quiz
		else if(tobeStep == 10 && nowStep == 10){
			
		}
		// Mission Failure => get back to retry step(step 8)
		else if(tobeStep == 11 && nowStep == 10){
			// Reached from AnswersAreWrong (11/10). StepControl raises nowStep to 11, and after 7
			// seconds GetBackToRetryStep sets 8/7 to restart step 8.
			StepControl(11);
		}
	}

	/// <summary>
	/// Raises nowStep before doing anything else, so callers set nowStep to one below the target
	/// step. The guide text and narration use tobeStep, which equals step whenever Update calls
	/// this.
	/// </summary>
	void StepControl(int step){
		nowStep++;
		// Narration runs on the same AudioSource, so for steps 2 to 11 the PlayNarration call just
		// below stops this step-up sound right away; only step 1 lets it play to the end.
		PlayUISound ("StepUp");
		switch (step) {
		// Initial step
		case 1:
			//	Show C4 Status Explain Panel
			ShowStatusExplainPanel ();
			break;
		//	Step 2 : Protection equipment explain - Cabinet show narration
		case 2:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			break;
		//	Step 3 : Protection Coat Wear - step, narration
		case 3:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			break;
		//	Step 4 : Protection Gloves Wear - step, narration 
		case 4:
			ShowFollowingGuideText (tobeStep );
			PlayNarrationByStep (tobeStep);
			break;
		//	Step 5 : Protection Mask Wear - step, narration
		case 5:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			break;
		//	Step 6 : Protection Goggle Wear - step, narration
		case 6:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			break;
		//	Step 7 : Go to experiment table - narration
		case 7:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			TurnOnBottle1DomeEffect ();
			Group1Mark.SetActive (true);
			break;
		//	Step 8 : Move a bottle of group 1 to the cart - narration
		case 8:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			TurnOnBottle1DomeEffect ();
			Group1Mark.SetActive (true);
			Group2Mark.SetActive (false);
			CartMark.SetActive (true);
			Cart.GetComponent<HighlightingObject> ().isHighlighting = true;
			OneBottleMoved = false;
			break;
		//	Step 9 : Move a bottle of group 2 to the cart - narration
		case 9:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			TurnOffBottle1DomeEffect ();
			TurnOnBottle2DomeEffect ();
			Group1Mark.SetActive (false);
			Group2Mark.SetActive (true);
			CartMark.SetActive (true);
			Cart.GetComponent<HighlightingObject> ().isHighlighting = true;
			break;
		//	Step 10: Mission Success - Show quiz
		case 10:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			TurnOffBottle2DomeEffect ();
			Group1Mark.SetActive (false);
			Group2Mark.SetActive (false);
			CartMark.SetActive (false);
			Cart.GetComponent<HighlightingObject> ().isHighlighting = false;
			Invoke("ShowQuiz", 8.0f);
			break;
		//	Step 11: Mission Failure - Select different bottles
		case 11:
			ShowFollowingGuideText (tobeStep);
			PlayNarrationByStep (tobeStep);
			CartMark.SetActive (false);
			Cart.GetComponent<HighlightingObject> ().isHighlighting = false;
			Invoke("GetBackToRetryStep", 7.0f);
			break;
		}

		// Example: the failure path sets nowStep to 10, this method raises it to 11, and the log
		// shows "NowStep = 11 /ToBeStep = 11".
		UnityEngine.Debug.Log ("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
	}

	/// <summary>
	/// Stops whatever this object's AudioSource is playing and plays a clip from Resources/UISound.
	/// Background music is turned down for the clip's length plus 0.5 seconds, so a 2-second clip
	/// ducks it for 2.5 seconds.
	/// </summary>
	public void PlayUISound(string fileName){
		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
		GetComponent<AudioSource> ().clip = Resources.Load<AudioClip>("UISound/"+fileName);
		BGMusicManager.GetComponent<BGMusicM> ().BGMusicVolumeDownForAWhile (GetComponent<AudioSource> ().clip.length + 0.5f);
		GetComponent<AudioSource> ().Play();
	}

	/// <summary>
	/// Same AudioSource and the same music ducking as PlayUISound, so a narration cuts off any UI
	/// sound or earlier narration.
	/// </summary>
	public void PlayNarration(AudioClip clip){
		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
		GetComponent<AudioSource> ().clip = clip;
		UnityEngine.Debug.Log ("PlayNarration - clip length = " + GetComponent<AudioSource> ().clip.length);
		BGMusicManager.GetComponent<BGMusicM> ().BGMusicVolumeDownForAWhile (GetComponent<AudioSource> ().clip.length + 0.5f);
		GetComponent<AudioSource> ().Play();
	}

	public void StopNarration(){
		if (GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Stop ();
		}
	}

	/// <summary>
	/// Step N plays GuideNarr[N - 2]. Steps outside 2 to 11, including step 1, play nothing.
	/// </summary>
	void PlayNarrationByStep(int step){

		switch(step){
		case 2:
			PlayNarration (GuideNarr [0]);
			break;
		case 3:
			PlayNarration (GuideNarr [1]);
			break;
		case 4:
			PlayNarration (GuideNarr [2]);
			break;
		case 5:
			PlayNarration (GuideNarr [3]);
			break;
		case 6:
			PlayNarration (GuideNarr [4]);
			break;
		case 7:
			PlayNarration (GuideNarr [5]);
			break;
		case 8:
			PlayNarration (GuideNarr [6]);
			break;
		case 9:
			PlayNarration (GuideNarr [7]);
			break;
		case 10:
			PlayNarration (GuideNarr [8]);
			break;
		case 11:
			PlayNarration (GuideNarr [9]);
			break;
		}
	}

	void ShowStatusExplainPanel(){
		StatusExplainPanel.SetActive (true);
	}

	/// <summary>
	/// Raising tobeStep to 2 while nowStep is 1 sends Update into the protective-equipment steps,
	/// not the jump to step 7.
	/// </summary>
	void HideStatusExplainPanel(){
		StatusExplainPanel.SetActive (false);
		tobeStep++;
	}

	void GoToNextStep(){
		tobeStep++;
	}
		
	void AnswersAreRight(){
		tobeStep++;
	}

	/// <summary>
	/// Sets nowStep one below 11 so that Update's 11/10 branch calls StepControl(11), no matter
	/// which step the wrong answer came from.
	/// </summary>
	void AnswersAreWrong(){
		tobeStep = 11;
		nowStep = 10;
	}

	/// <summary>
	/// Each dome helper finds its dome by child name under the bottle group each time it is called.
	/// </summary>
	void TurnOnBottleDomeEffect(){
		Group1Bottles.transform.Find ("ShieldDomeGreen").gameObject.SetActive (true);
		Group2Bottles.transform.Find ("ShieldDomeBlue").gameObject.SetActive (true);
	}

	void TurnOnBottle1DomeEffect(){
		Group1Bottles.transform.Find ("ShieldDomeGreen").gameObject.SetActive (true);
	}

	void TurnOnBottle2DomeEffect(){
		Group2Bottles.transform.Find ("ShieldDomeBlue").gameObject.SetActive (true);
	}


	void TurnOffBottleDomeEffect(){
		Group1Bottles.transform.Find ("ShieldDomeGreen").gameObject.SetActive (false);
		Group2Bottles.transform.Find ("ShieldDomeBlue").gameObject.SetActive (false);
	}

	void TurnOffBottle1DomeEffect(){
		Group1Bottles.transform.Find ("ShieldDomeGreen").gameObject.SetActive (false);
	}

	void TurnOffBottle2DomeEffect(){
		Group2Bottles.transform.Find ("ShieldDomeBlue").gameObject.SetActive (false);
	}

	/// <summary>
	/// Resets all six bottles in each group and the cart collider, clears AnswerMoved, then sets
	/// 8/7 so that the next frame calls StepControl(8). That call turns the group 1 mark and dome
	/// back on and clears OneBottleMoved.
	/// </summary>
	void GetBackToRetryStep(){

		UnityEngine.Debug.Log ("GetBackToRetryStep");
		PlayUISound ("StepUp");


		// BottleCount sets how many bottles are reset: names run from _1 to _6 in each group.
		for (int i = 0; i < BottleCount; i++) {
			Group1Bottles.transform.Find ("ChemicalBottle1_" + (i + 1).ToString ()).GetComponent<Scenario5BottleActionScript> ().InitializeStatus ();
			Group2Bottles.transform.Find ("ChemicalBottle2_" + (i + 1).ToString ()).GetComponent<Scenario5BottleActionScript> ().InitializeStatus ();
		}

		CartCollider.GetComponent<CartColliderScript> ().InitializeStatus ();
		AnswerMoved = false;

		tobeStep = 8;
		nowStep = 7;	
}

	/// <summary>
	/// Called 8 seconds after step 10 starts. It hides the scene objects grouped under
	/// HideWhenQuizShow and shows the quiz.
	/// </summary>
	void ShowQuiz(){
		HideWhenQuizShow.SetActive (false);
		Scenario5Quiz.SetActive (true);
	}



	/// <summary>
	/// Hands the scene change to the LevelSwitch component on SteamVRLoadLevel.
	/// </summary>
	void GoToHomeMenu(){
		SteamVRLoadLevel.GetComponent<LevelSwitch> ().GoToHomeMenu ();
	}

	IEnumerator LoadHomeMenuScene()
	{
		// BeginFade returns how long the fade takes, and the scene loads only after that wait.
		float fadeTime = transform.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		SceneManager.LoadScene ("HomeMenu");
	}

	/// <summary>
	/// Raises tobeStep by one. From the idle 10/10 state this gives 11/10, which runs the failure
	/// step on the next frame.
	/// </summary>
	public void MissionFailStep(){
		tobeStep++;	
	}

	public void MissionSuccessStep(){
		// Takes the retry path, so the bottles, cart and latch are reset and the bottle steps run
		// again from step 8.
		GetBackToRetryStep ();
	}

	// show messageBox 
	void ShowMessageBoxWithString(string msg){
	}
		
	/// <summary>
	/// Shows FollowingUI even if there is no text object. Step N shows FollowingGuideText[N - 2],
	/// so the file needs at least 10 lines; any other step leaves the text unchanged.
	/// </summary>
	void ShowFollowingGuideText(int step){
		FollowingUI.SetActive (true);
		if (FollowingGuideTextObj) {
			switch (step) {
			case 2:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [0];
				break;
			case 3:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [1];
				break;
			case 4:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [2];
				break;
			case 5:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [3];
				break;
			case 6:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [4];
				break;
			case 7:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [5];
				break;
			case 8:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [6];
				break;
			case 9:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [7];
				break;
			case 10:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [8];
				break;
			case 11:
				FollowingGuideTextObj.GetComponent<Text> ().text = FollowingGuideText [9];
				break;
			}
		}
	}

	void ShowWhiteBoardTextWithString(string msg){
	}

	/// <summary>
	/// Inclusive test: a distance equal to range counts as in range.
	/// </summary>
	bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range){
		bool flag = false;
		float distance = UnityEngine.Vector3.Distance(object1.transform.position, object2.transform.position);
		if(distance <= range) {
			flag = true;
		}
		return flag;
	}

	float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2){
		return UnityEngine.Vector3.Distance (object1.transform.position, object2.transform.position);
	}



	/// <summary>
	/// Reloads every language-dependent list and reapplies the tooltips. For tobeStep from 2 to 10
	/// it refreshes the guide text, then hides FollowingUI until the next step shows it again.
	/// </summary>
	public void ChangeLanguage(){
		UnityEngine.Debug.Log ("Changing Language");
		LoadText ();
		LoadSprite ();
		LoadAudio ();
		ArrangeUI ();

		// Step 11 is outside this range, so its guide text is not refreshed here.
		if (tobeStep >= 2 && tobeStep <= 10) {
			ShowFollowingGuideText (tobeStep);
		}
		FollowingUI.SetActive (false);
	}
}
