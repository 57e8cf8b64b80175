// PC practice scenarios 1 to 4: each test builds its Practice_ScenarioN_PC scene as the scene file would
// (inactive objects with their scene names, fields set, then activated), starts from the manager's Start
// and plays the scenario through its step CSV to the quiz.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PcPracticeScene;

public class PracticePc1to4Tests
{
    /// <summary>
    /// Builds the book with the parts NitricAcidMSDSScript_PC uses: a page image, a tick mark
    /// holding a menu button, a description with its text, a page-number text, highlighted tick and
    /// back buttons, a sub-menu panel and a warning popup. It is left inactive so the test can wait
    /// for it to open.
    /// </summary>
    static NitricAcidMSDSScript_PC Book(Scene s, string name)
    {
        var book = Child(name, s.gui, typeof(NitricAcidMSDSScript_PC)).GetComponent<NitricAcidMSDSScript_PC>();
        book.Page = Img("Page", book.gameObject).gameObject;
        book.CheckMark = Child("CheckMark", book.gameObject);
        Btn("MenuBtn", book.CheckMark);
        book.Description = Child("Description", book.gameObject);
        Txt("Description", book.Description);
        book.PageNum = Txt("PageNum", book.gameObject).gameObject;
        book.CheckMarkBtn = Child("CheckMarkBtn", book.gameObject, typeof(Image), typeof(Highlighting2DUI));
        book.BackBtn = Child("BackBtn", book.gameObject, typeof(Image), typeof(Highlighting2DUI));
        book.SubMenuPanel = Child("SubMenuPanel", book.gameObject);
        // The warning popup is made under the GUI root, not inside the book.
        book.WaringPopUp = Warning(s.gui);
        book.gameObject.SetActive(false);
        return book;
    }

    /// <summary>The MSDS lying in the room: clicked, its book opens after the opening animation.</summary>
    static GameObject MsdsObject(Scene s, Vector3 pos, NitricAcidMSDSScript_PC book, PC_PracticeToolTip tip)
    {
        // The room object gets the camera eye, its own Animator, the book and the tooltip. The
        // tests then expect a click on it to open the book within 3 s.
        var msds = Box("MSDS", s.world, pos, typeof(Animator), typeof(PC_PracticeBookAction));
        var action = msds.GetComponent<PC_PracticeBookAction>();
        action.CameraEye = s.cam.gameObject;
        action.OpeningAnimator = msds.GetComponent<Animator>();
        action.p_MSDS = book.gameObject;
        action.p_ToolTip = tip.gameObject;
        return msds;
    }

    /// <summary>Presses on obj, holds past DragObj's 0.3 s, moves the mouse onto target and lets go.</summary>
    static void Drag(Scene s, GameObject obj, GameObject target)
    {
        // One frame with the pointer on the object runs before the button goes down. The press is
        // then held 0.4 s, past the 0.3 s drag threshold, moved to the target for 0.1 s and
        // released, with one more frame so the release is seen.
        Input.SetMousePosition(Screen(s, obj.transform.position));
        PlayerLoop.Step();
        Input.SetMouseButton(0, true);
        Host.Frames(0.4f);
        Input.SetMousePosition(Screen(s, target.transform.position));
        Host.Frames(0.1f);
        Input.SetMouseButton(0, false);
        PlayerLoop.Step();
    }

