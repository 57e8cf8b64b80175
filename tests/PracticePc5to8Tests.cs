// PC practice scenarios 5 to 8: each test builds its Practice_ScenarioN_PC scene as the scene file would
// (inactive objects with their scene names, fields set, then activated), starts from the manager's Start
// and plays the scenario through its step CSV to the quiz.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PcPracticeScene;

public class PracticePc5to8Tests
{
    /// <summary>Presses on the bottle, drags it to the point and lets go; returns the card the info menu showed.</summary>
    static string Drag(Scene s, GameObject bottle, Vector3 to, Image card)
    {
        // One frame with the pointer on the bottle runs before the press. The press is held 0.1 s,
        // then moved to the target for 0.1 s. Unlike the drag for scenario 2, there is no 0.3 s
        // hold.
        Input.SetMousePosition(Screen(s, bottle.transform.position));
        PlayerLoop.Step();
        Input.SetMouseButton(0, true);
        Host.Frames(0.1f);
        Input.SetMousePosition(Screen(s, to));
        Host.Frames(0.1f);
        // The card is read while the button is still down, because the test expects it only during
        // the hold. The result is null when the card is not showing.
        string shown = card.gameObject.activeInHierarchy ? card.sprite.name : null;
        Input.SetMouseButton(0, false);
        Host.Frames(0.1f);
        return shown;
    }

