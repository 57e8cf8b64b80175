/*
 * Runs the open study book for the scenario chosen in StudyRoomSceneManager_PC. Enabling the
 * object calls Init. Init reads the scenario number, loads that scenario's page sprites and
 * narration clips in Korean or English, shows the remembered page, marks the scenario's theory as
 * finished in the saved progress, and starts narration. The page buttons wrap around at both ends
 * and queue the page's narration after the flip sound. CloseBookOfIndex records the current page
 * so that reopening resumes there. Disabling the object clears the UI-open flag, shows the hidden
 * objects again, hides the pointer canvas and stops narration. Scenario numbers index the
 * eight-entry arrays from 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StudyBookManager_PC : MonoBehaviour {

    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    public GameObject MainMenuUI;
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;
    public GameObject HomeMenu;

    private const float distanceFromCamera = 1;

    private string defaultTextPath;

    private int currentPage = 1;

    public TextReader TR;

    private List<Sprite> PageImages = new List<Sprite>();

    private int PageCount;
    private int SelectedScenarioNum;

    /// <summary>
    /// Last viewed page per scenario, stored at index scenario-1 and kept for as long as this
    /// component lives. Each entry starts at page 1.
    /// </summary>
    private int[] ScenarioLastPages = new int[] { 1, 1, 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// Number of pages per scenario. For example, scenario 6 has 11.
    /// </summary>
    private int[] PageCountsArray = new int[] { 4, 3, 2, 1, 2, 11, 5, 3 };
    /// <summary>
    /// Number of narration clips per scenario. Pages beyond this count are silent: scenario 5 has 2
    /// pages but 1 clip, so page 2 has no narration.
    /// </summary>
    private int[] NarrationCountArray = new int[] { 4, 3, 2, 1, 1, 1, 1, 2 };
    private List<AudioClip> StudyNarr = new List<AudioClip>();

    public GameObject Page;
    public GameObject PageNum;

    public GameObject SteamVRLoadLevel;

    public GameObject[] DisabledStep4;

    private AudioClip CurrentNarr;

    private static StudyBookManager_PC _instance;
    /// <summary>
    /// Lazily resolved. Transform.Find also reaches inactive children, so "[BookStudy]" is found
    /// even while the book is hidden.
    /// </summary>
    public static StudyBookManager_PC Instance {
        get {

            if (_instance == null) {
                var Module = GameObject.Find("[GUIManager]").transform.Find("[BookStudy]").gameObject;
                _instance = Module.GetComponent<StudyBookManager_PC>();
            }
            return _instance;
        }
    }

    void Start() {
    }

    private void OnEnable() {
        Init();
    }

    /// <summary>
    /// The page count is read first. LoadSprite and LoadAudio then set currentPage from
    /// ScenarioLastPages before ArrangeUI shows it. ArrangeUI only logs its step argument.
    /// </summary>
    public void Init() {
        GetSelectedScenarioBookPageCount();
        AppSingleton.Instance.RealMenuOpened = true;

        if(HideWhenMenuOpened) {
            HideWhenMenuOpened.SetActive(false);
        }
        LoadSprite();
        LoadAudio();
        ArrangeUI(1);

        // Reads the saved flags before setting this scenario's entry and writing them back, so
        // other scenarios' flags are kept.
        ScenarioPrefManager.ReadScenarioSave();
        ScenarioPrefManager.TheoryScenarioFinishSave[SelectedScenarioNum - 1] = 1;
        ScenarioPrefManager.WriteScenarioSave();

        PlayNarration();
        // Only scenario 4 hides the DisabledStep4 objects. Every other scenario turns them back
        // on.
        DisableStep4Obj(SelectedScenarioNum == 4);
    }

    public void DisableStep4Obj(bool Istrue) {
        foreach (GameObject step4Obj in DisabledStep4) {
            step4Obj.SetActive(!Istrue);
        }
    }

    private void OnDisable() {
        // Manager.Instance is checked for null before the UI-open flag is cleared.
        if(Manager.Instance != null) {
            Manager.Instance.UI_IsOpen = false;
        }
        

        StudyNarr.Clear();

        if (HideWhenMenuOpened) {
            HideWhenMenuOpened.SetActive(true);
        }

        if(PointerCanvas) {
            PointerCanvas.SetActive(false);
        }

        StopNarration();
    }


    private void Update() {
    }

    void GetSelectedScenarioBookPageCount() {
        SelectedScenarioNum = StudyRoomSceneManager_PC.Instance.SelectedScenarioNum;
        // SelectedScenarioNum must be between 1 and 8. Any other value throws
        // IndexOutOfRangeException here and in the other arrays.
        PageCount = PageCountsArray[SelectedScenarioNum-1];
    }

    #region Loading Resources
    void LoadAudio() {

        StudyNarr.Clear();

        GetSelectedScenarioBookPageCount();
        currentPage = ScenarioLastPages[SelectedScenarioNum - 1];

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) {
            for(int i=0; i< NarrationCountArray[SelectedScenarioNum-1]; i++) {
                // For scenario 3, clip 2, the path is "Narration/StudyRoom/Scenario3/THE_SC3_2",
                // and English adds "_En". Resources.Load returns null for a missing path, so the
                // list can hold null entries.
                StudyNarr.Add(Resources.Load<AudioClip>("Narration/StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "/THE_SC" + SelectedScenarioNum.ToString() + "_" + (i+1).ToString()));
            }
        } else {
            for (int i = 0; i < NarrationCountArray[SelectedScenarioNum - 1]; i++) {
                StudyNarr.Add(Resources.Load<AudioClip>("Narration/StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "/THE_SC" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString() + "_En"));
            }
        }

        // If the remembered page is past the clip count, nothing plays. For example, scenario 6
        // resumed on page 4 has only 1 clip, so CurrentNarr is null.
        CurrentNarr = currentPage <= StudyNarr.Count ? StudyNarr[currentPage-1] : null;

        Debug.Log("StudyNarr Count = " + StudyNarr.Count + "/clip name = " + (CurrentNarr != null ? CurrentNarr.name : ""));
    }

    void LoadSprite() {
        GetSelectedScenarioBookPageCount();
        Debug.Log("SelectedScNum = " + SelectedScenarioNum + " PageCount = " + PageCount);
        currentPage = ScenarioLastPages[SelectedScenarioNum - 1];
        PageImages.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1) {
            for(int i=0; i< PageCount; i++) {
                // For scenario 3, page 1, the path is "StudyRoom/Scenario3Book/TheoryS3_1".
                // English uses the "Scenario3Book_En" folder and an "_En" suffix.
                PageImages.Add(Resources.Load<Sprite>("StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "Book/TheoryS" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString()));
            }
        } else {
            for (int i = 0; i < PageCount; i++) {
                PageImages.Add(Resources.Load<Sprite>("StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "Book_En/TheoryS" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString() + "_En"));
            }
        }
    }

    void LoadText() {
    }
    #endregion

    #region GUI controllers
    public void ArrangeUI(int step) {
        Debug.Log("ArrangeUI Step = " + step);

        Debug.Log("currentPage = " + currentPage);

        // currentPage is 1-based, while the sprite list is 0-based.
        Page.GetComponent<Image>().sprite = PageImages[(currentPage - 1)];


        PageCheck();
    }

    private void PlayNarration() {
        if (CurrentNarr != null) {
            StudyRoomSceneManager_PC.Instance.PlayNarration(CurrentNarr);
        }
    }

    private void StopNarration() {
        StudyRoomSceneManager_PC.Instance.StopNarration();
    }

    #endregion



    #region buttons
    public void PageCheck() {
        // Shows, for example, "2/4" for page 2 of a four-page book.
        PageNum.GetComponent<Text>().text = currentPage + "/" + PageImages.Count;
    }

    public void TurnToNextPage() {
        // Before the increment, currentPage is also the next page's 0-based index. On the last
        // page it wraps to page 1: for scenario 2, page 3 goes to page 1.
        if (currentPage >= 1 && currentPage < PageCount) {

            Page.GetComponent<Image>().sprite = PageImages[(currentPage)];
            currentPage++;
        } else {
            Page.GetComponent<Image>().sprite = PageImages[0];
            currentPage = 1;
        }
        PageCheck();

        StopNarration();
        float t = StudyRoomSceneManager_PC.Instance.GetUISoundLength("PageFlipping");
        StudyRoomSceneManager_PC.Instance.PlayUISound("PageFlipping");
        // Narration starts after the flip sound's length plus 0.25 s. Pages past the clip count
        // stay silent.
        if (currentPage <= NarrationCountArray[SelectedScenarioNum - 1]) {
            CurrentNarr = StudyNarr[currentPage - 1];
            Invoke("PlayNarration", t + 0.25f);
        }
    }

    public void TurnToPrevPage() {
        // currentPage - 2 is the previous page's 0-based index, so page 3 shows index 1. From page
        // 1 the book wraps to the last page.
        if (currentPage > 1 && currentPage <= PageCount) {
            Page.GetComponent<Image>().sprite = PageImages[(currentPage - 2)];
            currentPage--;
        } else {
            Page.GetComponent<Image>().sprite = PageImages[PageCount - 1];
            currentPage = PageCount;
        }
        PageCheck();

        StopNarration();
        float t = StudyRoomSceneManager_PC.Instance.GetUISoundLength("PageFlipping");
        StudyRoomSceneManager_PC.Instance.PlayUISound("PageFlipping");
        if (currentPage <= NarrationCountArray[SelectedScenarioNum - 1]) {
            CurrentNarr = StudyNarr[currentPage - 1];
            Invoke("PlayNarration", t + 0.25f);
        }
    }

    /// <summary>
    /// The flip sound and narration play even when the book is already on page 1.
    /// </summary>
    public void TurnToFirstPage() {
        if (currentPage != 1) {
            Page.GetComponent<Image>().sprite = PageImages[0];

            currentPage = 1;
        }
        PageNum.GetComponent<Text>().text = currentPage + "/" + PageImages.Count;
        StopNarration();
        float t = StudyRoomSceneManager_PC.Instance.GetUISoundLength("PageFlipping");
        StudyRoomSceneManager_PC.Instance.PlayUISound("PageFlipping");
        if (currentPage <= NarrationCountArray[SelectedScenarioNum - 1]) {
            CurrentNarr = StudyNarr[currentPage - 1];
            Invoke("PlayNarration", t + 0.25f);
        }
    }

    public void CloseBookOfIndex() {
        // The page is saved before currentPage is reset. Deactivating the object then runs
        // OnDisable.
        ScenarioLastPages[SelectedScenarioNum - 1] = currentPage;
        currentPage = 1;
        transform.gameObject.SetActive(false);
    }

    public void GoToScenarioPractice() {
        StartCoroutine(LoadPracticeScene(SelectedScenarioNum));
    }

    /// <summary>
    /// Waits for the fade to finish, then hands the scenario number to LevelManager to load the
    /// training level.
    /// </summary>
    IEnumerator LoadPracticeScene(int ScenarioNum) {

        float fadeTime = LevelManager.Instance.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        string SceneName = string.Empty;
        SceneName = "Practice_Scenario" + SelectedScenarioNum.ToString() + "_PC";
        LevelManager.Instance.LoadingScene(Level.TRAINING, ScenarioNum);

    }

    public void GoToHomeMenu() {
        // Already in the HomeMenu scene, so the menu is switched on in place instead of reloading
        // the scene.
        if (SceneManager.GetActiveScene().name == "HomeMenu") {
            if (HomeMenu) HomeMenu.SetActive(true);
            // The book closes first, as its OnDisable hides the pointer canvas.
            transform.gameObject.SetActive(false);
            if (PointerCanvas) PointerCanvas.SetActive(true);
        } else {
            StartCoroutine("LoadHomeMenuScene");
        }


    }

    IEnumerator LoadHomeMenuScene() {
        // Needs an object named "VRSceneManager" with a Fading component in the current scene.
        float fadeTime = GameObject.Find("VRSceneManager").transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }
    #endregion

}
