// The VR variant: HomeMenu, the in-scene main menu, StudyRoom and Tutorial, with the host
// doing what the controllers would through the VRTK stand-in.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRTK;
using VRTK.Examples;
using Xunit;
using static VrScene;

public class VrBaseTests
{
    /// <summary>
    /// Holds every object Build creates so the tests, BuildStudyRoom and Home can reach them; M is
    /// the MainMenuManager component on Menu, kept so the tests can call menu actions without
    /// looking it up again.
    /// </summary>
    class Rig { public GameObject Root, Left, Right, CameraRig, Eye, Bgm, Load, Menu; public MainMenuManager M; }

    /// <summary>
    /// Every button gets Image and Button first, then any extra component types; callers pass
    /// Highlighting2DUI for the buttons whose highlighting a test asserts, such as CloseBtn.
    /// </summary>
    static GameObject Btn(string n, GameObject p, params Type[] more) { var g = C(n, p, typeof(Image), typeof(Button)); foreach (var t in more) g.AddComponent(t); return g; }
    /// <summary>
    /// Transform.Find takes a slash-separated path relative to g, so "SN1_On" finds a direct child
    /// and "MenuKindButton/Text" finds a grandchild; it returns null when nothing matches, and Txt
    /// then throws NullReferenceException.
    /// </summary>
    static Transform F(GameObject g, string path) { return g.transform.Find(path); }
    static string Txt(GameObject g, string path) { return F(g, path).GetComponent<Text>().text; }
    static string Scene() { return SceneManager.GetActiveScene().name; }
    static string Line(string file, int i) { return File.ReadAllLines(Application.dataPath + "/Resources/Texts/" + file + ".txt")[i].Trim(); }

    /// <summary>The parts every VR scene shares: rig, controllers, level switch, music, main menu; VRSceneManager left inactive.</summary>
    static Rig Build(string scene, int isKorean, int kind, int scenario)
    {
        Host.Reset(scene);
        // A negative isKorean leaves the stored language untouched; Home passes -1 so the HomeMenu
        // test can check what startup itself leaves stored.
        if (isKorean >= 0) PlayerPrefs.SetInt("isKorean", isKorean);
        var app = AppSingleton.Instance;
        // These singleton values are written before any scene manager is activated, and every test
        // starts with FirstTimeExecute and RealMenuOpened false.
        app.KindOfScenario = kind; app.StudyScenarioNum = scenario; app.FirstTimeExecute = false; app.RealMenuOpened = false;
        var r = new Rig();
        r.CameraRig = C("[CameraRig]", null, typeof(VRTK_BasicTeleport));
        r.Eye = C("Camera (eye)", r.CameraRig);
        // Both controllers get the same component set, so either hand can touch, grab, use and
        // point; carrying both pointer renderers lets ViveController switch the pointer between
        // the straight and bezier renderers.
        var hand = new[] { typeof(VRTK_ControllerEvents), typeof(VRTK_InteractTouch), typeof(VRTK_InteractGrab), typeof(VRTK_InteractUse),
            typeof(VRTK_Pointer), typeof(VRTK_BezierPointerRenderer), typeof(VRTK_StraightPointerRenderer) };
        r.Left = C("Controller (left)", r.CameraRig, hand);
        r.Right = C("Controller (right)", r.CameraRig, hand);
        C("EventSystem", null);
        r.Load = C("SteamVR_LoadLevel", null, typeof(SteamVR_LoadLevel), typeof(LevelSwitch));
        r.Bgm = C("BGMusicManager", null, typeof(AudioSource), typeof(BGMusicM));
        // Each scene test adds its own manager to this root and activates it only after the
        // manager's fields are wired.
        r.Root = Host.Make("VRSceneManager", null, typeof(AudioSource), typeof(TextReader));

        // The menu carries its own TextReader, which becomes m.TR at the end, separate from the
        // root's reader.
        r.Menu = Host.Make("MainMenu", null, typeof(TextReader), typeof(MainMenuManager));
        var m = r.M = Of<MainMenuManager>(r.Menu);
        var bar = m.ScenarioProgressBar = C("ScenarioProgressBar", r.Menu);
        C("Text", C("MenuKindButton", bar), typeof(Text));
        // Each of the eight scenario slots gets On and Off markers, a Korean and an English title
        // button, and a highlightable point; tests read e.g. SN1_On, SN2_Off and SN2_Point to see
        // which scenarios are marked done and which one is current.
        for (int i = 1; i <= 8; i++)
        {
            C("SN" + i + "_On", bar); C("SN" + i + "_Off", bar); C("SN" + i + "_TitleBtn_En", bar);
            C("Text", C("SN" + i + "_TitleBtn", bar), typeof(Text));
            C("SN" + i + "_Point", bar, typeof(Image), typeof(Highlighting2DUI));
        }
        var bottom = m.BottomMenuContainer = C("BottomMenuContainer", r.Menu);
        Btn("HomeBtn", bottom); Btn("OptionBtn", bottom); Btn("QuitBtn", bottom);
        m.SoundOnOffBtn = Btn("SoundBtn", bottom);
        m.CloseBtn = Btn("CloseBtn", bottom, typeof(Highlighting2DUI));
        m.QuitPanel = C("QuitPanel", r.Menu);
        C("Text", m.QuitPanel, typeof(Text)); Btn("OKButton", m.QuitPanel); Btn("CancelButton", m.QuitPanel);
        m.LanguageBtn = Btn("LanguageBtn", r.Menu);
        m.LanguageSelectionObj = C("LanguageSelection", r.Menu);
        // GameObject.Find looks the EventSystem up by name, so it only resolves because that
        // object was created earlier in Build.
        m.ControllerLeft = r.Left; m.ControllerRight = r.Right; m.EventSystem = GameObject.Find("EventSystem");
        m.SteamVRLoadLevel = r.Load; m.EyeCamera = r.Eye; m.TR = Of<TextReader>(r.Menu);
        return r;
    }