    [Fact]
    public void Scenario1_MsdsPagesTickedRightOpenTheQuiz()
    {
        TutorialFHT fht = null;
        FHQFrame fhq = null;
        NitricAcidMSDSScript_PC book = null;
        GameObject msds = null, hide = null;
        // Build takes the scenario number, the manager type and a callback that adds this
        // scenario's objects before anything is activated. The callback fills the locals that the
        // assertions read.
        var s = Build(1, typeof(PracticeDefaultManager), sc =>
        {
            fht = Fht(sc);
            fhq = Quest<FHQFrame>(sc, global::Frame.FHQ);
            Frame<FHBFrame>(sc, global::Frame.FHB);
            // An object the test expects to be hidden once the quiz shows.
            hide = Child("HideWhenQuizShow", sc.gui);

            book = Book(sc, "NitricAcidMSDS_PC");
            book.HideWhenShowQuiz = hide;

            var tip = Tip("MSDSTooltip", sc.world);
            msds = MsdsObject(sc, new Vector3(0, 0, 3), book, tip);
            // The tip goes into the manager's tooltip list. Its display text, MSDS, is checked
            // straight after Build.
            sc.gm.GetComponent<PracticeDefaultManager>().ToolTipList.Add(tip);
            sc.world.GetComponent<QuestTargetManager>().TargetObjectList = new[] { msds };
            sc.cam.gameObject.AddComponent<CameraTargeting>();
        });
        Assert.Equal("A bottle of nitric acid fell over in the lab.\nLet's respond safely.", fht.text.text);
        Assert.Equal("MSDS", PracticeDefaultManager.Instance.ToolTipList[0].DisplayText);

        // Confirming the tutorial opens the quest frame and hides the tutorial. The quest button
        // and a click on the MSDS then open the book at step 2.
        fht.ConfirmButton.onClick.Invoke();
        Assert.True(fhq.gameObject.activeSelf && !fht.gameObject.activeSelf);
        fhq.ButtonClick();
        Click(s, msds);
        Assert.True(Host.Until(() => book.gameObject.activeSelf, 3));
        Assert.Equal(2, Step());

        // The pages wrap around both ways.
        book.TurnToPrevPage();
        // Going back from page 1 wraps to 13 of 13, and going forward again returns to page 1.
        Assert.Equal("- 13/13 -", book.PageNum.GetComponent<Text>().text);
        book.TurnToNextPage();

        // A wrong set (pages 4 and 5) shows the warning, clears the ticks and leaves the book open.
        for (int i = 0; i < 3; i++) book.TurnToNextPage();
        book.CheckMarkOnOff();
        book.TurnToNextPage();
        book.CheckMarkOnOff();
        Assert.Equal("Those are not the right pages.\nTry again.", book.WaringPopUp.text.text);
        // 3.1 s is enough for the warning to hide. The quiz must still be closed.
        Host.Frames(3.1f);
        Assert.False(book.WaringPopUp.gameObject.activeSelf);
        Assert.True(book.gameObject.activeSelf && !s.quiz.gameObject.activeSelf);

        // The right set (pages 4 and 6) passes and opens the quiz.
        book.TurnToPrevPage();
        book.CheckMarkOnOff();
        book.TurnToNextPage();
        book.TurnToNextPage();
        Assert.Equal("- 6/13 -", book.PageNum.GetComponent<Text>().text);
        book.CheckMarkOnOff();
        Assert.Equal("Well done! You found all the right pages.", book.WaringPopUp.text.text);
        // 3.1 s after the success message, the book and the hidden-on-quiz object are both off and
        // scenario 1's quiz is open.
        Host.Frames(3.1f);
        Assert.False(book.gameObject.activeSelf || hide.activeSelf);
        QuizOpened(s, 1);
    }

