// Tutorial_PC from its first step to StudyRoom_PC, walking and clicking in a PC scene, and
// the 3D object viewer. The tests build the Tutorial_PC scene's objects as the scene holds them.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static PcPracticeScene;

/// <summary>
/// Each test calls Build for a fresh scene, and most reach the first quest with the Start, Next,
/// Next and OK clicks.
/// </summary>
public class TutorialTests
{
    /// <summary>The Tutorial_PC scene: managers, frames, quest targets, the character and the 3D viewer.</summary>
    class Scene
    {
        public TutorialManager_PC Manager;
        /// <summary>
        /// The frame texts and viewer title the tests read back in their assertions.
        /// </summary>
        public Text FhtText, FhtiText, FhqText, FhftqText, ViewerTitle;
        public GameObject ImagePanel, Character, Beaker, BeakerModel, Area, Content;
        public Button Start, Confirm, Pre, Next, QuestOk, Close, Menu, Language;
        public Text DoorLabel;
        public Camera3DViewer Viewer3D;
        public Camera ViewerCamera;
        public Slider Slider;
        public Obj3DSilder Silder;
    }

    /// <summary>
    /// Clicked lets a test put another component on the beaker; the viewer test passes ClickedObj
    /// for a scene outside the tutorial.
    /// </summary>
    static Scene Build(Level level = Level.TUTO, bool korean = false, System.Type clicked = null)
    {
        Host.Reset("Tutorial_PC");
        // The Korean preference is set only when asked for; otherwise the tests expect English.
        if (korean) PlayerPrefs.SetInt("isKorean", 1);
        var s = new Scene();

        var lm = PcPracticeScene.LevelManager(level, 0);
        var bgm = Host.Make("BGMusicManager", null, typeof(AudioSource), typeof(BGMusicM));

        var top = TopMenu("_normal");
        s.Language = top.transform.Find("Option Button").GetComponent<Button>();
        // The language button toggles the language through the top menu's KR_EN_Key.
        s.Language.onClick.AddListener(top.GetComponent<TopMenuGUIManager>().KR_EN_Key);
        var fpui = Host.Make("FirstPersonUI", null);
        Child("Cursor", fpui);

        // [GUIManager] with its frames, active inside as TutorialGUIManager_PC's note asks.
        var gui = Host.Make("[GUIManager]", null, typeof(TutorialGUIManager_PC));
        var gm = gui.GetComponent<TutorialGUIManager_PC>();
        // The step texts and object data are loaded from these files; Build waits for the first
        // text to appear.
        gm.MainTextPath = "Tutorial_PC/TutorialStep.csv";
        gm.ObjectDataPath = "Tutorial_PC/TutorialObjectData.csv";
        var fht = Fht(gui);
        s.FhtText = fht.text; s.Start = fht.StartButton; s.Confirm = fht.ConfirmButton;
        var fhti = Frame<TutorialFHTI>(gui, global::Frame.FHTI);
        s.FhtiText = fhti.text;
        // The information frame puts one image per page under ImagePanel; the step test counts its
        // children.
        fhti.ImagePanel = s.ImagePanel = Child("ImagePanel", fhti.gameObject);
        fhti.ImagePrefab = Host.Make("ImagePrefab", fhti.gameObject, typeof(Image));
        fhti.PreBtn = s.Pre = Btn("PreButton", fhti.gameObject);
        fhti.NextBtn = s.Next = Btn("NextButton", fhti.gameObject);
        var fhq = Frame<FHQFrame>(gui, global::Frame.FHQ);
        s.FhqText = fhq.text;
        fhq.StartButton = s.QuestOk = Btn("OkButton", fhq.gameObject);
        // Pressing OK runs the quest frame's ButtonClick, which dismisses the quest panel.
        s.QuestOk.onClick.AddListener(fhq.ButtonClick);
        Frame<FHQNFrame>(gui, global::Frame.FHQN);
        s.FhftqText = Frame<FHFTQFrame>(gui, global::Frame.FHFTQ).text;

        var game = Host.Make("[GameManager]", null, typeof(AudioSource), typeof(TutorialManager_PC), typeof(CursorManager));
        s.Manager = game.GetComponent<TutorialManager_PC>();
        var cm = game.GetComponent<CursorManager>();
        cm.pauseRing1 = Img("Ring1", fpui);
        cm.pauseRing2 = Img("Ring2", fpui);
        cm.GreenGazer = Resources.Load<Sprite>("Green");

        // The 3D viewer: its Content (the 3D monitor) holds the title, the close button, the view and the zoom slider.
        var viewer = Host.Make("[OBJ3DVIEWER]", null, typeof(Obj3DViewer));
        var ov = viewer.GetComponent<Obj3DViewer>();
        ov.ShowContent = s.Content = Child("Content", viewer);
        ov.TargetObjectName = s.ViewerTitle = Txt("Title", s.Content);
        s.Close = Btn("CloseButton", s.Content, typeof(UIBtnClickObj));
        s.Close.onClick.AddListener(ov.CloseButton);
        s.ViewerCamera = Child("ViewerCamera", viewer, typeof(Camera)).GetComponent<Camera>();
        s.Viewer3D = Child("View", s.Content, typeof(Camera3DViewer)).GetComponent<Camera3DViewer>();
        s.Viewer3D.m_camera = s.ViewerCamera;
        // The viewer starts at its largest distance, 60, with 10 as the lower limit.
        s.Viewer3D.m_fMinDistance = 10; s.Viewer3D.m_fMaxDistance = 60; s.Viewer3D.m_fDistance = 60;
        var slider = Child("Slider", s.Content, typeof(Slider), typeof(Obj3DSilder));
        s.Slider = slider.GetComponent<Slider>();
        // The zoom slider runs from 0.2 to 1 and starts at 1.
        s.Slider.minValue = 0.2f; s.Slider.maxValue = 1f; s.Slider.value = 1f;
        s.Silder = slider.GetComponent<Obj3DSilder>();
        s.Silder.camera3DViewer = s.Viewer3D;
        // Any change to the slider's value is passed to the slider component's handler.
        s.Slider.onValueChanged.AddListener(v => s.Silder.SliderValueChange());
        s.BeakerModel = Host.Make("Beaker", viewer, typeof(PopUpViewObj));
        // The model's pivot is placed at (100, 0, 0), the position a later test checks to see that
        // another viewer left it alone.
        Child("Pivot", s.BeakerModel).transform.position = new Vector3(100, 0, 0);
        s.BeakerModel.GetComponent<PopUpViewObj>().camera3DViewer = s.Viewer3D;
        s.BeakerModel.GetComponent<PopUpViewObj>().DistanceToCameraValue = 0.5f;
        // The list holds one model, and it has the same name, "Beaker", as the clickable target.
        ov.Obj3DList = new System.Collections.Generic.List<GameObject> { s.BeakerModel };

        var hud = Host.Make("HUD", null);
        s.Menu = Btn("MenuButton", hud, typeof(UIBtnClickObj));
        // Hidden at first; the second quest shows it.
        s.Menu.gameObject.SetActive(false);

        // The walking character with the main camera, on a floor.
        var floor = Host.Make("Floor", null, typeof(BoxCollider));
        // A 40 x 1 x 40 box centred at y = -0.5 puts the walking surface at y = 0.
        floor.GetComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        floor.transform.position = new Vector3(0, -0.5f, 0);
        s.Character = Host.Make("[PC_Character]", null, typeof(PC_CharacterManager));
        s.Character.tag = "Player";
        s.Character.transform.position = new Vector3(0, 1, 0);
        var pc = s.Character.GetComponent<PC_CharacterManager>();
        // The speeds are private fields set through Host.Set: 5 for walking, 10 for running.
        Host.Set(pc, "m_WalkSpeed", 5f); Host.Set(pc, "m_RunSpeed", 10f); Host.Set(pc, "m_RunstepLenghten", 0.7f);
        Host.Set(pc, "m_StickToGroundForce", 10f); Host.Set(pc, "m_GravityMultiplier", 2f); Host.Set(pc, "m_StepInterval", 5f);
        Host.Set(pc, "m_MouseLock", new PC_MouseLock());
        Host.Set(pc, "m_FootstepSounds", new[] { Resources.Load<AudioClip>("Step1"), Resources.Load<AudioClip>("Step2") });
        var cam = Child("Main Camera", s.Character, typeof(Camera), typeof(CameraTargeting));
        cam.tag = "MainCamera";
        // The character stands at y = 1, so its camera is at y = 1.8, the height of the beaker and
        // the door.
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);