    /// <summary>
    /// Adds StudyRoomSceneManager to the rig's root and wires it and the StudyBookManager panel to
    /// the rig's objects; the root is not activated here, so callers either activate it or call the
    /// managers directly.
    /// </summary>
    static StudyRoomSceneManager BuildStudyRoom(Rig r)
    {
        var s = Host.Add<StudyRoomSceneManager>(r.Root);
        s.BGMusicManager = r.Bgm; s.TR = Of<TextReader>(r.Root); s.EyeCamera = r.Eye; s.CameraRig = r.CameraRig;
        s.ControllerLeft = r.Left; s.ControllerRight = r.Right; s.MainMenuUI = r.Menu;
        // The objective panel has a text, a background and an OK button; the study room test
        // expects it to appear some time after start and to hide on ObjectiveOKBtnPressed.
        s.InstructObjective = Host.Make("InstructObjective");
        s.ObjectiveTextObj = C("Text", s.InstructObjective, typeof(Text));
        s.ObjectiveBGObj = C("BG", s.InstructObjective, typeof(Image));
        s.ObjectiveOKBtnObj = Btn("OKBtn", s.InstructObjective);
        s.HideOnStudyUI = C("HideOnStudyUI", null);
        s.ToolTipCollection = C("ToolTips", null);
        // Creates one tooltip per scenario book, Scenario1Study to Scenario8Study, under
        // ToolTipCollection, which the study room test hands to its book as Tooltips.
        for (int i = 1; i <= 8; i++) C("Scenario" + i + "Study", s.ToolTipCollection, typeof(VRTK_ObjectTooltip));

        var book = s.StudyContent = Host.Make("StudyContent", null, typeof(StudyBookManager));
        var b = Of<StudyBookManager>(book);
        b.EyeCamera = r.Eye; b.ControllerLeft = r.Left; b.ControllerRight = r.Right; b.MainMenuUI = r.Menu;
        // The book is given the root; the narration clip the test checks is then read from the
        // root's AudioSource.
        b.HideWhenMenuOpened = s.HideOnStudyUI; b.VRSceneManager = r.Root; b.SteamVRLoadLevel = r.Load;
        b.PointerCanvas = C("PointerCanvas", null);
        b.Page = C("Page", book, typeof(Image)); b.PageNum = C("PageNum", book, typeof(Text));
        b.BtnContainer = C("Buttons", book, typeof(HorizontalLayoutGroup));
        b.PrevPageBtn = Btn("Prev", b.BtnContainer); b.NextPageBtn = Btn("Next", b.BtnContainer); b.FirstPageBtn = Btn("First", b.BtnContainer);
        return s;
    }