    [Fact]
    public void Scenario2_GhsLabelPictureDroppedOnTheBottle()
    {
        TutorialFHT fht = null;
        FHQFrame fhq = null;
        FHFTQ2Frame label = null;
        NitricAcidMSDSScript_PC book = null;
        GameObject msds = null, ghs = null, bottle = null;
        Image dataView = null;
        var s = Build(2, typeof(Practice2Manager), sc =>
        {
            fht = Fht(sc);
            fhq = Quest<FHQFrame>(sc, global::Frame.FHQ);
            label = Frame<FHFTQ2Frame>(sc, global::Frame.FHFTQ2);
            // The label frame has its own warning, separate from the book's.
            label.WaringMessage = Warning(sc.gui);
            book = Book(sc, "NitricAcidMSDS_Scen2_PC");
            // Here the manager holds the book directly, as well as the MSDS object pointing at it.
            sc.gm.GetComponent<Practice2Manager>().MSDS = book.gameObject;
            dataView = Img("DataViewImg", Child("[Dataview]", sc.gui));

            var tips = Child("Tooltips", sc.world);
            msds = MsdsObject(sc, new Vector3(0, 1.5f, 3), book, Tip("MSDSTooltip", tips));
            // The GHS label is a Rigidbody with DragObj. Its tooltip, the data-view image and an
            // MSDS marker inside the book are wired to it.
            ghs = Box("GHS_Label", sc.world, new Vector3(-1.5f, 0, 3), typeof(Rigidbody), typeof(DragObj));
            var drag = ghs.GetComponent<DragObj>();
            drag.tooltip = Tip("GHSLabelTooltip", tips);
            drag.DataViewImg = dataView;
            drag.MSDSMarkerImg = Img("MSDSMarkerImg", book.gameObject);
            // The data view starts hidden. A short click on the label is expected to change its
            // sprite.
            dataView.gameObject.SetActive(false);
            bottle = Box("ChemicalBottle", sc.world, new Vector3(1.5f, 0, 3), typeof(Scen2BottleActionObj));
            Tip("ChemicalBottleTooltip", tips);
            label.Label = drag;
            // The bottle is the only drop target the label frame checks.
            label.TargetObjs = new List<DefaultObj> { bottle.GetComponent<Scen2BottleActionObj>() };
            sc.world.GetComponent<QuestTargetManager>().TargetObjectList = new[] { msds, ghs, bottle };
            sc.cam.gameObject.AddComponent<Scen2CameraTargeting>();
        });
        Assert.Equal("GHS label", ghs.GetComponent<DragObj>().tooltip.DisplayText);
        // Two confirms are needed before the quest frame shows its text.
        fht.ConfirmButton.onClick.Invoke();
        fht.ConfirmButton.onClick.Invoke();
        Assert.Equal("Click the MSDS.", fhq.text.text);
        fhq.ButtonClick();
        Click(s, msds);
        Assert.True(Host.Until(() => book.gameObject.activeSelf, 3));
        // Opening the book moves to step 3. Closing it and confirming brings up the label frame.
        Assert.Equal(3, Step());
        book.CloseButton();
        fht.ConfirmButton.onClick.Invoke();
        Assert.Equal("Click the label to change its picture, then drag it onto the bottle.", label.text.text);

        // A short click changes the picture; a longer press drags the label onto the bottle.
        Click(s, ghs);
        // After one short click the picture is SN2_GHS_Label_02, which the drop below treats as
        // the wrong label.
        Assert.Equal("SN2_GHS_Label_02", dataView.sprite.name);
        Drag(s, ghs, bottle);
        // While the message is up the label rests on the bottle's x. After 6.1 s it is back at
        // -1.5 and the step stays at 4.
        Assert.Equal(bottle.transform.position.x, ghs.transform.position.x, 2);
        Assert.Equal("That is the wrong label.\nCheck the MSDS again.", label.WaringMessage.text.text);
        Host.Frames(6.1f);
        Assert.False(label.WaringMessage.gameObject.activeSelf);
        Assert.Equal(-1.5f, ghs.transform.position.x, 2);
        Assert.Equal(4, Step());

        // The release made while the message was up is lost: the next click only ends the drag.
        Click(s, ghs);
        Click(s, ghs);
        // After the extra click the picture is SN2_GHS_Label_03, and dropping it gives the success
        // message.
        Assert.Equal("SN2_GHS_Label_03", dataView.sprite.name);
        Drag(s, ghs, bottle);
        Assert.Equal("Correct! You put on the right label.", label.WaringMessage.text.text);
        Host.Frames(6.1f);
        // Scenario 2's quiz loads its English question file and also shows the practice-center
        // image.
        QuizOpened(s, 2, "Scenario2/Quiz/Question_En.txt");
        Assert.True(s.quiz.PracticecenterImage.activeSelf);
    }

