/*
 * Runs an in-world VR main menu that pauses the current scene's overlay UI while it is open,
 * places itself in front of the viewer, and starts scenario, home or language changes. Each
 * activation goes through OnEnable: it hides active overlays and remembers which were on, switches
 * the controllers and event system to the UI layer, reloads localized text and sprites, builds the
 * layout, and marks saved and current scenario progress. CloseMainMenu reverses that work and
 * deactivates the object, which runs OnDisable to restore time scale and stop narration. The
 * language stored in PlayerPrefs "isKorean" picks every text file and sprite set. Scene loads go
 * through the LevelSwitch component on SteamVRLoadLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject ScenarioProgressBar, HomeMenu, MenuKindBtn, FollowingGuideMenu, ControllerLeft, ControllerRight, EventSystem;
    public GameObject SteamVRLoadLevel;
    public GameObject BottomMenuContainer, StatusExplanationUI, QuizUI, StudyStuffUI, TutorialGuideUI, ResponseUI;
    /// <summary>
    /// Each flag is set only when OnEnable hides an overlay that was active, and is cleared only
    /// when CloseMainMenu shows that overlay again outside the HomeMenu scene.
    /// </summary>
    bool FollowingUIWasOn, StatusExplanationUIWasOn, QuizUIWasOn, StudyStuffUIWasOn, TutorialGuideUIWasOn, ResponseUIWasOn;
    public GameObject SoundOnOffBtn, HideOnMainMenu;
    public int SelectedScenarioNum;
    public int PrevScenarioNum;

    public GameObject EyeCamera, PointerCanvas;
    /// <summary>
    /// Distance in world units along the camera's forward vector at which
    /// SetUpMainMenuPositionAndRotation places the menu.
    /// </summary>
    const float distanceFromCamera = 2.5f;
    string defaultTextPath;
    public TextReader TR;
    List<string> ScenarioNameList = new List<string>();
    List<string> MainMenuKindText = new List<string>();
    List<string> QuitPanelText = new List<string>();
    public bool isTheoryMenu = false;//true: theory, false: practice
    /// <summary>
    /// Looked up by name in Start and again in OnEnable, then used to reach the scene-specific
    /// manager component (tutorial, study room, home menu or practice scenario) for narration,
    /// highlighting and language messages.
    /// </summary>
    GameObject VRSceneManager = null;

    /// <summary>
    /// Only ever reset to false in the shown code, both on enable and in ArrangeUI.
    /// </summary>
    bool OptionBtnOpened = false;
    public GameObject LanguageSelectionObj;

    public GameObject CloseBtn;
    public bool isTutorial = false;
    public GameObject QuitPanel;
    /// <summary>
    /// Index 0 holds the normal sprite and index 1 the highlighted sprite; ArrangeUI reads both
    /// indexes, so LoadSprite must fill these lists first.
    /// </summary>
    List<Sprite> QuitPanelOKBtnSprite = new List<Sprite>();
    List<Sprite> QuitPanelCancelBtnSprite = new List<Sprite>();

    public GameObject LanguageBtn;
    /// <summary>
    /// Filled in the order Korean normal, Korean over, English normal, English over, so ArrangeUI
    /// uses indexes 0 and 1 for Korean and 2 and 3 for English.
    /// </summary>
    List<Sprite> LanguageBtnSprite = new List<Sprite>();

    void Start()
    {
        // Fetched here as well because Unity calls OnEnable before Start when the object first
        // becomes active.
        VRSceneManager = GameObject.Find("VRSceneManager");
    }

    void Update()
    {
    }

    void OnEnable()
    {
        // Every overlay that is active when the menu opens is hidden and its WasOn flag is set, so
        // CloseMainMenu can bring back only the ones that were showing before.
        if (FollowingGuideMenu && FollowingGuideMenu.activeInHierarchy)
        {
            FollowingGuideMenu.SetActive(false);
            FollowingUIWasOn = true;
        }

        if (StatusExplanationUI && StatusExplanationUI.activeInHierarchy)
        {
            StatusExplanationUI.SetActive(false);
            StatusExplanationUIWasOn = true;
        }

        if (QuizUI && QuizUI.activeInHierarchy)
        {
            QuizUI.SetActive(false);
            QuizUIWasOn = true;
        }

        if (StudyStuffUI && StudyStuffUI.activeInHierarchy)
        {
            StudyStuffUI.SetActive(false);
            StudyStuffUIWasOn = true;
        }

        if (TutorialGuideUI && TutorialGuideUI.activeInHierarchy)
        {
            TutorialGuideUI.SetActive(false);
            TutorialGuideUIWasOn = true;
        }

        if (ResponseUI && ResponseUI.activeInHierarchy)
        {
            ResponseUI.SetActive(false);
            ResponseUIWasOn = true;
        }

        if (HomeMenu)
        {
            HomeMenu.SetActive(false);
        }

        if (HideOnMainMenu)
        {
            HideOnMainMenu.SetActive(false);
        }

        // The shared flag stays true for as long as this menu is open; CloseMainMenu clears it
        // again except in the HomeMenu scene and in the two scene-specific cases it handles.
        AppSingleton.Instance.RealMenuOpened = true;

        // Layer 5 is Unity's built-in UI layer; CloseMainMenu puts these objects back on layer 0.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);
        Utility.SetLayerOnAll(EventSystem, 5);

        OptionBtnOpened = false;

        isTutorial = false;
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            isTutorial = true;
        }

        Debug.Log("KindOFScenario = " + AppSingleton.Instance.KindOfScenario);

        // KindOfScenario 2 selects the theory menu and 3 selects the practice menu; any other
        // value, including 0, also falls back to theory.
        if (AppSingleton.Instance.KindOfScenario == 2)
        {
            isTheoryMenu = true;
        }
        else if (AppSingleton.Instance.KindOfScenario == 3)
        {
            isTheoryMenu = false;
        }
        else
        {
            isTheoryMenu = true;
        }

        // Order matters: ArrangeUI indexes into the text and sprite lists, so LoadText and
        // LoadSprite must refill them first.
        LoadText();
        LoadSprite();
        ArrangeUI();

        QuitPanel.SetActive(false);

        SetUpMainMenuPositionAndRotation();

        // Refreshes the finish arrays from saved data before the loops below read them.
        ScenarioPrefManager.ReadScenarioSave();

        if (isTheoryMenu)
        {
            // Children are named by a 1-based scenario number, so i = 0 addresses "SN1_On",
            // "SN1_Off" and "SN1_TitleBtn". A save value of 1 shows the On marker and hides Off;
            // any other value does the reverse. In both cases the title text turns white.
            for (int i = 0; i < ScenarioPrefManager.TheoryScenarioFinishSave.Length; i++)
            {
                if(ScenarioPrefManager.TheoryScenarioFinishSave[i] == 1)
                {
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_On").gameObject.SetActive(true);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_Off").gameObject.SetActive(false);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn").GetComponentInChildren<Text>(true).color = Color.white;
                }
                else
                {
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_On").gameObject.SetActive(false);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_Off").gameObject.SetActive(true);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn").GetComponentInChildren<Text>(true).color = Color.white;
                }
            }
        }
        else
        {
            for (int i = 0; i < ScenarioPrefManager.PracticeScenarioFinishSave.Length; i++)
            {
                if (ScenarioPrefManager.PracticeScenarioFinishSave[i] == 1)
                {
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_On").gameObject.SetActive(true);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_Off").gameObject.SetActive(false);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn").GetComponentInChildren<Text>(true).color = Color.white;
                }
                else
                {
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_On").gameObject.SetActive(false);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_Off").gameObject.SetActive(true);
                    ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn").GetComponentInChildren<Text>(true).color = Color.white;
                }
            }
        }

        DisplayCurrentLocation();

        // Sets time scale to 0 in these four practice scenes while the menu is open; OnDisable
        // restores it to 1 for the same four scenes.
        if (SceneManager.GetActiveScene().name == "Practice_Scenario4" || SceneManager.GetActiveScene().name == "Practice_Scenario6" || SceneManager.GetActiveScene().name == "Practice_Scenario7" || SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            Time.timeScale = 0;
        }

        VRSceneManager = GameObject.Find("VRSceneManager");
        // Highlights the close button only when the tutorial is on step 2. OnDisable checks the
        // same condition to remove the highlight.
        if (SceneManager.GetActiveScene().name == "Tutorial" && VRSceneManager.transform.GetComponent<TutorialManager>().tobeStep == 2)
        {
            CloseBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
        }

        // Each practice scene's manager gets its narration stopped when the menu opens; OnDisable
        // makes the same call when the menu closes.
        if(SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario3")
        {
            VRSceneManager.GetComponent<PracticeScenario3Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            VRSceneManager.GetComponent<PracticeScenario5Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().StopNarration();
        }
    }

    void OnDisable()
    {
        // Runs when CloseMainMenu deactivates the object, and also whenever the object is disabled
        // for any other reason.
        isTutorial = false;

        if(SceneManager.GetActiveScene().name == "Practice_Scenario4" || SceneManager.GetActiveScene().name == "Practice_Scenario6" || SceneManager.GetActiveScene().name == "Practice_Scenario7" || SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            Time.timeScale = 1;
        }

        // Reads VRSceneManager, which OnEnable assigned, so this check expects the menu to have
        // been enabled in this scene first.
        if (SceneManager.GetActiveScene().name == "Tutorial" && VRSceneManager.transform.GetComponent<TutorialManager>().tobeStep == 2)
        {
            CloseBtn.GetComponent<Highlighting2DUI>().UnHighlightColor();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario3")
        {
            VRSceneManager.GetComponent<PracticeScenario3Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            VRSceneManager.GetComponent<PracticeScenario5Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().StopNarration();
        }

        if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().StopNarration();
        }
    }

    void LoadSprite()
    {
        // The lists are cleared before they are filled so that a language switch replaces the old
        // sprites and does not append to them.
        QuitPanelOKBtnSprite.Clear();
        QuitPanelCancelBtnSprite.Clear();
        LanguageBtnSprite.Clear();

        // The Korean sprites load only when the key exists and equals 1; a missing key or any
        // other value gives the English set.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuitPanelOKBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Yes_kr_normal"));
            QuitPanelOKBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Yes_kr_over"));
            QuitPanelCancelBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/No_kr_normal"));
            QuitPanelCancelBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/No_kr_over"));
        }
        else
        {
            QuitPanelOKBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Yes_eng_normal"));
            QuitPanelOKBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Yes_eng_over"));
            QuitPanelCancelBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/No_eng_normal"));
            QuitPanelCancelBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/No_eng_over"));
        }

        // The language button sprites for both languages always load; ArrangeUI picks which pair
        // to show.
        LanguageBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Option_Language_kor_normal"));
        LanguageBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Option_Language_kor_over"));
        LanguageBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Option_Language_eng_normal"));
        LanguageBtnSprite.Add(Resources.Load<Sprite>("MainMenuUI/Option_Language_eng_over"));
    }

    void LoadText()
    {
        // Reads from the Resources/Texts folder under Application.dataPath through the file
        // system, not through Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        ScenarioNameList.Clear();
        MainMenuKindText.Clear();
        QuitPanelText.Clear();

        // Korean files have no suffix and English files end in "_En". After each ReadFile call,
        // TR.resultListString is copied right away, so each list gets the lines of its own file.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("Mainmenu LoadText Kor");
            TR.ReadFile(defaultTextPath + "MainMenu/ScenarioName.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ScenarioNameList.Add(TR.resultListString[i]);
                Debug.Log("ScenarioNameList " + i + " = " + ScenarioNameList[i]);
            }

            TR.ReadFile(defaultTextPath + "MainMenu/MainMenuKind.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                MainMenuKindText.Add(TR.resultListString[i]);
                Debug.Log("MainMenuKindText " + i + " = " + MainMenuKindText[i]);
            }

            TR.ReadFile(defaultTextPath + "MainMenu/QuitPanelText.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuitPanelText.Add(TR.resultListString[i]);
                Debug.Log("QuitPanelText " + i + " = " + QuitPanelText[i]);
            }
        }
        else
        {
            Debug.Log("Mainmenu LoadText Eng");
            TR.ReadFile(defaultTextPath + "MainMenu/ScenarioName_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ScenarioNameList.Add(TR.resultListString[i]);
                Debug.Log("ScenarioNameList " + i + " = " + ScenarioNameList[i]);
            }

            TR.ReadFile(defaultTextPath + "MainMenu/MainMenuKind_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                MainMenuKindText.Add(TR.resultListString[i]);
                Debug.Log("MainMenuKindText " + i + " = " + MainMenuKindText[i]);
            }

            TR.ReadFile(defaultTextPath + "MainMenu/QuitPanelText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                QuitPanelText.Add(TR.resultListString[i]);
                Debug.Log("QuitPanelText " + i + " = " + QuitPanelText[i]);
            }
        }
    }

    void ArrangeUI()
    {
        // Needs at least two entries in MainMenuKindText: index 0 labels the theory menu and index
        // 1 labels the practice menu.
        Debug.Log("MainMenuKindText 0 = " + MainMenuKindText[0] + " 1 = " + MainMenuKindText[1]);

        if (isTheoryMenu)
        {
            Debug.Log("Here 1");

            ScenarioProgressBar.transform.Find("MenuKindButton").GetComponentInChildren<Text>().text = MainMenuKindText[0];
        }
        else
        {
            Debug.Log("Here 2");

            ScenarioProgressBar.transform.Find("MenuKindButton").GetComponentInChildren<Text>().text = MainMenuKindText[1];
        }

        // GetInt returns 0 when the key is missing, so this matches the HasKey check in LoadText
        // and LoadSprite: only an explicit 1 counts as Korean.
        if (PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Toggles the eight title buttons SN1 through SN8. Each has a Korean child "_TitleBtn"
            // and an English child "_TitleBtn_En", and exactly one of the two is shown.
            for (int i = 0; i < 8; i++)
            {
                ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn").gameObject.SetActive(true);
                ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn_En").gameObject.SetActive(false);
            }

            LanguageBtn.GetComponent<Image>().sprite = LanguageBtnSprite[0];

            Sprite LanguageBtnOver = LanguageBtnSprite[1];

            // A new SpriteState sets only the highlighted sprite, so the button's other state
            // sprites are replaced with the struct's defaults.
            SpriteState LanguageBtnOverSprite = new SpriteState();
            LanguageBtnOverSprite.highlightedSprite = LanguageBtnOver;
            LanguageBtn.GetComponent<Button>().spriteState = LanguageBtnOverSprite;
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn").gameObject.SetActive(false);
                ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_TitleBtn_En").gameObject.SetActive(true);
            }

            LanguageBtn.GetComponent<Image>().sprite = LanguageBtnSprite[2];

            Sprite LanguageBtnOver = LanguageBtnSprite[3];

            SpriteState LanguageBtnOverSprite = new SpriteState();
            LanguageBtnOverSprite.highlightedSprite = LanguageBtnOver;
            LanguageBtn.GetComponent<Button>().spriteState = LanguageBtnOverSprite;
        }

        // Needs at least one line in QuitPanelText and two sprites in each quit-button list.
        QuitPanel.transform.Find("Text").GetComponent<Text>().text = QuitPanelText[0];

        QuitPanel.transform.Find("OKButton").GetComponent<Image>().sprite = QuitPanelOKBtnSprite[0];
        Sprite OKBtnOver = QuitPanelOKBtnSprite[1];

        SpriteState OKBtnOverSprite = new SpriteState();
        OKBtnOverSprite.highlightedSprite = OKBtnOver;

        QuitPanel.transform.Find("OKButton").GetComponent<Button>().spriteState = OKBtnOverSprite;

        QuitPanel.transform.Find("CancelButton").GetComponent<Image>().sprite = QuitPanelCancelBtnSprite[0];
        Sprite CancelBtnOver = QuitPanelCancelBtnSprite[1];

        SpriteState CancelBtnOverSprite = new SpriteState();
        CancelBtnOverSprite.highlightedSprite = CancelBtnOver;

        QuitPanel.transform.Find("CancelButton").GetComponent<Button>().spriteState = CancelBtnOverSprite;

        OptionBtnOpened = false;

        LanguageSelectionObj.SetActive(false);

        // In the tutorial the bottom bar shows only the close button; the home, sound, option and
        // quit buttons are hidden.
        if(SceneManager.GetActiveScene().name == "Tutorial")
        {
            BottomMenuContainer.transform.Find("HomeBtn").gameObject.SetActive(false);
            BottomMenuContainer.transform.Find("SoundBtn").gameObject.SetActive(false);
            BottomMenuContainer.transform.Find("OptionBtn").gameObject.SetActive(false);
            BottomMenuContainer.transform.Find("CloseBtn").gameObject.SetActive(true);
            BottomMenuContainer.transform.Find("QuitBtn").gameObject.SetActive(false);
        }
    }

    void SetUpMainMenuPositionAndRotation()
    {
        // Puts the menu distanceFromCamera units along the gaze, then moves it to eye height. With
        // the camera at (0, 1.6, 0) and pitched 45 degrees down, forward is about (0, -0.707,
        // 0.707). That gives (0, -0.17, 1.77), which becomes (0, 1.6, 1.77), so the horizontal
        // distance shrinks as pitch grows.
        this.transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        this.transform.position = new Vector3(this.transform.position.x, EyeCamera.transform.position.y, this.transform.position.z);
        this.transform.LookAt(this.transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        // Builds the rotation from only the camera's y and w components and drops x and z, so the
        // menu keeps the camera's heading but stays upright. This replaces the orientation set by
        // LookAt on the previous line.
        this.transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }

    void DisplayCurrentLocation()
    {
        // Hides every "_Point" marker first, looping over the length of the practice finish array,
        // so at most one marker is visible afterward.
        for (int i = 0; i < ScenarioPrefManager.PracticeScenarioFinishSave.Length; i++)
        {
            ScenarioProgressBar.transform.Find("SN" + (i + 1) + "_Point").gameObject.SetActive(false);
        }

        int Scnum = AppSingleton.Instance.StudyScenarioNum;
        Debug.Log("Scnum = " + Scnum);
        // StudyScenarioNum is 1-based. For example, 3 shows and highlights "SN3_Point", while 0 or
        // a negative value leaves every marker hidden.
        if (Scnum >= 1)
        {
            ScenarioProgressBar.transform.Find("SN" + Scnum + "_Point").gameObject.SetActive(true);
            ScenarioProgressBar.transform.Find("SN" + Scnum + "_Point").gameObject.GetComponent<Highlighting2DUI>().isHighlighting = true;
        }
    }

    public void CloseMainMenu()
    {
        if (HideOnMainMenu)
        {
            HideOnMainMenu.SetActive(true);
        }

        // In the HomeMenu scene the home panel comes back and the menu flag stays true. Here the
        // layers, the pointer canvas and the saved overlays are not restored.
        if (SceneManager.GetActiveScene().name == "HomeMenu")
        {
            if (HomeMenu)
            {
                HomeMenu.SetActive(true);
            }

            AppSingleton.Instance.RealMenuOpened = true;
        }
        else
        {
            AppSingleton.Instance.RealMenuOpened = false;

            // Layer 0 is Unity's Default layer, which undoes the UI-layer switch made in OnEnable.
            Utility.SetLayerOnAll(ControllerLeft, 0);
            Utility.SetLayerOnAll(ControllerRight, 0);
            Utility.SetLayerOnAll(EventSystem, 0);

            if (PointerCanvas)
            {
                PointerCanvas.SetActive(false);
            }

            if (FollowingGuideMenu && FollowingUIWasOn)
            {
                FollowingGuideMenu.SetActive(true);
                FollowingUIWasOn = false;
            }

            if (StatusExplanationUI && StatusExplanationUIWasOn)
            {
                StatusExplanationUI.SetActive(true);
                StatusExplanationUIWasOn = false;

                // In the StudyRoom scene, bringing back the status explanation overlay sets the
                // shared menu flag back to true.
                if (SceneManager.GetActiveScene().name == "StudyRoom")
                {
                    AppSingleton.Instance.RealMenuOpened = true;
                }
            }

            if (QuizUI && QuizUIWasOn)
            {
                QuizUI.SetActive(true);
                QuizUIWasOn = false;

                // In Practice_Scenario2, bringing back the quiz overlay sets the shared menu flag
                // back to true.
                if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
                {
                    AppSingleton.Instance.RealMenuOpened = true;
                }
            }

            if (StudyStuffUI && StudyStuffUIWasOn)
            {
                StudyStuffUI.SetActive(true);
                StudyStuffUIWasOn = false;
            }

            if (TutorialGuideUI && TutorialGuideUIWasOn)
            {
                TutorialGuideUI.SetActive(true);
                TutorialGuideUIWasOn = false;
            }

            if (ResponseUI && ResponseUIWasOn)
            {
                ResponseUI.SetActive(true);
                ResponseUIWasOn = false;
            }

            if (SceneManager.GetActiveScene().name == "Tutorial")
            {
                // Tells the tutorial manager that the menu has been opened and closed.
                VRSceneManager.GetComponent<TutorialManager>().SetOnIsMainMenuOpenedAndClosed();
            }
        }

        // Deactivating the object runs OnDisable, which restores time scale, removes the tutorial
        // highlight and stops narration.
        this.gameObject.SetActive(false);
    }

    public void GoToHomeMenu()
    {
        // Inside HomeMenu this only shows the home panel and deactivates the menu. It does not run
        // CloseMainMenu, so saved overlays and layers are left as they are.
        if (SceneManager.GetActiveScene().name == "HomeMenu")
        {
            if (HomeMenu)
            {
                HomeMenu.SetActive(true);
            }

            this.gameObject.SetActive(false);

            AppSingleton.Instance.RealMenuOpened = true;
        }
        else
        {
            AppSingleton.Instance.RealMenuOpened = false;
            LoadHomeMenuScene2();
        }
    }

    public void SoundOnOff()
    {
        // Toggles the global listener volume: exactly 0 becomes 1, and any other value becomes 0.
        // The button sprites load from the "MenuUI" folder, not "MainMenuUI".
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;

            SoundOnOffBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("MenuUI/Option_Sound_normal");

            Sprite soundImage = Resources.Load<Sprite>("MenuUI/Option_Sound_over");
            SpriteState soundButtonState = new SpriteState();
            soundButtonState.highlightedSprite = soundImage;
            SoundOnOffBtn.GetComponent<Button>().spriteState = soundButtonState;
        }
        else
        {
            AudioListener.volume = 0;

            SoundOnOffBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("MenuUI/Option_SoundOff_normal");

            Sprite soundImage = Resources.Load<Sprite>("MenuUI/Option_SoundOff_over");
            SpriteState soundButtonState = new SpriteState();
            soundButtonState.highlightedSprite = soundImage;
            SoundOnOffBtn.GetComponent<Button>().spriteState = soundButtonState;
        }
    }

    public void LoadScenarioScene(int ScNum)
    {
        // The tutorial blocks scenario loading; isTutorial is set in OnEnable from the scene name.
        if (isTutorial)
            return;

        Debug.Log("LoadScenarioScene - num" + ScNum);

        // The theory menu stores the number and opens the study room. The practice menu routes
        // through SelectedScenarioNum into LoadPracticeScene2.
        if (isTheoryMenu)
        {
            AppSingleton.Instance.StudyScenarioNum = ScNum;
            SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();
        }
        else
        {
            Debug.Log("is Practice Loading");
            SelectedScenarioNum = ScNum;
            LoadPracticeScene2();
        }
    }

    void LoadPracticeScene2()
    {
        string SceneName = string.Empty;
        // Stores the selected number before the scene switch; DisplayCurrentLocation reads this
        // value to mark the current scenario.
        AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;

        Debug.Log("LoadPracticeScene2 Scnum = " + SelectedScenarioNum);

        // Numbers 1 to 8 map to "Practice_Scenario" plus the number, so 5 becomes
        // "Practice_Scenario5". Any other number leaves SceneName as string.Empty.
        switch (SelectedScenarioNum)
        {
            case 1:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 2:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 3:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 4:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 5:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 6:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 7:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 8:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
        }

        Debug.Log("LoadPracticeScene2 SceneName = " + SceneName);

        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToPracticeRoom(SceneName);
    }

    void LoadHomeMenuScene2()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    IEnumerator LoadHomeMenuScene()
    {
        // BeginFade(1) returns the fade duration, and the coroutine waits that long before loading
        // the HomeMenu scene directly through SceneManager.
        float fadeTime = GameObject.Find("VRSceneManager").transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    IEnumerator LoadStudyRoomScene()
    {
        // Waits a fixed 0.1 seconds before loading StudyRoom, with no fade.
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("StudyRoom");
    }

    /// <summary>
    /// Fades out first, then builds the scene name with the same 1-to-8 mapping as
    /// LoadPracticeScene2 and loads it directly through SceneManager instead of LevelSwitch.
    /// </summary>
    IEnumerator LoadPracticeScene()
    {
        float fadeTime = GameObject.Find("VRSceneManager").transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        string SceneName = string.Empty;

        AppSingleton.Instance.StudyScenarioNum = SelectedScenarioNum;

        switch (SelectedScenarioNum)
        {
            case 1:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 2:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 3:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 4:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 5:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 6:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 7:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
            case 8:
                SceneName = "Practice_Scenario" + SelectedScenarioNum;
                break;
        }
        SceneManager.LoadScene(SceneName);
    }

    Sprite GetFinishedBarBtnImageForScenario(int ScNum)
    {
        Sprite retImage = null;

        // Odd scenario numbers get "Top" sprites and even numbers get "Bottom" sprites; numbers
        // outside 1 to 8 return null.
        switch (ScNum)
        {
            case 1:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear01");
                break;
            case 2:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear01");
                break;
            case 3:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear02");
                break;
            case 4:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear02");
                break;
            case 5:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear03");
                break;
            case 6:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear04");
                break;
            case 7:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Clear05");
                break;
            case 8:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Clear05");
                break;
        }
        return retImage;
    }

    Sprite GetNotFinishedBarBtnImageForScenario(int ScNum)
    {
        Sprite retImage = null;

        // Odd numbers load the shared top normal sprite and even numbers the bottom normal sprite;
        // numbers outside 1 to 8 return null.
        switch (ScNum)
        {
            case 1:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
                break;
            case 2:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
                break;
            case 3:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
                break;
            case 4:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
                break;
            case 5:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
                break;
            case 6:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
                break;
            case 7:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioTop_Normal");
                break;
            case 8:
                retImage = Resources.Load<Sprite>("MainMenuUI/ScenarioBottom_Normal");
                break;
        }
        return retImage;
    }

    Color GetBarBtnTextColorForScenario(int ScNum)
    {
        Color BarBtnTextColor = Color.white;

        // Colors are given as 0-255 channel values divided by 255. For example, 198/255f is about
        // 0.776, so scenarios 1 and 2 get (0.776, 1, 0). Scenarios 1 and 2, 3 and 4, and 7 and 8
        // share a color, and numbers outside 1 to 8 stay white.
        switch (ScNum)
        {
            case 1:
                BarBtnTextColor = new Color(198/255f, 1, 0);
                break;
            case 2:
                BarBtnTextColor = new Color(198 / 255f, 1, 0);
                break;
            case 3:
                BarBtnTextColor = new Color(0, 222 / 255f, 1);
                break;
            case 4:
                BarBtnTextColor = new Color(0, 222 / 255f, 1);
                break;
            case 5:
                BarBtnTextColor = new Color(2/255f, 85/255f, 1);
                break;
            case 6:
                BarBtnTextColor = new Color(29/255f, 32/255f, 136/255f);
                break;
            case 7:
                BarBtnTextColor = new Color(100/255f, 19/255f, 201/255f);
                break;
            case 8:
                BarBtnTextColor = new Color(100 / 255f, 19 / 255f, 201 / 255f);
                break;
        }

        return BarBtnTextColor;
    }

    public void OptionBtnClicked()
    {
        // Works as a two-way toggle: a stored 0, or a missing key since GetInt defaults to 0,
        // switches to Korean, and any other value switches to English.
        if(PlayerPrefs.GetInt("isKorean") == 0)
        {
            KoreanBtnClicked();
        }
        else
        {
            EnglishBtnClicked();
        }
    }

    public void KoreanBtnClicked()
    {
        // The preference is written before the reload, because LoadText, LoadSprite and ArrangeUI
        // all read "isKorean" to choose their resources.
        PlayerPrefs.SetInt("isKorean", 1);
        LoadText();
        LoadSprite();
        ArrangeUI();

        SendLangChangeMsgToSceneManager(0);

        // The menu flag is set back to true after the scene manager is told about the language
        // change.
        AppSingleton.Instance.RealMenuOpened = true;

        LanguageSelectionObj.SetActive(false);
    }

    public void EnglishBtnClicked()
    {
        // Mirrors KoreanBtnClicked with the value 0, which every language check here treats as
        // English.
        PlayerPrefs.SetInt("isKorean", 0);
        LoadText();
        LoadSprite();
        ArrangeUI();

        SendLangChangeMsgToSceneManager(1);

        AppSingleton.Instance.RealMenuOpened = true;

        LanguageSelectionObj.SetActive(false);
    }

    void SendLangChangeMsgToSceneManager(int langNum)
    {
        // Sends the language change to the VRSceneManager component that matches the active scene
        // name; scenes not listed here receive nothing.
        if (SceneManager.GetActiveScene().name == "HomeMenu")
        {
            VRSceneManager.GetComponent<MainMenuSceneManager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "StudyRoom")
        {
            VRSceneManager.GetComponent<StudyRoomSceneManager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            VRSceneManager.GetComponent<TutorialManager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario3")
        {
            VRSceneManager.GetComponent<PracticeScenario3Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            VRSceneManager.GetComponent<PracticeScenario5Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().ChangeLanguage();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().ChangeLanguage();
        }
    }

    public void QuitBtnClicked()
    {
        // Each press flips the panel's visibility. OnEnable always starts the panel hidden.
        if (QuitPanel.activeInHierarchy == false)
        {
            QuitPanel.SetActive(true);
        }
        else
        {
            QuitPanel.SetActive(false);
        }
    }

    public void QuitPanelCancelBtnClicked()
    {
        QuitPanel.SetActive(false);
    }

    public void QuitVR()
    {
        // Application.Quit ends a built player; in the Unity editor the call has no effect.
        Application.Quit();
    }
}