    [Fact]
    public void Scenario5_BookThenRightBottlesOnTheCartOpenTheQuiz()
    {
        TutorialFHT fht = null;
        FHQFrame fhq = null;
        FHFTQ5Frame q5 = null;
        Scen5BookManager book = null;
        GameObject bookObj = null, hide = null;
        Image card = null;
        var bottles = new Dictionary<string, GameObject>();
        // player: true asks Build for a player object, which the test moves with the Vertical
        // axis.
        var s = Build(5, typeof(Practice5Manager), player: true, scenario: sc =>
        {
            fht = Fht(sc);
            fhq = Quest<FHQFrame>(sc, global::Frame.FHQ);
            q5 = Quest<FHFTQ5Frame>(sc, global::Frame.FHFTQ5);
            q5.WaringMessage = Warning(sc.gui);
            // The chemical info card starts hidden.
            card = Child("ChemicalInfoMenu", sc.gui, typeof(Image), typeof(ChemicalInfoMenuManager)).GetComponent<Image>();
            card.gameObject.SetActive(false);
            hide = Child("HideWhenBookOpen", sc.gui);

            book = Child("Scenario5Book", sc.gui, typeof(Scen5BookManager)).GetComponent<Scen5BookManager>();
            book.Page = Img("Page", book.gameObject).gameObject;
            book.Description = Child("Description", book.gameObject);
            book.PageNum = Txt("PageNum", book.gameObject).gameObject;
            book.Framegroup = sc.gui;
            book.HideWhenBookOpne = hide;
            book.gameObject.SetActive(false);

            // The tooltip group is a root object, not a child of the world.
            var tips = Host.Make("Tooltips_Scenario5");
            tips.SetActive(true);
            // This Box overload also takes a size.
            bookObj = Box("Book_Scenario5", sc.world, new Vector3(0, 1.5f, 3), Vector3.one, typeof(Animator), typeof(Scen5BookActionObj));
            var action = bookObj.GetComponent<Scen5BookActionObj>();
            action.CameraEye = sc.cam.gameObject;
            action.OpeningAnimator = bookObj.GetComponent<Animator>();
            action.p_MSDS = book.gameObject;
            action.p_ToolTip = Tip("BookTooltip", tips).gameObject;
            // Names are ChemicalBottle1_1_1, 1_1_2, 2_2_1 and 2_2_2. Group 1 is green and group 2
            // blue. With x = -3 + g + 0.5b they stand at -1.5, -1, -0.5 and 0.
            for (int g = 1; g <= 2; g++)
                for (int b = 1; b <= 2; b++)
                {
                    var name = "ChemicalBottle" + g + "_" + g + "_" + b;
                    var bottle = Box(name, sc.world, new Vector3(-3 + g + 0.5f * b, 0, 3), Vector3.one * 0.4f, typeof(Rigidbody), typeof(Scen5DragObj));
                    bottle.GetComponent<Scen5DragObj>().tooltip = Tip("BottleTooltip" + g + "_" + b, tips);
                    bottles[name] = bottle;
                }
            // A trigger box by the desks that the player walks into.
            Box("DeskArea", sc.world, new Vector3(0, 0, 1.5f), Vector3.one, typeof(AreaQbj)).GetComponent<Collider>().isTrigger = true;
            var mgr = sc.gm.GetComponent<Practice5Manager>();
            // The cart is 2 wide at x 2, so it spans 1 to 3. The drop points 1.4 and 2.6 both land
            // on it.
            mgr.Cart = Box("Cart", sc.world, new Vector3(2, 0, 3), new Vector3(2, 1, 1), typeof(Scen5AreaObj)).GetComponent<Scen5AreaObj>();
            mgr.ShieldDomes = new[] { Child("ShieldDome1", sc.world), Child("ShieldDome2", sc.world) };
            sc.cam.gameObject.AddComponent<Scen5CameraTargeting>();
        });
        var green2 = bottles["ChemicalBottle1_1_2"].GetComponent<Scen5DragObj>();
        Assert.Equal("Green 2", green2.tooltip.DisplayText);

        // Walking up to the desks brings up the bottle frame, the room left open to the mouse.
        fht.ConfirmButton.onClick.Invoke();
        Assert.Equal("Walk to the desks with the bottles.", fhq.text.text);
        fhq.ButtonClick();
        // Walking forward reaches step 2 within 3 s. The axis is then zeroed so the player stops.
        Input.SetAxis("Vertical", 1f);
        Assert.True(Host.Until(() => Step() == 2, 3));
        Input.SetAxis("Vertical", 0f);
        Host.Frames(0.2f);
        Assert.Equal("Put a bottle of the green group on the cart.", q5.text.text);
        // The green bottles' tooltips show and no UI is reported open, so the mouse reaches the
        // room.
        Assert.True(green2.tooltip.gameObject.activeSelf && !Manager.Instance.UI_IsOpen);

        // The book opens on its first of three pages over the frame and turns round; closing it gives the room back.
        Click(s, bookObj);
        Assert.True(Host.Until(() => book.gameObject.activeSelf, 3));
        Assert.True(Manager.Instance.UI_IsOpen && !hide.activeSelf && !q5.text.gameObject.activeSelf);
        Assert.Equal("- 1/3 -", book.PageNum.GetComponent<Text>().text);
        book.TurnToNextPage();
        book.TurnToNextPage();
        // Two turns from page 1 reach page 3. A third wraps back to page 1.
        Assert.Equal("Scenario5Book_3_En", book.Page.GetComponent<Image>().sprite.name);
        book.TurnToNextPage();
        Assert.Equal("- 1/3 -", book.PageNum.GetComponent<Text>().text);
        book.CloseBookOfIndex();
        Assert.True(!Manager.Instance.UI_IsOpen && q5.text.gameObject.activeSelf);

        // A blue bottle cannot be picked up yet.
        var blue1 = bottles["ChemicalBottle2_2_1"];
        var home = blue1.transform.position;
        // Drag returns null because the card never shows, and the bottle has not moved.
        Assert.Null(Drag(s, blue1, new Vector3(2.6f, 0, 3), card));
        Assert.Equal(home, blue1.transform.position);

        // A wrong green bottle: its card shows while held, then the warning, and it goes back.
        var green1 = bottles["ChemicalBottle1_1_1"];
        home = green1.transform.position;
        // While the wrong green bottle is held, its card shows ChemicalMaterialInfo1_1. It is
        // dropped at x 1.4 on the cart.
        Assert.Equal("ChemicalMaterialInfo1_1", Drag(s, green1, new Vector3(1.4f, 0, 3), card));
        Assert.True(q5.WaringMessage.gameObject.activeSelf);
        Assert.Equal("Those bottles must not be stored together.\nCheck the book again.", q5.WaringMessage.text.text);
        // 6.2 s is enough for the warning to hide. The bottle is back home and the step is still
        // 2.
        Host.Frames(6.2f);
        Assert.False(q5.WaringMessage.gameObject.activeSelf);
        Assert.Equal(home, green1.transform.position);
        Assert.Equal(2, Step());

        // The right green bottle stays on the cart; the blue group comes out.
        Drag(s, green2.gameObject, new Vector3(1.4f, 0, 3), card);
        // The right green bottle moves the step to 3. A frame later the blue tooltips show and the
        // green ones are hidden.
        Assert.Equal(3, Step());
        Host.Frames(0.2f);
        Assert.True(blue1.GetComponent<Scen5DragObj>().tooltip.gameObject.activeSelf);
        Assert.False(green2.tooltip.gameObject.activeSelf);

        // A wrong blue bottle goes back, the green one stays; the right blue one opens the quiz.
        var blue2 = bottles["ChemicalBottle2_2_2"];
        home = blue2.transform.position;
        // The wrong blue bottle, dropped at x 2.6, goes home after the warning. The step stays at
        // 3 and green2 stays within 0.01 of its drop point.
        Drag(s, blue2, new Vector3(2.6f, 0, 3), card);
        Host.Frames(6.2f);
        Assert.Equal(3, Step());
        Assert.Equal(home, blue2.transform.position);
        Assert.True(Vector3.Distance(new Vector3(1.4f, 0, 3), green2.transform.position) < 0.01f);
        Drag(s, blue1, new Vector3(2.6f, 0, 3), card);
        Assert.Equal("Right. These two can be stored together. Now take the quiz.", fht.text.text);
        fht.ConfirmButton.onClick.Invoke();
        QuizOpened(s, 5);
    }

