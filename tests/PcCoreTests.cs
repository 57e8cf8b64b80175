// The PC core: HomeMenu_PC's map and the top menu of the PC scenes, built as their scenes hold them,
// plus the rules they rest on (step CSV parsing, step bounds, the scenario save files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PcCoreTests
{
    /// <summary>
    /// Folder under the project's Resources that holds the step CSVs and the scenario save files;
    /// WriteSteps and the save checks both build their paths on it.
    /// </summary>
    static string Texts => Application.dataPath + "/Resources/Texts/";
    /// <summary>
    /// Read only after Host.Frames has run, so a scene load that a button started has had time to
    /// replace the active scene.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The same four names serve the sound, full-screen and language buttons, so an asserted sprite
    /// name such as "A_on" or "A_off" shows which state a button now displays.
    /// </summary>
    static readonly string[] Paths = { "A_on", "A_on_over", "A_off", "A_off_over" };

    /// <summary>
    /// Handles the tests use after Build returns; Btn looks a top-menu button up by its object name
    /// in Top.TopBtns, so the name must match one that Build creates.
    /// </summary>
    class PcScene
    {
        public Manager Manager; public GUIManager_PC Gui; public TopMenuGUIManager Top; public GameObject Map, Bar, Info, Alert;
        public TutorialFHT Step; public Button Tutorial;
        public Button Btn(string name) { return Top.TopBtns[name]; }
    }

    /// <summary>An active child with an Image and the extra components.</summary>
    static GameObject Ui(string name, GameObject parent, params Type[] extra) { return Host.Child(name, parent, new[] { typeof(Image) }.Concat(extra).ToArray()); }

    /// <summary>
    /// Adds a Text child named "Text" under parent, the label shape that each button and frame
    /// built here gets.
    /// </summary>
    static Text Label(GameObject parent) { return PcPracticeScene.Txt("Text", parent); }

    /// <summary>
    /// A PC scene: HomeMenu_PC (MAIN, PC_MainManager and MainGUIManager) or a practice scene (TRAINING, the base
    /// Manager and GUIManager_PC with the step CSV the test writes, a TutorialFHT step frame and the character).
    /// </summary>
    static PcScene Build(Level level)
    {
        // MAIN builds the home menu; every other level builds the practice-scene layout.
        bool home = level == Level.MAIN;
        // The scene name given here is the one Scene reports until a button loads another.
        Host.Reset(home ? "HomeMenu_PC" : "Practice_Scenario1_PC");
        var s = new PcScene();
        var roots = new List<GameObject>();

        // Level manager for scenario 0, left inactive like every root until all fields are set.
        roots.Add(PcPracticeScene.LevelManager(level, 0));
        roots.Add(Host.Make("BGMusicManager", null, typeof(BGMusicM), typeof(AudioSource)));

        // The manager type depends on the scene, but s.Manager keeps it as the base Manager so
        // shared checks can read stepCount; home code casts it back to PC_MainManager.
        var gm = Host.Make("[GameManager]", null, home ? typeof(PC_MainManager) : typeof(Manager), typeof(AudioSource));
        s.Manager = gm.GetComponent<Manager>();
        // Given an empty list while the object is still inactive.
        s.Manager.HasAudioSources = new List<AudioSource>();
        roots.Add(gm);

        // Practice scenes also get a cursor manager whose two pause rings are one image, and a
        // character carrying the camera tagged MainCamera.
        if (!home)
        {
            var cursor = gm.AddComponent<CursorManager>();
            var fpUi = Host.Make("FirstPersonUI");
            var ring = Ui("Cursor", fpUi).GetComponent<Image>();
            cursor.pauseRing1 = cursor.pauseRing2 = ring;
            roots.Add(fpUi);
            var pc = PcPracticeScene.PcCharacter();
            var cam = Host.Make("Camera", pc, typeof(Camera));
            cam.tag = "MainCamera";
            // The camera is set active on its own, while its character root waits for the
            // activation at the end.
            cam.SetActive(true);
            roots.Add(pc);
        }

        // As with the manager, s.Gui holds the base GUIManager_PC; home casts it to MainGUIManager
        // to hand over the tutorial button.
        var gui = Host.Make("[GUIManager]", null, home ? typeof(MainGUIManager) : typeof(GUIManager_PC));
        s.Gui = gui.GetComponent<GUIManager_PC>();
        if (home)
        {
            s.Gui.CommonTextPath = "CommonAlert.csv";
            s.Tutorial = Ui("Tutorial Button", gui, typeof(Button), typeof(Highlighting2DUI), typeof(MainMenuButton)).GetComponent<Button>();
            // The tutorial button selects the TUTO level; the home-menu test expects Tutorial_PC
            // after clicking it.
            s.Tutorial.GetComponent<MainMenuButton>().SelectLevel = Level.TUTO;
            ((MainGUIManager)s.Gui).TutorialBtn = s.Tutorial;
        }
        else
        {
            // Paths are relative to Texts; the practice scene reads the step and object CSVs that
            // WriteSteps writes.
            s.Gui.MainTextPath = "PcCoreTest/Steps.csv";
            s.Gui.CommonTextPath = "Tutorial/CommonAlert.csv";
            s.Gui.ObjectDataPath = "PcCoreTest/Objects.csv";
        }
        roots.Add(gui);

        // The scenario map, inactive under [GUIManager]: the bar holds SN1..SN8 marks, titles and location points.
        s.Map = Host.Make("[MainMenu]", gui, typeof(MainMenuManager_PC));
        s.Bar = Ui("ScenarioProgressBar", s.Map);
        Label(Ui("MenuKindButton", s.Bar));
        // Eight scenarios, each with on and off marks, a location point and a Korean and an
        // English title button; the home test expects only one of each title pair active, for
        // example SN3_TitleBtn_En shown and SN3_TitleBtn hidden.
        for (int i = 1; i <= 8; i++)
        {
            Ui("SN" + i + "_On", s.Bar);
            Ui("SN" + i + "_Off", s.Bar);
            Ui("SN" + i + "_Point", s.Bar, typeof(Highlighting2DUI));
            Label(Ui("SN" + i + "_TitleBtn", s.Bar, typeof(Button), typeof(MainMenuBtn_PC)));
            Label(Ui("SN" + i + "_TitleBtn_En", s.Bar, typeof(Button), typeof(MainMenuBtn_PC)));
        }
        // The map manager gets its bar here, and on the home menu PC_MainManager gets the map so
        // TraingButton and TheoryButton can open it.
        s.Map.GetComponent<MainMenuManager_PC>().ScenarioProgressBar = s.Bar;
        if (home) ((PC_MainManager)s.Manager).mainMenuManager_PC = s.Map.GetComponent<MainMenuManager_PC>();

        var frames = Host.Make("Frames");
        // FHTIP acts as the confirm dialog; it becomes the top menu's AlertFrame, so Home and Exit
        // ask before acting.
        s.Alert = Host.Make("FHTIP", frames, typeof(FHTIPFrame));
        var alert = s.Alert.GetComponent<FHTIPFrame>();
        alert.Frame = Frame.FHTIP;
        alert.text = Label(s.Alert);
        alert.YesButton = Ui("Yes", s.Alert, typeof(Button)).GetComponent<Button>();
        alert.NoButton = Ui("No", s.Alert, typeof(Button)).GetComponent<Button>();
        if (!home)
        {
            // Only practice scenes have the FHT step frame; its text shows the current step and
            // Confirm moves to the next.
            s.Step = Ui("FHT", frames, typeof(TutorialFHT)).GetComponent<TutorialFHT>();
            s.Step.Frame = Frame.FHT;
            s.Step.text = Label(s.Step.gameObject);
            s.Step.HeadTextImg = Ui("Head", s.Step.gameObject).GetComponent<Image>();
            s.Step.StartButton = Ui("Start", s.Step.gameObject, typeof(Button)).GetComponent<Button>();
            s.Step.ConfirmButton = Ui("Confirm", s.Step.gameObject, typeof(Button)).GetComponent<Button>();
        }
        roots.Add(frames);

        var group = Host.Make("FrameGroup");
        s.Info = Host.Make("InfomationPanel", group, typeof(Image), typeof(TopInfomationManager));
        // The panel's own Image is the one whose sprite Help sets, which the test expects to be
        // "PC_Info".
        s.Info.GetComponent<TopInfomationManager>().image = s.Info.GetComponent<Image>();
        roots.Add(group);

        var topGo = Host.Make("TopButtonGroup", null, typeof(TopMenuGUIManager));
        s.Top = topGo.GetComponent<TopMenuGUIManager>();
        s.Top.AlertFrame = alert;
        // Each button gets its own list built from Paths, so no two share one list instance.
        s.Top.SoundOnOffPath = new List<string>(Paths);
        s.Top.FullScreenOnOffPath = new List<string>(Paths);
        s.Top.KR_EN_Path = new List<string>(Paths);
        s.Top.SoundOnOffBtn = Ui("Sound Button", topGo, typeof(Button)).GetComponent<Button>();
        foreach (var n in new[] { "Full Button", "Option Button", "LoadMap Button", "Help Button" }) Ui(n, topGo, typeof(Button));
        // The Func value decides the alert text and what Yes does: HOME loads the home menu, CLOSE
        // asks the application to quit.
        Ui("Home Button", topGo, typeof(Button), typeof(AlertButton)).GetComponent<AlertButton>().Func = TopButtonFunc.HOME;
        Ui("Exit Button", topGo, typeof(Button), typeof(AlertButton)).GetComponent<AlertButton>().Func = TopButtonFunc.CLOSE;
        roots.Add(topGo);

        // All roots are activated together only after every field is set, then 0.3 s of frames run
        // so startup code reads the CSVs before any check.
        foreach (var r in roots) r.SetActive(true);
        Host.Frames(0.3f);
        return s;
    }

    /// <summary>
    /// Row 1 shows the format: the line starting with ';' is a header and is not counted, '^' in a
    /// text is shown as ", ", and the verbatim \n stays a literal backslash-n in the file that the
    /// frame shows as a line break; "UP" and "1|2.5|0" parse to ArrowDirection.UP and Vector3(1,
    /// 2.5, 0). Row 2 leaves the arrow empty, which parses as NONE.
    /// </summary>
    static void WriteSteps()
    {
        Directory.CreateDirectory(Texts + "PcCoreTest");
        File.WriteAllText(Texts + "PcCoreTest/Steps.csv",
            "; number,frame,KR,EN,content,arrow,position\n" +
            @"1,FHT,첫 단계^ 시작\n둘째 줄,First step^ start\nsecond line,,UP,1|2.5|0" + "\n" +
            "2,FHT,마지막,Last,,,\n");
        File.WriteAllText(Texts + "PcCoreTest/Objects.csv", "1,Cube,큐브,Cube\n");
    }

    /// <summary>
    /// Checks the child's own activeSelf flag, not whether the map is visible, and throws if no
    /// child has that name.
    /// </summary>
    static bool On(PcScene s, string child) { return s.Bar.transform.Find(child).gameObject.activeSelf; }

    [Fact]
    public void HomeMenuMapLoadsScenarioScenes()
    {
        // Saves as finished scenarios leave them: theory 1 and practice 3 done.
        ScenarioPrefManager.ID = "pccore";
        // Each save holds eight lines, one per scenario, with "1" for a finished one.
        File.WriteAllLines(Texts + "ScenarioSave/pccore_Theory.txt", new[] { "1", "0", "0", "0", "0", "0", "0", "0" });
        File.WriteAllLines(Texts + "ScenarioSave/pccore_Practice.txt", new[] { "0", "0", "1", "0", "0", "0", "0", "0" });
        try
        {
            var s = Build(Level.MAIN);
            var main = (PC_MainManager)s.Manager;
            // On the home menu the Home button is not interactable.
            Assert.False(s.Btn("Home Button").interactable);

            // The practice map marks only SN3 as on, matching the practice save, and shows the
            // English titles here.
            main.TraingButton();
            Assert.True(s.Map.activeSelf);
            Assert.Equal("Practice", s.Bar.transform.Find("MenuKindButton").GetComponentInChildren<Text>().text);
            Assert.True(On(s, "SN3_On") && !On(s, "SN3_Off") && !On(s, "SN1_On") && On(s, "SN3_TitleBtn_En") && !On(s, "SN3_TitleBtn"));
            s.Map.GetComponent<MainMenuManager_PC>().Quit();
            Assert.False(s.Map.activeSelf);

            main.TheoryButton();
            Assert.Equal("Theory", s.Bar.transform.Find("MenuKindButton").GetComponentInChildren<Text>().text);
            Assert.True(On(s, "SN1_On") && !On(s, "SN3_On"));
            // Dropping earlier messages lets Assert.Single count only the loads started by this
            // click.
            Debug.ClearLogs();
            s.Bar.transform.Find("SN2_TitleBtn_En").GetComponent<Button>().onClick.Invoke();
            Assert.Single(Debug.logs, l => l.StartsWith("LoadScenarioScene"));   // the map opened twice loads once
            Host.Frames(0.1f);
            Assert.Equal("StudyRoom_PC", Scene);
            // The theory title for scenario 2 loads StudyRoom_PC and passes the number 2 on
            // through AppSingleton.
            Assert.Equal(2, AppSingleton.Instance.StudyScenarioNum);

            // Each load replaces the scene, so the home menu is built again before the next button
            // is checked.
            s = Build(Level.MAIN);
            ((PC_MainManager)s.Manager).TraingButton();
            s.Bar.transform.Find("SN3_TitleBtn_En").GetComponent<Button>().onClick.Invoke();
            Host.Frames(0.1f);
            Assert.Equal("Practice_Scenario3_PC", Scene);
            Assert.Equal(Level.TRAINING, LevelManager.Instance.level);

            s = Build(Level.MAIN);
            s.Tutorial.onClick.Invoke();
            Host.Frames(0.1f);
            Assert.Equal("Tutorial_PC", Scene);
        }
        finally { ScenarioPrefManager.ID = "tempID"; }
    }

    [Fact]
    public void TopMenuButtonsInAPracticeScene()
    {
        WriteSteps();
        var s = Build(Level.TRAINING);
        var info = s.Info.GetComponent<TopInfomationManager>();
        // At start the step text is English, with '^' shown as ", " and the literal \n turned into
        // a line break.
        Assert.Equal("First step, start\nsecond line", s.Step.text.text);

        // Sound toggles the global volume to 0 with the "A_off" sprite, then back to 1.
        s.Top.SoundOnOffButton();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("A_off", s.Top.SoundOnOffBtn.image.sprite.name);
        s.Top.SoundOnOffButton();
        Assert.Equal(1f, AudioListener.volume);

        // Starting full screen makes the button switch to windowed; holding Alt and then Return
        // for 0.3 s switches back, and the sprite follows each change.
        Screen.fullScreen = true;
        s.Top.FullscreenButton();
        Host.Frames(0.05f);
        Assert.False(Screen.fullScreen);
        Assert.Equal("A_off", s.Btn("Full Button").image.sprite.name);
        Input.SetKey(KeyCode.LeftAlt, true);
        Host.Frames(0.05f);
        Input.SetKey(KeyCode.Return, true);
        Host.Frames(0.3f);
        Input.SetKey(KeyCode.Return, false);
        Input.SetKey(KeyCode.LeftAlt, false);
        Assert.True(Screen.fullScreen);
        Assert.Equal("A_on", s.Btn("Full Button").image.sprite.name);

        // Switching language stores isKorean as 1, reloads the step text in Korean and sets the
        // Option button sprite to "A_on".
        s.Top.KR_EN_Key();
        Assert.Equal(1, PlayerPrefs.GetInt("isKorean"));
        Assert.Equal("첫 단계, 시작\n둘째 줄", s.Step.text.text);
        Assert.Equal("A_on", s.Btn("Option Button").image.sprite.name);

        // Help opens the panel and pauses time, a second press closes it and resumes, and a third
        // opens it again for the panel's own close button to shut.
        s.Top.HelpButton();
        Assert.True(s.Info.activeSelf && Time.timeScale == 0);
        Assert.Equal("PC_Info", info.image.sprite.name);
        s.Top.HelpButton();
        Assert.Equal(1f, Time.timeScale);
        s.Top.HelpButton();
        info.OnCloseButton();
        Assert.True(!s.Info.activeSelf && Time.timeScale == 1);

        // Loading the map pauses time and labels the kind in Korean, since the language was
        // switched above; Quit resumes.
        s.Top.LoadMapButton();
        Assert.True(s.Map.activeSelf && Time.timeScale == 0);
        Assert.Equal("실습 훈련", s.Bar.transform.Find("MenuKindButton").GetComponentInChildren<Text>().text);
        s.Map.GetComponent<MainMenuManager_PC>().Quit();
        Assert.True(!s.Map.activeSelf && Time.timeScale == 1);

        var alert = s.Alert.GetComponent<FHTIPFrame>();
        // Home shows the alert and pauses; No closes it and resumes, while Yes loads HomeMenu_PC
        // with time running again.
        s.Btn("Home Button").onClick.Invoke();
        Assert.True(s.Alert.activeSelf && Time.timeScale == 0);
        Assert.Equal("실습을 그만두고\n홈 메뉴로 갈까요?", alert.text.text);
        alert.NoButtonClick();
        Assert.True(!s.Alert.activeSelf && Time.timeScale == 1);
        s.Btn("Home Button").onClick.Invoke();
        alert.YesButtonClick();
        Host.Frames(0.1f);
        Assert.Equal("HomeMenu_PC", Scene);
        Assert.Equal(1f, Time.timeScale);

        // On the home menu the Exit button asks, and yes asks the application to quit.
        s = Build(Level.MAIN);
        s.Btn("Exit Button").onClick.Invoke();
        Assert.Equal("Quit the program?", s.Alert.GetComponent<FHTIPFrame>().text.text);
        s.Alert.GetComponent<FHTIPFrame>().YesButtonClick();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StepCsvParsingAndStepBounds()
    {
        WriteSteps();
        var s = Build(Level.TRAINING);
        // The parsed rows are read from a private field; two rows and EndStepCount 2 show the
        // header line was skipped.
        var rows = Host.Get<List<CsvReaderContent>>(s.Gui, "MainCsvReaderDatas");
        Assert.Equal(2, rows.Count);
        Assert.Equal(2, s.Manager.EndStepCount);
        Assert.Equal(Frame.FHT, rows[0].Frame);
        Assert.Equal(@"First step, start\nsecond line", rows[0].En_Text);
        Assert.Equal(ArrowDirection.UP, rows[0].arrowDirection);
        Assert.Equal(new Vector3(1f, 2.5f, 0f), rows[0].arrowPostion);
        Assert.Equal(ArrowDirection.NONE, rows[1].arrowDirection);
        // The common alert CSV gives 8 rows, and calling Init again keeps 8, so a second init does
        // not append duplicates.
        Assert.Equal(8, s.Gui.CommonCsvReaderDatas.Count);
        Assert.Contains(s.Gui.CommonCsvReaderDatas, c => c.Level == Level.THEORY && c.Content == TopButtonFunc.CLOSE);
        s.Gui.Init();
        Assert.Equal(8, s.Gui.CommonCsvReaderDatas.Count);

        // PreStep on the first step leaves stepCount at 0; Confirm moves to 1 and shows "Last",
        // and Confirm on the last step requests quit instead of going further.
        s.Manager.PreStep();
        Assert.Equal(0, s.Manager.stepCount);
        s.Step.ConfirmButton.onClick.Invoke();
        Assert.Equal(1, s.Manager.stepCount);
        Assert.Equal("Last", s.Step.text.text);
        Assert.False(Application.quitRequested);
        s.Step.ConfirmButton.onClick.Invoke();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ScenarioSaveRoundTrip()
    {
        try
        {
            // The ID picks the file names, as "pccore" did for pccore_Theory.txt and
            // pccore_Practice.txt above.
            ScenarioPrefManager.ID = "pccore-save";
            ScenarioPrefManager.TheoryScenarioFinishSave = new[] { 1, 0, 0, 0, 0, 0, 0, 1 };
            ScenarioPrefManager.PracticeScenarioFinishSave = new[] { 0, 1, 0, 0, 0, 0, 0, 0 };
            ScenarioPrefManager.WriteScenarioSave();
            // Zeroing both arrays before the read shows the asserted values came from the files.
            ScenarioPrefManager.TheoryScenarioFinishSave = new int[8];
            ScenarioPrefManager.PracticeScenarioFinishSave = new int[8];
            ScenarioPrefManager.ReadScenarioSave();
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 1 }, ScenarioPrefManager.TheoryScenarioFinishSave);
            Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 0 }, ScenarioPrefManager.PracticeScenarioFinishSave);

            // For an ID with no saves, reading gives all zeros and creates the practice file.
            ScenarioPrefManager.ID = "nobody";
            ScenarioPrefManager.ReadScenarioSave();
            Assert.Equal(new int[8], ScenarioPrefManager.TheoryScenarioFinishSave);
            Assert.Equal(new int[8], ScenarioPrefManager.PracticeScenarioFinishSave);
            Assert.True(File.Exists(Application.dataPath + "/Resources/Texts/ScenarioSave/nobody_Practice.txt"));
        }
        finally
        {
            // Files made for "nobody" are removed and the ID restored to "tempID" even when an
            // assertion fails.
            foreach (var k in new[] { "Theory", "Practice" }) File.Delete(Application.dataPath + "/Resources/Texts/ScenarioSave/nobody_" + k + ".txt");
            ScenarioPrefManager.ID = "tempID";
        }
    }
}