    /// <summary>
    /// Builds a fresh HomeMenu rig, adds MainMenuSceneManager, activates the root and runs one
    /// second of frames before returning the main menu object; the HomeMenu test calls it again
    /// before each scene change to start from a clean state.
    /// </summary>
    static GameObject Home(out MainMenuSceneManager s)
    {
        var r = Build("HomeMenu", -1, 0, 0);
        s = Host.Add<MainMenuSceneManager>(r.Root);
        var curved = Host.Make("CurvedUICanvas");
        s.BGMusicManager = r.Bgm; s.CurvedUICanvas = curved; s.CameraRig = r.CameraRig; s.ControllerLeft = r.Left; s.ControllerRight = r.Right;
        // Both VR cameras are the same eye object, so whichever camera the manager uses, it is the
        // rig's eye.
        s.VRNormalCamera = r.Eye; s.VRUICamera = r.Eye; s.DesiredPos = C("DesiredPos", null).transform;
        s.TutorialBtn = C("TutorialBtn", curved, typeof(Image), typeof(Highlighting2DUI));
        // Setting r.M.HomeMenu to the curved canvas is what lets CloseMainMenu bring that canvas
        // back, as the test asserts.
        s.MainMenuCanvas = r.Menu; s.SteamVR_LoadLevel = r.Load; r.M.HomeMenu = curved;
        r.Root.SetActive(true);
        // One second of frames lets Start and the first updates run, so the tutorial button is
        // already blinking when the assertions run.
        Host.Frames(1f);
        return r.Menu;
    }

    [Fact]
    public void HomeMenu_FirstLaunchBlinksTutorial_ButtonsOpenMenusAndLoadScenes()
    {
        MainMenuSceneManager s;
        var menu = Home(out s);
        // Home passes -1, so Build wrote no language here and the stored 1 is what reset and
        // HomeMenu startup leave.
        Assert.Equal(1, PlayerPrefs.GetInt("isKorean"));
        Assert.True(s.CurvedUICanvas.activeSelf);
        Assert.True(Of<Highlighting2DUI>(s.TutorialBtn).isHighlighting);
        // The blink is observed as the button image colour moving away from white.
        Assert.NotEqual(Color.white, Of<Image>(s.TutorialBtn).color);

        s.ShowTheoryMainMenu();
        Assert.True(menu.activeSelf && !s.CurvedUICanvas.activeSelf);
        Assert.Equal(Line("MainMenu/MainMenuKind", 0), Txt(menu, "ScenarioProgressBar/MenuKindButton/Text"));
        Of<MainMenuManager>(menu).CloseMainMenu();
        Assert.True(s.CurvedUICanvas.activeSelf && !menu.activeSelf);
        s.ShowPracticeMainMenu();
        Assert.Equal(Line("MainMenu/MainMenuKind", 1), Txt(menu, "ScenarioProgressBar/MenuKindButton/Text"));
        // Frames of 0.1 s let the scene load finish, after which the active scene is
        // Practice_Scenario4 and StudyScenarioNum holds 4.
        Of<MainMenuManager>(menu).LoadScenarioScene(4);
        Host.Frames(0.1f);
        Assert.Equal("Practice_Scenario4", Scene());
        Assert.Equal(4, AppSingleton.Instance.StudyScenarioNum);

        Home(out s);
        s.GoToStudyRoomScene();
        Host.Frames(0.1f);
        Assert.Equal("StudyRoom", Scene());

        Home(out s);
        s.GoToTutorial();
        // GoToTutorial stops the blink and clears FirstTimeExecute at once, before any frame runs;
        // the scene change only shows after frames.
        Assert.False(Of<Highlighting2DUI>(s.TutorialBtn).isHighlighting || AppSingleton.Instance.FirstTimeExecute);
        Host.Frames(0.1f);
        Assert.Equal("Tutorial", Scene());
    }