    /// <summary>
    /// Each case gives the scenario number and how long its scene waits for the animation.
    /// </summary>
    [Theory]
    [InlineData(6, 18f)]
    [InlineData(7, 23.7f)]
    public void Scenario6and7_AnimationThenResponseThenQuiz(int n, float animationTime)
    {
        TutorialFHT fht = null;
        FHWFrame fhw = null;
        Animator anim = null;
        var s = Build(n, typeof(PracticeAnimManager), player: true, scenario: sc =>
        {
            fht = Fht(sc);
            var fha = Frame<FHAFrame>(sc, global::Frame.FHA);
            fha.ConfirmButton = Btn("ConfirmButton", fha.gameObject);
            fhw = Frame<FHWFrame>(sc, global::Frame.FHW);
            fhw.BgImage = Img("BG", fhw.gameObject);
            fhw.Buttonscript = Txt("ButtonText", fhw.gameObject);
            fhw.MainScript = Txt("MainScript", fhw.gameObject);
            // The animator has no controller, and the test checks only its StartAni parameter.
            anim = Child("Scenario" + n + "Animation", sc.world, typeof(Animator)).GetComponent<Animator>();
            sc.world.GetComponent<QuestTargetManager>().PlayAnimator = anim;
        });
        Assert.Equal(0, Step());
        fht.ConfirmButton.onClick.Invoke();
        Assert.Equal(1, Step());
        Assert.True(anim.GetBool("StartAni"));

        // The animation frame waits its scene's time, then 4 s more.
        Host.Frames(animationTime + 3.8f);
        Assert.Equal(1, Step());
        Host.Frames(0.4f);
        Assert.Equal(2, Step());
        Assert.True(fhw.gameObject.activeSelf);
        // The response text differs by scenario.
        Assert.StartsWith(n == 6 ? "Keep acids and bases apart." : "Stop pouring and step back.", fhw.MainScript.text);

        fhw.ButtonClick();
        Assert.Equal(3, Step());
        fht.ConfirmButton.onClick.Invoke();
        QuizOpened(s, n);
    }

