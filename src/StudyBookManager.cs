/*
 * Shows a scenario's study book as a paged image panel in front of the player, with narration for
 * the first pages. On enable it takes the selected scenario number (1 to 8) from
 * StudyRoomSceneManager, loads that scenario's page sprites and narrations in Korean or English,
 * and resumes at the page kept in ScenarioLastPages. It then faces the eye camera, marks the
 * scenario read in the save and starts narration. Page turns wrap at both ends, play a flip sound
 * and queue that page's narration after it. Closing keeps the current page and deactivates the
 * object, whose OnDisable restores the controllers and the hidden objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VRTK;

public class StudyBookManager : MonoBehaviour
{
	public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    public GameObject MainMenuUI;   // 메인메뉴 UI - 씬 시작 시 비활성
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;   // 씬매니저
    public GameObject HomeMenu;
    const float distanceFromCamera = 1f;    // 북가이드가 카메라로부터 떨어진 거리

	string defaultTextPath;
    public TextReader TR;
    /// <summary>
    /// One sprite per page at index page-1, refilled by LoadSprite for the current scenario and
    /// language.
    /// </summary>
    List<Sprite> PageImages = new List<Sprite>();
	/// <summary>
	/// Narration clips for the first pages only, at index page-1; their count comes from
	/// NarrationCountArray rather than PageCount, so later pages have no clip.
	/// </summary>
	List<AudioClip> StudyNarr = new List<AudioClip>();
	
	/// <summary>
	/// Page to resume at for each scenario, at index scenario-1; CloseBookOfIndex writes it, and
	/// LoadSprite and LoadAudio read it. It is an instance field, so a newly created component
	/// starts every scenario at page 1 again.
	/// </summary>
	int[] ScenarioLastPages = { 1, 1, 1, 1, 1, 1, 1, 1 };
	/// <summary>
	/// Page and narration counts per scenario, at index scenario-1, so these three arrays need one
	/// entry per scenario (8 here). Scenario 6, for example, has 11 pages but one narration, so
	/// only page 1 speaks.
	/// </summary>
	int[] PageCountsArray = { 4, 3, 2, 1, 2, 11, 5, 3 };
	int[] NarrationCountArray = { 4, 3, 2, 1, 1, 1, 1, 2 };

    int PageCount;
    private int currentPage = 1;
    private int SelectedScenarioNum;
    private AudioClip CurrentNarr;

    public GameObject Page;
    public GameObject PageNum;
    public GameObject SteamVRLoadLevel;
    public GameObject PrevPageBtn;
    public GameObject NextPageBtn;
    public GameObject FirstPageBtn;

    public GameObject BtnContainer;

	void Start ()
    {

    }
    private void OnEnable()
    {
        // Flags the menu as open in the app-wide singleton while the book is shown; OnDisable
        // clears the flag.
        AppSingleton.Instance.RealMenuOpened = true;
        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(false);
        }
        if (MainMenuUI)
        {
            MainMenuUI.SetActive(false);
        }

        // Moves both controllers to layer 5, Unity's UI layer, while the book is open; OnDisable
        // puts them back on layer 0.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);

        // Order matters: LoadSprite fills PageImages and sets currentPage before ArrangeUI indexes
        // PageImages[currentPage - 1], and LoadAudio sets CurrentNarr for PlayNarration below.
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI(1);

        SetUpGuidePositionAndRotation();
        // Reads the stored save before changing one entry and writing it back; SelectedScenarioNum
        // was set by the loaders above.
        ScenarioPrefManager.ReadScenarioSave();
        ScenarioPrefManager.TheoryScenarioFinishSave[SelectedScenarioNum - 1] = 1;
        ScenarioPrefManager.WriteScenarioSave();
        PlayNarration();
    }
    private void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);
        // Drops the clips; the next OnEnable reloads them through LoadAudio.
        StudyNarr.Clear();
        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(true);
        }
        if (PointerCanvas)
        {
            PointerCanvas.SetActive(false);
        }
        StopNarration();
    }
    void DelayExecute()
    {
        LoadText();
        LoadSprite();
        ArrangeUI(1);
        SetUpGuidePositionAndRotation();
    }
    void Update ()
    {
		
	}
    void ObjectsHiding()
    {
        HideWhenMenuOpened.SetActive(true);
    }
    void GetSelectedScenarioBookPageCount()
    {
        // Takes the scenario number from the scene manager and the page count from
        // PageCountsArray; a number outside 1 to 8 indexes past the arrays and throws.
        SelectedScenarioNum = VRSceneManager.GetComponent<StudyRoomSceneManager>().SelectedScenarioNum;
        PageCount = PageCountsArray[SelectedScenarioNum - 1];
    }
    void LoadAudio()
    {
        StudyNarr.Clear();
        GetSelectedScenarioBookPageCount();

        // Resumes at the saved page; LoadSprite makes the same assignment, so both give the same
        // value.
        currentPage = ScenarioLastPages[SelectedScenarioNum - 1];

        // Korean is used only when the preference exists and equals 1; a missing key selects the
        // English clips with the _En suffix.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < NarrationCountArray[SelectedScenarioNum - 1]; i++)
            {
                // Builds paths such as Narration/StudyRoom/Scenario2/THE_SC2_1 for page 1.
                StudyNarr.Add(Resources.Load<AudioClip>("Narration/StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "/THE_SC" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString()));
            }
        }
        else
        {
            for (int i = 0; i < NarrationCountArray[SelectedScenarioNum - 1]; i++)
            {
                StudyNarr.Add(Resources.Load<AudioClip>("Narration/StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "/THE_SC" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString() + "_En"));
            }
        }
        // Picks the clip for the resume page, or null when that page has no narration. For
        // example, scenario 1 resumed at page 3 gets StudyNarr[2], while scenario 5 at page 2 has
        // only one clip and gets null, so PlayNarration does nothing.
        CurrentNarr = currentPage <= StudyNarr.Count ? StudyNarr[currentPage - 1] : null;

        Debug.Log("StudyNarr Count = " + StudyNarr.Count + "/clip name = " + (CurrentNarr != null ? CurrentNarr.name : ""));
    }
    void LoadSprite()
    {
        GetSelectedScenarioBookPageCount();
        Debug.Log("SelectedScNum = " + SelectedScenarioNum + " PageCount = " + PageCount);

        currentPage = ScenarioLastPages[SelectedScenarioNum - 1];

        PageImages.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {  
            for (int i = 0; i < PageCount; i++)
            {
                // Loads pages 1 to PageCount, e.g. StudyRoom/Scenario3Book/TheoryS3_1 and
                // TheoryS3_2 for scenario 3's two pages; English pages come from the Book_En
                // folder with an _En suffix.
                PageImages.Add(Resources.Load<Sprite>("StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "Book/TheoryS" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString()));
            }
        }
        else
        {
            for (int i = 0; i < PageCount; i++)
            {
                PageImages.Add(Resources.Load<Sprite>("StudyRoom/Scenario" + SelectedScenarioNum.ToString() + "Book_En/TheoryS" + SelectedScenarioNum.ToString() + "_" + (i + 1).ToString() + "_En"));
            }
        }
    }

    void LoadText()
    {
    }
    /// <summary>
    /// Shows the page at currentPage with a counter such as "- 2/4 -". For one-page books it hides
    /// the three page buttons and widens the button row spacing from 90 to 140. The step argument
    /// is only logged.
    /// </summary>
    public void ArrangeUI(int step)
    {
        Debug.Log("ArrangeUI Step = " + step);
        Debug.Log("currentPage = " + currentPage);
        Page.GetComponent<Image>().sprite = PageImages[currentPage - 1];
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";

        if (PageCount == 1)
        {
            PrevPageBtn.SetActive(false);
            NextPageBtn.SetActive(false);
            FirstPageBtn.SetActive(false);
            BtnContainer.GetComponent<HorizontalLayoutGroup>().spacing = 140;
        }
        else
        {
            PrevPageBtn.SetActive(true);
            NextPageBtn.SetActive(true);
            FirstPageBtn.SetActive(true);
            BtnContainer.GetComponent<HorizontalLayoutGroup>().spacing = 90;
        }
    }
    void PlayNarration()
    {
        if (CurrentNarr != null)
        {
            VRSceneManager.GetComponent<StudyRoomSceneManager>().PlayNarration(CurrentNarr);
        }
    }
    void StopNarration()
    {
        VRSceneManager.GetComponent<StudyRoomSceneManager>().StopNarration();
    }
    void SetUpGuidePositionAndRotation()
    {
        // Places the book 1 m along the camera's forward, then sets it to the camera's own height
        // so looking up or down does not raise or lower it.
        transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);
        // The last line overwrites the LookAt result with a quaternion built from only the camera
        // rotation's y and w, with x and z at zero, so the panel turns about the vertical axis
        // alone.
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }
    public void TurnToNextPage()
    {
        // Advances from pages 1 to PageCount-1; from the last page it wraps to page 1. With 3
        // pages: 1→2, 2→3, 3→1. PageImages[currentPage] is the next page because the list is
        // zero-based.
        if (currentPage >= 1 && currentPage < PageCount)
        {
            Page.GetComponent<Image>().sprite = PageImages[currentPage];
            currentPage = currentPage + 1;
        }
        else
        {
            Page.GetComponent<Image>().sprite = PageImages[0];
            currentPage = 1;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";

		// Narration stops first, then the flip sound plays and the page's narration is queued for
		// the flip clip's length plus 0.25 s. The delay keeps the narration from cutting off the
		// flip, since the scene manager's PlayNarration stops whatever is playing. Pages past
		// NarrationCountArray stay silent.
		StopNarration();

		float ClipLength = VRSceneManager.GetComponent<StudyRoomSceneManager>().GetUISoundLength("PageFlipping");
		VRSceneManager.GetComponent<StudyRoomSceneManager>().PlayUISound("PageFlipping");
		if (currentPage <= NarrationCountArray[SelectedScenarioNum-1])
		{
			CurrentNarr = StudyNarr[currentPage - 1];
			// Invoke calls by method name, so renaming PlayNarration would silently drop the
			// queued narration.
			Invoke("PlayNarration", (ClipLength + 0.25f));
		}
    }

    public void TurnToPrevPage()
    {
        // Steps back from pages 2 to PageCount; from page 1 it wraps to the last page, e.g. 1→5
        // with 5 pages.
        if (currentPage > 1 && currentPage <= PageCount)
        {
            Page.GetComponent<Image>().sprite = PageImages[currentPage - 2];
            currentPage = currentPage - 1;
        }
        else
        {
            Page.GetComponent<Image>().sprite = PageImages[PageCount - 1];
            currentPage = PageCount;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";

        StopNarration();

		float ClipLength = VRSceneManager.GetComponent<StudyRoomSceneManager>().GetUISoundLength("PageFlipping");
		VRSceneManager.GetComponent<StudyRoomSceneManager>().PlayUISound("PageFlipping");
		if (currentPage <= NarrationCountArray[SelectedScenarioNum-1])
		{
			CurrentNarr = StudyNarr[currentPage - 1];
			Invoke("PlayNarration", (ClipLength + 0.25f));
		}
    }

    public void TurnToFirstPage()
    {
        // On page 1 already, the image is left as it is, but the counter, flip sound and narration
        // still run.
        if (currentPage != 1)
        {
            Page.GetComponent<Image>().sprite = PageImages[0];
            currentPage = 1;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";

        StopNarration();

		float ClipLength = VRSceneManager.GetComponent<StudyRoomSceneManager>().GetUISoundLength("PageFlipping");
		VRSceneManager.GetComponent<StudyRoomSceneManager>().PlayUISound("PageFlipping");
		if (currentPage <= NarrationCountArray[SelectedScenarioNum-1])
		{
			CurrentNarr = StudyNarr[currentPage - 1];
			Invoke("PlayNarration", (ClipLength + 0.25f));
		}
    }

    public void CloseBookOfIndex(int ScenarioNum)
    {
        // Saves the page under the selected scenario so the next OnEnable resumes there, then
        // deactivates the object, which runs OnDisable.
        ScenarioLastPages[SelectedScenarioNum - 1] = currentPage;
        AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;
        
        currentPage = 1;
        gameObject.SetActive(false);
    }
    public void GoToScenarioPractice(int ScenarioNum)
    {
        // Hides the pointer canvas before handing over to LevelSwitch.
        PointerCanvas.SetActive(false);
        LoadPracticeScene2();
    }
    void LoadPracticeScene2()
    {
        string SceneName = string.Empty;
        AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;
        // Numbers 1 to 8 map to Practice_Scenario plus the number, e.g. 4 gives
        // Practice_Scenario4; any other number leaves SceneName empty when it is passed to
        // GoToPracticeRoom.
        switch (SelectedScenarioNum)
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
            default:
                break;
        }
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToPracticeRoom(SceneName);
    }
    IEnumerator LoadPracticeScene()
    {
        // Fades out with the scene manager's Fading component and waits the time BeginFade
        // returns, then loads the same Practice_Scenario name directly through SceneManager.
        float fadeTime = VRSceneManager.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        string SceneName = string.Empty;
        switch (SelectedScenarioNum)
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
            default:
                break;
        }
        SceneManager.LoadScene(SceneName);
    }
    public void GoToHomeMenu()
    {
        // Inside the HomeMenu scene the home menu object is shown in place; from any other scene
        // LevelSwitch handles the return.
        if (SceneManager.GetActiveScene().name == "HomeMenu")
        {
            if (HomeMenu)
            {
                HomeMenu.SetActive(true);
            }
            // The book closes first, as its OnDisable hides the pointer canvas.
            gameObject.SetActive(false);
            if (PointerCanvas)
            {
                PointerCanvas.SetActive(true);
            }
        }
        else
        {
            SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
        }
    }
    IEnumerator LoadHomeMenuScene()
    {
        // Finds the fader by the object name VRSceneManager, waits out the returned fade time,
        // then loads the HomeMenu scene.
        float fadeTime = GameObject.Find("VRSceneManager").transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }
}
