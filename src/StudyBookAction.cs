/*
 * Lets a scenario book on the study-room shelf be used. A click calls Action, which hides
 * StudyingObject, saves the book's pose and hides its study tooltip. Scenarios 2 and 5 open the
 * study content at once. Other scenarios set UsedOnce, and Update then fires the "Open" animation
 * and opens the content after 1.5 seconds. OpenBook marks the UI as open, passes the scenario
 * number to StudyRoomSceneManager_PC and, 0.1 s later, BackToPrevPosition restores the pose,
 * collider, tooltip and animation flags. The cover label is filled from a language-specific list
 * of scenario names at Start and again on every language-change event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StudyBookAction : MonoBehaviour {

    public int ScenarioNum;

    public bool GrabbedAndReleased;
    public bool GrabbingNow;

    public bool UsedOnce;
    public GameObject StudyingObject;
    private Vector3 prevPosition;
    private Quaternion prevRotation;

    private Vector3 upperPosition;
    
    public GameObject CameraEye;

    private float journeyLength;
    private float journeyLength2;
    private float moveStartTime;

    public bool BookIsOpened;

    public GameObject Tooltips;

    private List<string> ScenarioTheme = new List<string>();
    public PC_Reader TR;
    protected float aniTime;
    protected bool AniStarted;
    public Animator OpeningAnimator;

    public virtual void Action() {
        StudyRoomSceneManager_PC.Instance.PlayUISound("StepUp");

        StudyingObject.SetActive(false);
        prevPosition = transform.position;
        // Saved so that BackToPrevPosition can put the book back where it was picked from.
        prevRotation = transform.localRotation;

        journeyLength = Vector3.Distance(transform.position, CameraEye.transform.position);
        moveStartTime = Time.time;

        if (ScenarioNum == 2 || ScenarioNum == 5) {
            OpenBook();
        } else {
            UsedOnce = true;
        }
        
        Tooltips.transform.Find("Scenario" + ScenarioNum.ToString() + "Study").gameObject.SetActive(false);
    }

    public void OpenBook() {
        BookIsOpened = true;
        Manager.Instance.UI_IsOpen = true;

        // BackToPrevPosition clears UsedOnce and BookIsOpened, so Update does not open the book
        // again.
        Invoke("BackToPrevPosition", 0.1f);
        StudyingObject.SetActive(false);
        StudyRoomSceneManager_PC.Instance.SelectedScenarioNum = ScenarioNum;
        StudyRoomSceneManager_PC.Instance.OpenStudyContent(ScenarioNum);
    }


    protected virtual void Update() {
        
        // Scenarios 2 and 5 are excluded because Action already opened them directly. BookIsOpened
        // stops the timer once OpenBook has run.
        if (UsedOnce && !BookIsOpened && ScenarioNum != 2 && ScenarioNum != 5) {
            // AniStarted keeps the "Open" trigger from being set again on every frame of the wait.
            if (!AniStarted) {
                AniStarted = true;
                OpeningAnimator.SetTrigger("Open");
            }
            aniTime += Time.deltaTime;
            // The timer counts frame times, so at 60 fps about 91 frames pass before it goes past
            // 1.5 s.
            if (aniTime > 1.5f) {
                aniTime = 0;
                
                OpenBook();
                return;
            }
        }

    }

    /// <summary>
    /// Moves from the start pose toward the target at 0.5 units per second. With JourLength 1, the
    /// fraction is 0.5 after 1 s, and Lerp clamps it at 1 from 2 s on.
    /// </summary>
    private void MoveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation) {
        float speed = 0.5f;

        float distCovered = (Time.time - startingTime) * speed;
        float fracJourney = distCovered / JourLength;

        transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
    }

    /// <summary>
    /// Same interpolation at speed 1, so it reaches the target after JourLength seconds.
    /// </summary>
    private void RotateToUpperPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition, Quaternion currRotation, Vector3 NexRotation) {
        float speed = 1f;
        float distCovered = (Time.time - startingTime) * speed;
        float fracJourney = distCovered / JourLength;

        transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
    }

    private void BackToPrevPosition() {
        Debug.Log("BackToPrevPosition");
        transform.position = prevPosition;
        transform.localRotation = prevRotation;

        // Turns on the first Collider found on this object or its children.
        GetComponentInChildren<Collider>().enabled = true;
        UsedOnce = false;
        BookIsOpened = false;
        Tooltips.transform.Find("Scenario" + ScenarioNum.ToString() + "Study").gameObject.SetActive(true);
        AniStarted = false;
        aniTime = 0;
    }

    private void LoadText() {

        TR = PC_Reader.Instance;

        ScenarioTheme.Clear();
        
        // Builds the path from Application.dataPath, so the file is read from the project folder
        // on disk rather than through Resources.Load.
        string TextPath = Application.dataPath + "/Resources/Texts/";

        // Korean is used only when the "isKorean" key exists and equals 1. Any other case reads
        // the English list.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) {
            TR.ReadFile(TextPath + "MainMenu/ScenarioName.txt");
            for (int i = 0; i < TR.resultListString.Count; i++) {
                ScenarioTheme.Add(TR.resultListString[i]);
            }
        } else {
            TR.ReadFile(TextPath + "MainMenu/ScenarioName_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++) {
                ScenarioTheme.Add(TR.resultListString[i]);
            }
        }
    }

    private void ArrangeUI() {
        // ScenarioNum is 1-based: scenario 3 takes ScenarioTheme[2], so the list needs at least
        // ScenarioNum lines.
        transform.Find("File_New").Find("Canvas").Find("Text").GetComponent<Text>().text = ScenarioTheme[ScenarioNum - 1];
    }

    public void Start() {
        // Subscribes so that Kr_En_Init reloads the names and relabels the cover when the language
        // changes.
        TopMenuGUIManager.Instance.Kr_En_Init_event += Kr_En_Init;
        LoadText();
        ArrangeUI();
    }

    private void Kr_En_Init() {
        LoadText();
        ArrangeUI();
    }
}