    [Fact]
    public void Scenario3_CabinetOpenedThenGearPutOnInStepOrder()
    {
        TutorialFHT fht = null;
        FHFTQFrame quest = null;
        GameObject door = null;
        var gear = new List<GameObject>();
        var s = Build(3, typeof(Practice3Manager), sc =>
        {
            // isKorean is set inside the callback, before the scene is activated. The tutorial and
            // tooltip texts are then expected in Korean.
            PlayerPrefs.SetInt("isKorean", 1);
            fht = Fht(sc);
            quest = Frame<FHFTQFrame>(sc, global::Frame.FHFTQ);
            var tips = Child("Tooltips", sc.world);
            var names = new[] { "ProtectCoat", "ExperimentGloves", "ExperimentMask", "ExperimentGoggle" };
            for (int i = 0; i < names.Length; i++)
            {
                // Four items 1.5 apart from x -2.25 (-2.25, -0.75, 0.75, 2.25), listed in the
                // order they must be put on.
                var g = Box(names[i], sc.world, new Vector3(-2.25f + 1.5f * i, 0, 3), typeof(EquipmentObj));
                g.GetComponent<EquipmentObj>().ToolTip = Tip(names[i] + "Tooltip", tips);
                gear.Add(g);
            }
            Tip("CabinetTooltip", tips);

            var cabinet = Child("Cabinet", sc.world, typeof(Animator), typeof(DoorActionObj));
            var animator = cabinet.GetComponent<Animator>();
            // The test controller has an idle state and an open state, 1 s each, with the Open
            // trigger moving from idle to open.
            animator.runtimeAnimatorController = new RuntimeAnimatorController()
                .AddState("CabinetDoorIdle", 1f).AddState("CabinetDoorOpen2", 1f)
                .AddTransition("CabinetDoorIdle", "CabinetDoorOpen2", "Open");
            cabinet.GetComponent<DoorActionObj>().animator = animator;
            // The clicks land on the left door, a child of the cabinet. The door state is read
            // from the cabinet's DoorActionObj through the door's parent.
            door = Box("LeftDoor", cabinet, new Vector3(-0.5f, 1.5f, 4));
            Box("RightDoor", cabinet, new Vector3(0.5f, 1.5f, 4));
            sc.world.GetComponent<QuestTargetManager>().TargetObjectList = new[] { cabinet, gear[0], gear[1], gear[2], gear[3] };
            sc.cam.gameObject.AddComponent<Scen3CameraTargeting>();
        });
        Assert.Equal("실험 전에 보호구를 착용해 봅시다.", fht.text.text);
        Assert.Equal("실험복", gear[0].GetComponent<EquipmentObj>().ToolTip.DisplayText);
        fht.ConfirmButton.onClick.Invoke();
        Assert.Equal("보호구 보관함의 문을 여세요.", quest.text.text);
        // After two clicks on the door, the test expects step 2 within 2 s and the private IsOpen
        // flag set.
        Click(s, door);
        Click(s, door);
        Assert.True(Host.Until(() => Step() == 2, 2));
        Assert.True(Host.Get<bool>(door.transform.parent.GetComponent<DoorActionObj>(), "IsOpen"));
        // Aims at the coat and away again before any gear is clicked.
        PointAtThenAway(s, gear[0]);

        // Gloves clicked in the coat's step stay where they are.
        Click(s, gear[1]);
        Host.Frames(1f);
        Assert.True(gear[1].activeSelf);
        Assert.Equal(2, Step());

        // Clicked in step order, each item is expected to hide within 4 s. The lambda captures i,
        // but each wait ends before i changes.
        for (int i = 0; i < gear.Count; i++)
        {
            Click(s, gear[i]);
            Assert.True(Host.Until(() => !gear[i].activeSelf, 4));
        }
        // After all four items the quiz opens and the step is 5.
        QuizOpened(s, 3, "Scenario3/Quiz/Scenario3Question.txt");
        Assert.Equal(5, Step());
    }