        // Quest targets: the beaker and the door stand in the room, the area appears at its step.
        var targets = Host.Make("QuestTargets", null, typeof(QuestTargetManager));
        s.Beaker = Child("Beaker", targets, typeof(BoxCollider), clicked ?? typeof(Tuto_ClickedObj));
        // The beaker is 3 m straight ahead of the camera, so a centre click hits it.
        s.Beaker.transform.position = new Vector3(0, 1.8f, 3);
        var door = Child("Door", targets, typeof(BoxCollider), typeof(Animator), typeof(ActionObj));
        // The door is on the same line of sight, 3 m further on than the beaker.
        door.transform.position = new Vector3(0, 1.8f, 6);
        var anim = door.GetComponent<Animator>();
        // Idle and DoorOpen states of 1 s each, with a DoorOpen trigger leading from Idle to
        // DoorOpen.
        anim.runtimeAnimatorController = new RuntimeAnimatorController().AddState("Idle", 1f, true).AddState("DoorOpen", 1f)
            .AddTransition("Idle", "DoorOpen", "DoorOpen");
        door.GetComponent<ActionObj>().animator = anim;
        door.GetComponent<ActionObj>().text = s.DoorLabel = Txt("Label", door);
        // A 2 m trigger box at (0, 1, -3) lies behind the character's start at z = 0, which is why
        // the last quest walks backwards.
        s.Area = Child("Area", targets, typeof(BoxCollider), typeof(AreaQbj));
        s.Area.GetComponent<BoxCollider>().isTrigger = true;
        s.Area.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        s.Area.transform.position = new Vector3(0, 1, -3);
        // Kept inactive until its quest step shows it.
        s.Area.SetActive(false);
        // Quest targets in order: beaker, close button, menu button, door and area.
        targets.GetComponent<QuestTargetManager>().TargetObjectList =
            new[] { s.Beaker, s.Close.gameObject, s.Menu.gameObject, door, s.Area };