    [Fact]
    public void Scenario8_WalkWatchWashExplainThenQuiz()
    {
        TutorialFHT fht = null;
        FHQFrame fhq = null;
        Scen8_Fading fading = null;
        GameObject loop = null, main = null, water = null, waterCam = null, tap = null;
        var s = Build(8, typeof(Practice8AnimManager), player: true, scenario: sc =>
        {
            // The fading component is added to the manager object before Build activates it.
            fading = sc.gm.AddComponent<Scen8_Fading>();
            fht = Fht(sc);
            fhq = Quest<FHQFrame>(sc, global::Frame.FHQ);
            Quest<FHQNFrame>(sc, global::Frame.FHQN);
            Frame<FHSNFrame>(sc, global::Frame.FHSN);

            // The looping animation has a trigger collider that the player walks into.
            loop = Box("Scenario_8_loop3", sc.world, new Vector3(0, 0, 3), Vector3.one, typeof(Animator), typeof(Scen8AnimObj));
            loop.GetComponent<Scen8AnimObj>().MainAnimator = loop.GetComponent<Animator>();
            loop.GetComponent<Collider>().isTrigger = true;
            // The main animation has Loop as child 0 and Student/Bip001 under it. It stays
            // inactive until the player reaches the loop.
            main = Child("Scenario_8_Main", sc.world, typeof(Scen8MainAnimobj));
            main.GetComponent<Scen8MainAnimobj>().CharacterCamera = sc.cam.gameObject;
            Child("Loop", main);
            Child("Bip001", Child("Student", main));
            main.SetActive(false);
            // The wash stand starts blue and inactive. The test later expects blue again once its
            // highlight is gone.
            var area = Box("TargetWashStand", sc.world, new Vector3(-12.77f, 1.3f, 2f), Vector3.one, typeof(Scen8WashAreaObj));
            area.GetComponent<Collider>().isTrigger = true;
            area.AddComponent<MeshRenderer>().sharedMaterial.color = Color.blue;
            area.SetActive(false);
            water = Child("Water", sc.world);
            water.SetActive(false);
            waterCam = Child("WaterCamera", sc.world, typeof(Camera));
            waterCam.SetActive(false);
            // The tap is given the water object and the water camera to switch on.
            tap = Box("TargetWaterTap", sc.world, new Vector3(-12.77f, 2.5f, 4f), Vector3.one * 0.3f, typeof(Scen8ClickedObj));
            tap.GetComponent<Scen8ClickedObj>().WashObject = water;
            tap.GetComponent<Scen8ClickedObj>().Watercamera = waterCam;
            tap.SetActive(false);
            sc.cam.gameObject.AddComponent<Scen8CameraTargeting>();
        });
        Assert.Equal("A student is working with a corrosive chemical.", fht.text.text);
        // The loop animation is already running before the tutorial is confirmed.
        Assert.True(loop.GetComponent<Animator>().GetBool("StartAni"));
        fht.ConfirmButton.onClick.Invoke();

        // Walking up to the first animation hides it and starts the main one.
        Assert.Equal("Walk to the desk.", fhq.text.text);
        fhq.ButtonClick();
        Input.SetAxis("Vertical", 1f);
        Assert.True(Host.Until(() => Step() == 2, 3));
        Input.SetAxis("Vertical", 0f);
        Assert.False(loop.activeSelf);
        Assert.True(main.activeSelf && Manager.Instance.UI_IsOpen);

        // After 16 s the screen darkens over 5 s; once it is dark the player is moved, and it clears again over 5 s.
        var moved = new Vector3(-12.77091f, 1.329f, -0.0237801f);
        // At 17.3 s the darkening is 1.3 s into its 5 s, and alpha is expected between 0.1 and 0.5
        // with the player not yet moved.
        Host.Frames(17.3f);
        Assert.InRange(Host.Get<float>(fading, "alpha"), 0.1f, 0.5f);
        Assert.NotEqual(moved, s.pc.transform.position);
        // The move comes within 5 s more, once alpha is over 0.99. Loop is then hidden, the fade
        // is not finished and the step is still 2.
        Assert.True(Host.Until(() => s.pc.transform.position == moved, 5));
        Assert.True(Host.Get<float>(fading, "alpha") > 0.99f);
        Assert.False(main.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(fading.IsEnd);
        Assert.Equal(2, Step());
        // Step 3 comes within 6 s, while the screen clears.
        Assert.True(Host.Until(() => Step() == 3, 6));

        // Walking into the wash area, then the tap: water runs and the water camera takes over.
        fhq.ButtonClick();
        Input.SetAxis("Vertical", 1f);
        Assert.True(Host.Until(() => Step() == 4, 3));
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(Color.blue, GameObject.Find("TargetWashStand").GetComponent<MeshRenderer>().material.color);   // highlight gone
        Assert.Equal("Click the water tap.", fhq.text.text);
        fhq.ButtonClick();
        // After pointing at the tap and away and then clicking, the water and its camera are on
        // and the main camera is off.
        PointAtThenAway(s, tap);
        Click(s, tap);
        Assert.True(water.activeSelf && waterCam.activeSelf && !s.cam.gameObject.activeSelf);

        // The explanation frame moves on when its narration ends; the last step opens the quiz.
        Assert.True(Host.Until(() => Step() == 6, 2));
        // The last tutorial text is shown before the confirm that opens scenario 8's quiz.
        Assert.Equal("Well done. Now take the quiz.", fht.text.text);
        fht.ConfirmButton.onClick.Invoke();
        QuizOpened(s, 8);
    }
}