    [Fact]
    public void MainMenu_ButtonTwoToggles_MarksSaves_LanguageSoundQuit_ScenarioButton()
    {
        // With these saves and StudyScenarioNum 2, the progress bar asserted below shows scenario
        // 1 on, scenario 2 off, and scenario 2's point as the current one.
        Host.ResetSaves(1);
        var r = Build("StudyRoom", 1, 2, 2);
        BuildStudyRoom(r);
        C("GroundPlacementController", null, typeof(GroundPlacementController));
        // The ViveController model under the right controller gets that controller's events,
        // pointer and both renderers, plus the rig's teleport and the menu, so one button event
        // drives all of them.
        var vive = Host.Make("Model", r.Right, typeof(ViveController));
        var v = Of<ViveController>(vive);
        v.controllerEvents = Of<VRTK_ControllerEvents>(r.Right); v.pointer = Of<VRTK_Pointer>(r.Right);
        v.bezier = Of<VRTK_BezierPointerRenderer>(r.Right); v.basic = Of<VRTK_StraightPointerRenderer>(r.Right);
        v.teleport = Of<VRTK_BasicTeleport>(r.CameraRig); v.menu = r.Menu;
        vive.SetActive(true);
        r.Root.SetActive(true);
        Host.Frames(1f);
        var bar = r.M.ScenarioProgressBar;

        // ButtonTwoReleased toggles: the first press opens the menu, switches to the straight
        // renderer and disables teleport; the second press reverses all three.
        v.controllerEvents.Raise("ButtonTwoReleased");
        Assert.True(r.Menu.activeSelf);
        Assert.Same(v.basic, v.pointer.pointerRenderer);
        Assert.False(v.teleport.IsTeleportEnabled);
        Assert.True(F(bar, "SN1_On").gameObject.activeSelf && F(bar, "SN2_Off").gameObject.activeSelf && !F(bar, "SN2_On").gameObject.activeSelf);
        Assert.True(F(bar, "SN2_Point").gameObject.activeSelf && !F(bar, "SN1_Point").gameObject.activeSelf);
        Assert.Equal(Line("MainMenu/MainMenuKind", 0), Txt(bar, "MenuKindButton/Text"));

        r.M.EnglishBtnClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("isKorean"));
        Assert.Equal(Line("MainMenu/MainMenuKind_En", 0), Txt(bar, "MenuKindButton/Text"));
        Assert.True(F(bar, "SN1_TitleBtn_En").gameObject.activeSelf && !F(bar, "SN1_TitleBtn").gameObject.activeSelf);
        Assert.Equal("Do you want to quit the program?", Txt(r.M.QuitPanel, "Text"));
        Assert.Equal(Line("StudyRoom/StudyObjective_En", 1), Of<Text>(r.Root.GetComponent<StudyRoomSceneManager>().ObjectiveTextObj).text);

        // SoundOnOff toggles AudioListener.volume between 0 and 1, so two calls restore the
        // volume.
        r.M.SoundOnOff();
        Assert.Equal(0f, AudioListener.volume);
        r.M.SoundOnOff();
        Assert.Equal(1f, AudioListener.volume);

        // Cancel hides the quit panel without requesting a quit; only QuitVR, called with the
        // panel open, sets Application.quitRequested.
        r.M.QuitBtnClicked();
        Assert.True(r.M.QuitPanel.activeSelf);
        r.M.QuitPanelCancelBtnClicked();
        Assert.False(r.M.QuitPanel.activeSelf || Application.quitRequested);
        r.M.QuitBtnClicked();
        r.M.QuitVR();
        Assert.True(Application.quitRequested);