    [Fact]
    public void Scenario4_AnimationThenResponseThenQuiz()
    {
        TutorialFHT fht = null;
        FHWFrame response = null;
        Scean4_AniScript ani = null;
        AudioSource voice = null, ambient = null;
        var s = Build(4, typeof(PracticeAnimManager), sc =>
        {
            fht = Fht(sc);
            var fha = Frame<FHAFrame>(sc, global::Frame.FHA);
            // The FHA and FHW frames get the buttons, panel, background and texts they use.
            fha.ConfirmButton = Btn("ConfirmButton", fha.gameObject);
            fha.PopPanel = Child("PopPanel", fha.gameObject);
            response = Frame<FHWFrame>(sc, global::Frame.FHW);
            response.BgImage = Img("Bg", response.gameObject);
            response.MainScript = Txt("MainScript", response.gameObject);
            response.Buttonscript = Txt("ButtonText", response.gameObject);
            ambient = Child("AmbientSoundManager", sc.world, typeof(AudioSource), typeof(AmbientSoundManager)).GetComponent<AudioSource>();
            voice = Child("ConversationSoundManager", sc.world, typeof(AudioSource), typeof(ConversationSoundManager)).GetComponent<AudioSource>();

            ani = Child("Scene4Animation", sc.world, typeof(Animator), typeof(Scean4_AniScript)).GetComponent<Scean4_AniScript>();
            var animator = ani.GetComponent<Animator>();
            // Scene4Accident lasts 16 s and is reached from Idle through the StartAni trigger.
            animator.runtimeAnimatorController = new RuntimeAnimatorController()
                .AddState("Idle", 1f).AddState("Scene4Accident", 16f).AddTransition("Idle", "Scene4Accident", "StartAni");
            sc.world.GetComponent<QuestTargetManager>().PlayAnimator = animator;
            ani.ConversationManager = voice.gameObject;
            ani.Scene4FallenBottle = Child("FallenBottle", sc.world);
            ani.Scene4BrokenBottle = Child("BrokenBottle", sc.world);
            ani.Scene4LiquidEffect = Child("LiquidEffect", sc.world);
            // The broken bottle and the liquid start hidden, and the fallen bottle starts shown.
            ani.Scene4BrokenBottle.SetActive(false);
            ani.Scene4LiquidEffect.SetActive(false);
        });
        // Found by name among the objects Build made, after Build returns.
        voice.GetComponent<ConversationSoundManager>().BGMusicManager = GameObject.Find("BGMusicManager");
        // The ambient source starts with the scenario's machinery music.
        Assert.Equal("BGM_Experience_Machinery", ambient.clip.name);
        Assert.Equal("An accident happens: a bottle being carried falls.", fht.text.text);
        fht.ConfirmButton.onClick.Invoke();
        // Confirming the tutorial fires the trigger, so the animator is already in the accident
        // state.
        Assert.True(ani.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scene4Accident"));

        // The animation's events: voice lines on the conversation source, effects on the manager's.
        ani.Scene4ManTalk1();
        Assert.Equal("SC4_Conv_1_En", voice.clip.name);
        ani.Scene4SoundContainerBroken();
        // The breaking sound plays on the manager's own AudioSource, not on the voice or ambient
        // one.
        Assert.Equal("ContainerBroken", s.gm.GetComponent<AudioSource>().clip.name);
        ani.Scene4ChangeToBrokenBottle();
        Assert.True(!ani.Scene4FallenBottle.activeSelf && ani.Scene4BrokenBottle.activeSelf && ani.Scene4LiquidEffect.activeSelf);

        // 16 s of animation, then 4 s more, then the response frame.
        Host.Frames(19.5f);
        Assert.Equal(1, Step());
        Host.Frames(1f);
        Assert.Equal(2, Step());
        Manager.Instance.PreStep();                           // back to the animation, which plays again
        // Returning to the animation must not register FHAFrame a second time on the language
        // event. Exactly one of its handlers is expected in the invocation list.
        Assert.Single(Host.Get<System.Delegate>(TopMenuGUIManager.Instance, "Kr_En_Init_event").GetInvocationList(), d => d.Target is FHAFrame);
        // Up to 21 s covers the full 20 s replay.
        Assert.True(Host.Until(() => Step() == 2, 21));
        Assert.Equal("His clothes caught fire.\nStop, drop and roll!", response.MainScript.text);
        Assert.Equal("OK", response.Buttonscript.text);
        response.ButtonClick();
        Assert.Equal("You have seen how to respond. Now take the quiz.", fht.text.text);
        // The next tutorial's narration plays on the manager's source.
        Assert.Equal("SC4_GUI_1_En", s.gm.GetComponent<AudioSource>().clip.name);
        fht.ConfirmButton.onClick.Invoke();
        QuizOpened(s, 4);
    }
}