        // Everything is activated only after it is wired, so no object starts with unset fields.
        foreach (var go in new[] { lm, bgm, top, fpui, gui, game, viewer, hud, floor, s.Character, targets }) go.SetActive(true);
        // Returns only after the first step's text has been loaded from its file.
        Assert.True(Host.Until(() => s.FhtText.text != ""));
        return s;
    }

    /// <summary>Start, two information pages, then the first quest's panel closed with its button.</summary>
    static void ToFirstQuest(Scene s)
    {
        s.Start.onClick.Invoke();
        s.Next.onClick.Invoke();
        s.Next.onClick.Invoke();
        s.QuestOk.onClick.Invoke();
        Host.Frames(0.1f);
    }

    [Fact]
    public void TutorialRunsThroughEveryStepToStudyRoom()
    {
        var s = Build();
        Assert.Equal("Welcome to the tutorial.", s.FhtText.text);
        // The step data define 7 steps in all.
        Assert.Equal(7, s.Manager.EndStepCount);

        s.Start.onClick.Invoke();
        Assert.Equal("Walk with W A S D, run with Shift.", s.FhtiText.text);
        s.Next.onClick.Invoke();
        Host.Frames(0.05f);
        // The second information page shows two images.
        Assert.Equal(2, s.ImagePanel.transform.childCount);
        s.Pre.onClick.Invoke();
        // Pre goes back to step 1, and two further Next clicks reach the first quest.
        Assert.Equal(1, s.Manager.stepCount);
        s.Next.onClick.Invoke();
        s.Next.onClick.Invoke();
        Assert.Equal("Click the beaker, look at it and close the view.", s.FhqText.text);

        // Quest 1: click the beaker, then close its 3D view.
        s.QuestOk.onClick.Invoke();
        ClickCentre();
        Assert.True(Host.Until(() => s.BeakerModel.activeSelf, 1));
        // Clicking the beaker moves to step 3; closing its view completes the quest at step 4.
        Assert.Equal(3, s.Manager.stepCount);
        s.Close.onClick.Invoke();
        Assert.Equal(4, s.Manager.stepCount);

        // Quest 2: press the UI button that appears.
        Assert.True(s.Menu.gameObject.activeSelf);
        s.Menu.onClick.Invoke();
        Assert.Equal("Open the door.", s.FhftqText.text);

        // Quest 3: the door opens and its animation plays through.
        ClickCentre();
        // The door's animation plays through, and the step reaches 6 within 3 s.
        Assert.True(Host.Until(() => s.Manager.stepCount == 6, 3));

        // Quest 4: walk backwards into the area; past the last row StudyRoom_PC loads.
        Assert.True(s.Area.activeSelf);
        s.QuestOk.onClick.Invoke();
        // Backwards input moves the character from z = 0 towards the area at z = -3.
        Input.SetAxis("Vertical", -1);
        Assert.True(Host.Until(() => SceneManager.GetActiveScene().name == "StudyRoom_PC", 3));
        // Loading the study room sets the level to THEORY.
        Assert.Equal(Level.THEORY, LevelManager.Instance.level);
    }

    [Fact]
    public void CharacterWalksRunsAndFreesCursorAndCameraClickReachesObject()
    {
        var s = Build();
        ToFirstQuest(s);
        // The cursor is locked once the quest panel is closed.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        float z = s.Character.transform.position.z;
        Input.SetAxis("Vertical", -1);
        Host.Frames(0.5f);
        // Walking for 0.5 s at speed 5 covers about 2.5 m, so the range is 2 to 3.
        float walked = z - s.Character.transform.position.z;
        Input.SetKey(KeyCode.LeftShift, true);
        Host.Frames(0.5f);
        // Running for 0.5 s at speed 10 covers about 5 m, so the range is 4.5 to 5.5.
        float ran = z - s.Character.transform.position.z - walked;
        Input.SetKey(KeyCode.LeftShift, false);
        Input.SetAxis("Vertical", 0);
        Assert.InRange(walked, 2f, 3f);
        Assert.InRange(ran, 4.5f, 5.5f);

        // Each right-button press toggles the cursor, first to free and visible, then back to
        // locked.
        Input.SetMouseButton(1, true);
        Host.Frames(0.04f);
        Input.SetMouseButton(1, false);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Input.SetMouseButton(1, true);
        Host.Frames(0.04f);
        Input.SetMouseButton(1, false);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // A click on the beaker reaches its CheckIsClear: it is held and its 3D view opens, a UI
        // that frees the cursor and stops walking.
        ClickCentre();
        Assert.Same(s.Beaker.GetComponent<Tuto_ClickedObj>(), s.Manager.HaveItem);
        Assert.True(Host.Until(() => s.BeakerModel.activeSelf, 1));
        Host.Frames(0.04f);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        z = s.Character.transform.position.z;
        Input.SetAxis("Vertical", -1);
        Host.Frames(0.2f);
        // While the view is open, movement input does not move the character at all.
        Assert.Equal(z, s.Character.transform.position.z);
    }

    [Fact]
    public void ClickedObjectOpensViewerThatRotatesMovesAndZooms()
    {
        var s = Build(korean: true);
        ToFirstQuest(s);
        ClickCentre();
        Assert.True(Host.Until(() => s.BeakerModel.activeSelf, 1));
        // In Korean the viewer title shows the Korean name for the beaker.
        Assert.Equal("비커", s.ViewerTitle.text);
        Assert.False(s.Beaker.activeSelf);
        Assert.True(s.Manager.UI_IsOpen);

        var drag = new PointerEventData(EventSystem.current);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        PlayerLoop.Step();
        // The state is set by hand before each drag, so one drag event tests each of rotate, move
        // and zoom.
        s.Viewer3D._eCameraState = Camera3DViewer.CameraState.Rotate;
        s.Viewer3D.OnDrag(drag);
        // With both mouse axes at 1, one rotate drag sets m_fX and the camera's yaw to 8.
        Assert.Equal(8f, s.Viewer3D.m_fX, 3);
        Assert.Equal(8f, s.ViewerCamera.transform.rotation.eulerAngles.y, 1);
        s.Viewer3D._eCameraState = Camera3DViewer.CameraState.Move;
        s.Viewer3D.OnDrag(drag);
        Assert.Equal(-0.06f, s.Viewer3D.m_fPanPosX, 3);
        s.Viewer3D._eCameraState = Camera3DViewer.CameraState.Zoom;
        s.Viewer3D.OnDrag(drag);
        // One zoom drag takes the field of view from 60 to 55.
        Assert.Equal(55f, s.ViewerCamera.fieldOfView, 3);
        Input.SetMouseButton(0, false);
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);

        Input.SetAxis("Mouse ScrollWheel", -0.1f);
        PlayerLoop.Step();
        Input.SetAxis("Mouse ScrollWheel", 0);
        // A scroll of -0.1 widens the field of view by 0.5, to 55.5.
        Assert.Equal(55.5f, s.ViewerCamera.fieldOfView, 3);

        // A second viewer with its own target leaves this viewer's pivot alone.
        var other = Host.Make("OtherView", null, typeof(Camera), typeof(Camera3DViewer)).GetComponent<Camera3DViewer>();
        other.m_camera = other.GetComponent<Camera>();
        var otherPivot = Host.Make("OtherPivot", null);
        // Setting up the second viewer leaves the first viewer's target at its pivot's (100, 0,
        // 0).
        other.Init(otherPivot, otherPivot, 1f, 0, 0, 0, 0);
        Assert.Equal(new Vector3(100, 0, 0), s.Viewer3D.Target.transform.position);

        s.Slider.value = 0.5f;
        // A slider value of 0.5 gives a field of view of 30; expand raises it by 6 and reduce
        // returns it to 30.
        Assert.Equal(30f, s.ViewerCamera.fieldOfView, 3);
        s.Silder.SetExpandBtn();
        Assert.Equal(36f, s.ViewerCamera.fieldOfView, 3);
        s.Silder.SetReduceBtn();
        Assert.Equal(30f, s.ViewerCamera.fieldOfView, 3);

        // A camera tween ends at its orbit distance; the next drag keeps it and the zoom's field of view.
        s.Viewer3D.m_bMovableCam = true;
        s.Viewer3D.SetCameraAnim(2f, 0, 0, 0, 0, 0.1f);
        Host.Frames(0.2f);
        s.Viewer3D.OnDrag(drag);
        Assert.Equal(2f, Vector3.Distance(s.ViewerCamera.transform.position, s.Viewer3D.Target.transform.position), 3);
        Assert.Equal(55.5f, s.ViewerCamera.fieldOfView, 3);

        // In the tutorial the close button leaves the view up and finishes the quest step.
        s.Close.onClick.Invoke();
        // In the tutorial, close keeps Content active and moves the step to 4.
        Assert.True(s.Content.activeSelf);
        Assert.Equal(4, s.Manager.stepCount);
    }

    [Fact]
    public void QuestStepWaitsForAllItsTargetsWhileItsPanelBlocksClicks()
    {
        var s = Build();
        s.Start.onClick.Invoke();
        s.Next.onClick.Invoke();
        s.Next.onClick.Invoke();

        // The quest panel is open: a world click does not reach the beaker.
        ClickCentre();
        Host.Frames(0.1f);
        Assert.True(s.Beaker.activeSelf);
        Assert.False(s.BeakerModel.activeSelf);

        // Targets may be done in any order; the step moves on after the last one only.
        s.QuestOk.onClick.Invoke();
        // Closing the view first counts as one target but leaves the step at 3 until the beaker is
        // clicked.
        s.Close.onClick.Invoke();
        Assert.Equal(3, s.Manager.stepCount);
        ClickCentre();
        Assert.Equal(4, s.Manager.stepCount);
        Assert.True(Host.Until(() => s.BeakerModel.activeSelf, 1));

        // A target of a finished quest no longer counts for the next one.
        s.Close.onClick.Invoke();
        // Pressing close again after the quest has finished moves neither the step nor the quest
        // number.
        Assert.Equal(4, s.Manager.stepCount);
        Assert.Equal(2, GUIManager_PC.Instance.QuestNumber);
    }

    [Fact]
    public void ViewerOutsideTutorialOpensOnClickAndCloseHidesViewAndRestoresObject()
    {
        // Outside the tutorial the viewer is closable, so its Content starts hidden.
        var s = Build(Level.TRAINING, clicked: typeof(ClickedObj));
        s.Content.SetActive(false);
        // In this run the FHT frame is passed with its confirm button instead of Start.
        s.Confirm.onClick.Invoke();
        s.Next.onClick.Invoke();
        s.Next.onClick.Invoke();
        s.QuestOk.onClick.Invoke();
        ClickCentre();
        Assert.True(s.Content.activeSelf);
        Assert.True(s.BeakerModel.activeSelf);
        Assert.Equal("Beaker", s.ViewerTitle.text);
        Assert.False(s.Beaker.activeSelf);

        s.Close.onClick.Invoke();
        // Close hides both the model and Content, and shows the clickable beaker again.
        Assert.False(s.BeakerModel.activeSelf);
        Assert.False(s.Content.activeSelf);
        Assert.True(s.Beaker.activeSelf);

        // The view can open again after it has been closed.
        ClickCentre();
        Assert.True(s.Content.activeSelf);
        Assert.True(s.BeakerModel.activeSelf);
    }

    [Fact]
    public void LanguageButtonReloadsStepTextNarrationAndLabels()
    {
        var s = Build();
        s.Start.onClick.Invoke();
        // Waits 0.6 s so the step 2 narration and the door label are in place.
        Host.Frames(0.6f);
        Assert.Equal("Door", s.DoorLabel.text);
        var narration = s.Manager.GetComponent<AudioSource>();
        Assert.Equal("tutorialPC_2_En", narration.clip.name);

        s.Language.onClick.Invoke();
        Assert.Equal("W A S D로 걷고, Shift로 달립니다.", s.FhtiText.text);
        // The language click reloads the step text, the narration clip without _En and the door
        // label, and leaves the step at 1.
        Assert.Equal("tutorialPC_2", narration.clip.name);
        Assert.Equal("문", s.DoorLabel.text);
        Assert.Equal(1, s.Manager.stepCount);
    }
}