        v.controllerEvents.Raise("ButtonTwoReleased");
        Assert.False(r.Menu.activeSelf);
        Assert.Same(v.bezier, v.pointer.pointerRenderer);
        Assert.True(v.teleport.IsTeleportEnabled);

        // A third press reopens the menu before the load; from StudyRoom the load goes through
        // SteamVR_LoadLevel with level name StudyRoom, the current root is destroyed, and
        // StudyScenarioNum becomes 3.
        v.controllerEvents.Raise("ButtonTwoReleased");
        r.M.LoadScenarioScene(3);
        Host.Frames(0.1f);
        Assert.True(r.Root == null);
        Assert.Equal("StudyRoom", SteamVR_LoadLevel.lastLevelName);
        Assert.Equal(3, AppSingleton.Instance.StudyScenarioNum);
    }

    [Fact]
    public void StudyRoom_ObjectiveThenBookPagesWithNarrationMarkTheory_GoToPractice()
    {
        Host.ResetSaves();
        var r = Build("StudyRoom", 1, 2, 1);
        var s = BuildStudyRoom(r);
        // Book1 is the scenario 1 book; using it with the right controller opens StudyContent at
        // that scenario's first page.
        var bookObj = Host.Make("Book1", null, typeof(Animator), typeof(Book_Scenario2_ActionScript));
        C("Text", C("Canvas", C("File_New", bookObj)), typeof(Text));
        C("Cover", bookObj, typeof(BoxCollider));
        var bk = Of<Book_Scenario2_ActionScript>(bookObj);
        bk.ScenarioNum = 1; bk.isUsable = true; bk.VRSceneManager = r.Root; bk.StudyingObject = C("Studying", null);
        bk.CameraEye = r.Eye; bk.Tooltips = s.ToolTipCollection; bk.TR = s.TR; bk.OpeningAnimator = Of<Animator>(bookObj);
        bookObj.SetActive(true);
        r.Root.SetActive(true);
        // Two 0.3 s checks bracket the objective's delay: it is still hidden after 0.3 s and shown
        // by 0.6 s, by which point the rig has also been placed at (1.76, 0, -3.5).
        Host.Frames(0.3f);
        Assert.False(s.InstructObjective.activeSelf);
        Host.Frames(0.3f);
        Assert.True(s.InstructObjective.activeSelf);
        Assert.Equal(Line("StudyRoom/StudyObjective", 0), Of<Text>(s.ObjectiveTextObj).text);
        Assert.Equal(new Vector3(1.76f, 0f, -3.5f), r.CameraRig.transform.localPosition);
        s.ObjectiveOKBtnPressed();
        Assert.False(s.InstructObjective.activeSelf);

        // Two seconds cover the opening: page 1 of 4 shows sprite TheoryS1_1, the root plays
        // THE_SC1_1, and the Theory save line for scenario 1 reads "1".
        Of<VRTK_InteractUse>(r.Right).Use(bookObj);
        Host.Frames(2f);
        var b = Of<StudyBookManager>(s.StudyContent);
        Assert.True(s.StudyContent.activeSelf);
        Assert.Equal("TheoryS1_1", Of<Image>(b.Page).sprite.name);
        Assert.Equal("- 1/4 -", Of<Text>(b.PageNum).text);
        Assert.Equal("THE_SC1_1", Of<AudioSource>(r.Root).clip.name);
        Assert.Equal("1", Host.SaveLine("Theory", 1));

        b.TurnToNextPage();
        Host.Frames(0.3f);
        Assert.Equal("- 2/4 -", Of<Text>(b.PageNum).text);
        Assert.Equal("TheoryS1_2", Of<Image>(b.Page).sprite.name);
        Assert.Equal("THE_SC1_2", Of<AudioSource>(r.Root).clip.name);
        // Prev wraps around: from page 2, two turns go 2 to 1 to 4, giving "- 4/4 -".
        b.TurnToPrevPage();
        b.TurnToPrevPage();
        Assert.Equal("- 4/4 -", Of<Text>(b.PageNum).text);
        b.TurnToFirstPage();
        Assert.Equal("- 1/4 -", Of<Text>(b.PageNum).text);

        // Book 7 closed on page 5, which has no narration, reopens on that page.
        b.CloseBookOfIndex(1);
        // Four Next turns from page 1 reach page 5 of 5.
        s.OpenStudyContent(7);
        for (int i = 0; i < 4; i++) b.TurnToNextPage();
        b.CloseBookOfIndex(7);
        // Logs and saves are cleared before reopening, so the empty error list and the Theory save
        // line reflect only the reopen.
        Debug.ClearLogs();
        Host.ResetSaves();
        s.OpenStudyContent(7);
        Assert.Equal("- 5/5 -", Of<Text>(b.PageNum).text);
        Assert.Equal("TheoryS7_5", Of<Image>(b.Page).sprite.name);
        Assert.Equal("", string.Join("\n", Debug.errors));
        Assert.Equal("1", Host.SaveLine("Theory", 7));

        b.GoToScenarioPractice(7);
        Host.Frames(0.1f);
        Assert.Equal("Practice_Scenario7", Scene());

        // In HomeMenu the book goes home in place and leaves the pointer shown.
        s = BuildStudyRoom(Build("HomeMenu", 1, 2, 1));
        // The root is never activated here; OpenStudyContent and GoToHomeMenu are called directly.
        s.OpenStudyContent(1);
        Of<StudyBookManager>(s.StudyContent).GoToHomeMenu();
        Assert.True(Of<StudyBookManager>(s.StudyContent).PointerCanvas.activeSelf && !s.StudyContent.activeSelf);
    }

    [Fact]
    public void Tutorial_StepsFromStartToDoor_LeadBackToHomeMenu()
    {
        Host.ResetSaves();
        // isKorean 0 makes the tutorial texts asserted below English.
        var r = Build("Tutorial", 0, 0, 0);
        var t = Host.Add<TutorialManager>(r.Root);
        t.BGMusicManager = r.Bgm; t.TR = Of<TextReader>(r.Root); t.CameraRig = r.CameraRig; t.SteamVRLoadLevel = r.Load; t.MainMenu = r.Menu;
        t.FollowingGuide = Host.Make("FollowingGuide");
        t.FollowingUIText = C("Text", t.FollowingGuide, typeof(Text));
        // The teleport area's CenterPoint sits at (5, 0, 5); teleporting the rig there moves the
        // tutorial from step 3 to step 4.
        t.TeleportArea = Host.Make("TeleportArea", null, typeof(MeshRenderer), typeof(HighlightingObject), typeof(TeleportAreaScript));
        var centre = C("CenterPoint", t.TeleportArea).transform;
        centre.position = new Vector3(5f, 0f, 5f);
        t.Desk = Host.Make("Desk"); t.DeskMark = Host.Make("DeskMark"); t.DoorMark = Host.Make("DoorMark");
        // The door handle gets TutorialDoorHandleScript and the other two get TutorialGrabObject1;
        // the lookup by VRTK_InteractableObject finds that script, and each object is assigned to
        // the TutorialManager field of the same name.
        foreach (var name in new[] { "GrabObject1", "GrabObject2", "DoorHandle" })
        {
            var g = C(name, null, typeof(MeshRenderer), typeof(HighlightingObject), name == "DoorHandle" ? typeof(TutorialDoorHandleScript) : typeof(TutorialGrabObject1));
            var io = g.GetComponent<VRTK_InteractableObject>();
            io.isGrabbable = io.isUsable = true;
            Host.Set(io, "VRSceneManager", r.Root);
            Host.Set(t, name, g);
        }
        t.Door = C("Door", null, typeof(Animator), typeof(TutorialDoorManager));
        t.LeftDoor = C("LeftDoor", null, typeof(MeshRenderer), typeof(HighlightingObject));
        t.RightDoor = C("RightDoor", null, typeof(MeshRenderer), typeof(HighlightingObject));
        t.RoomNamePanel = C("RoomName", null, typeof(Text));
        // Each hand's tooltip set holds the trigger, grip, touchpad and button-two tooltips and is
        // assigned to the field named LeftControllerToolTip or RightControllerToolTip.
        foreach (var side in new[] { "LeftControllerToolTip", "RightControllerToolTip" })
        {
            var tips = C(side, null, typeof(VRTK_ControllerTooltips));
            foreach (var n in new[] { "TriggerTooltip", "GripTooltip", "TouchpadTooltip", "ButtonTwoTooltip" }) C(n, tips, typeof(VRTK_ObjectTooltip), typeof(HighlightingTooltip));
            Host.Set(t, side, tips);
        }
        var guideObj = t.GuideCanvas = Host.Make("GuideCanvas", null, typeof(TextReader), typeof(TutorialGuideManager));
        var guide = Of<TutorialGuideManager>(guideObj);
        guide.EyeCamera = r.Eye; guide.TutorialManager = r.Root; guide.ControllerLeft = r.Left; guide.ControllerRight = r.Right;
        guide.FollowingGuide = t.FollowingGuide; guide.TR = Of<TextReader>(guideObj);
        guide.GuideTextObj = C("Text", guideObj, typeof(Text)); guide.GuideBG = C("BG", guideObj, typeof(Image));
        // NextBtn starts inactive, and the start screen shows the welcome text.
        guide.StartBtn = Btn("StartBtn", guideObj); guide.NextBtn = Btn("NextBtn", guideObj); guide.NextBtn.SetActive(false);
        // ControllerActionScript on the right controller is what opens and closes the menu when
        // the test calls MainMenuOnOff.
        var buttonTwo = Host.Add<ControllerActionScript>(r.Right);
        buttonTwo.MainMenuUI = r.Menu;
        r.Root.SetActive(true);
        // Polls for up to 5 s until nowStep equals n and fails with "step n" otherwise.
        Action<int> reach = n => Assert.True(Host.Until(() => t.nowStep == n, 5f), "step " + n);

        Host.Frames(2f);
        Assert.True(guideObj.activeSelf);
        Assert.Equal("Welcome to the tutorial. Press the start button.", Of<Text>(guide.GuideTextObj).text);
        Assert.Equal("Tutorial Room", Of<Text>(t.RoomNamePanel).text);
        guide.NextBtnClicked();
        reach(2);
        guide.NextBtnClicked();
        Host.Frames(0.1f);
        Assert.Equal("Press the menu button to open and close the main menu", Of<Text>(t.FollowingUIText).text);

        // Opening the menu highlights its CloseBtn, and closing the menu completes the step,
        // moving to step 3 and showing the teleport area.
        buttonTwo.MainMenuOnOff();
        Assert.True(r.Menu.activeSelf, "menu");
        Assert.True(Of<Highlighting2DUI>(r.M.CloseBtn).isHighlighting);
        r.M.CloseMainMenu();
        reach(3);
        Assert.True(t.TeleportArea.activeSelf);
        Of<VRTK_BasicTeleport>(r.CameraRig).Teleport(centre.position);
        reach(4);
        Assert.False(t.TeleportArea.activeSelf);
        // A grab followed by a release completes step 4; a use followed by StopUse completes step
        // 5 and hides the desk.
        Of<VRTK_InteractGrab>(r.Right).Grab(t.GrabObject1);
        Of<VRTK_InteractGrab>(r.Right).Release();
        reach(5);
        Of<VRTK_InteractUse>(r.Right).Use(t.GrabObject1);
        Of<VRTK_InteractUse>(r.Right).StopUse();
        reach(6);
        Assert.False(t.Desk.activeSelf);
        Of<VRTK_InteractUse>(r.Right).Use(t.DoorHandle);
        Host.Frames(0.5f);
        Assert.Equal(7, t.tobeStep);                      // the door opens once and the step moves on
        Assert.True(Host.Until(() => Scene() == "HomeMenu", 5f));
    }
}
