// VR practice scenarios 5 to 8: each test builds its Practice_ScenarioN scene (objects inactive
// with their scene names, fields set as the scene would, then activated), starts from the manager's
// Start and plays it as the controllers would, through the VRTK stand-in; the last test plays the quiz
// (Scenario5QuizManager) of scenarios 5 to 8 to the save and StudyRoom (scenario 4's branch is played
// in VrPractice1to4Tests).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VRTK;
using VRTK.Examples;
using Xunit;
using static VrScene;

/// <summary>
/// Every scene comes from Build, which goes through VrScene.Practice, so each scenario starts after
/// Host.Reset, cleared logs and cleared saves, even when one test method plays two or four
/// scenarios in a row.
/// </summary>
public class VrPractice5to8Tests
{
    /// <summary>
    /// Reads the name of the sprite on the object's Image, so the object must carry an Image whose
    /// sprite is set.
    /// </summary>
    static string Sprite(GameObject g) { return g.GetComponent<Image>().sprite.name; }

    /// <summary>
    /// Sets isKorean to 0 with no teleport, adds an AmbientSoundManager and places the controllers
    /// apart at hand height: left at (-0.3, 1, 0) and right at (0.3, 1, 0) under the rig.
    /// </summary>
    static S Build<M>(int n) where M : MonoBehaviour { return Practice<M>(n, 0, handsApart: true, ambient: true); }

    [Fact]
    public void Scenario5_DeskBookBottles_WrongFirstAndWrongPairRetry_RightPairToQuiz()
    {
        var s = Build<PracticeScenario5Manager>(5);
        var m = Of<PracticeScenario5Manager>(s.Root);
        var card = Host.Make("ChemicalInfoUI");
        var cardImage = C("Image", card, typeof(Image));
        var groups = new GameObject[2];
        // Two groups of six bottles: group g stands at (0, 1, 4 + g), so group 1 is at z 5 and
        // group 2 at z 6, with a green dome for group 1 and a blue one for group 2.
        for (int g = 1; g <= 2; g++)
        {
            groups[g - 1] = At(C("Group" + g + "Bottles", null), 0f, 1f, 4f + g);
            Host.Make(g == 1 ? "ShieldDomeGreen" : "ShieldDomeBlue", groups[g - 1]);
            for (int i = 1; i <= 6; i++)
            {
                // One tooltip per bottle under Tooltips, named like its bottle; the manager fills
                // in their texts, and BottleTooltip2_3 is later expected to show "Blue 3".
                C("BottleTooltip" + g + "_" + i, s.Tips, typeof(VRTK_ObjectTooltip));
                var b = C("ChemicalBottle" + g + "_" + i, groups[g - 1], typeof(BoxCollider), typeof(Scenario5BottleColliderScript), typeof(Scenario5BottleActionScript));
                // Bottle i sits at local x = 0.5 * i, e.g. bottle 3 at 1.5; failsAndPutsBack
                // checks that a rejected bottle returns to exactly this spot.
                b.transform.localPosition = new Vector3(0.5f * i, 0f, 0f);
                Of<BoxCollider>(b).size = Vector3.one * 0.2f;
                var a = Of<Scenario5BottleActionScript>(b);
                // Without isGrabbable the VRTK_InteractGrab.Grab call in put would not succeed and
                // its assertion would fail.
                a.isGrabbable = true;
                // Wire takes name/value pairs and sets each named member on the action script, so
                // every value must sit right after its name.
                Wire(a, "BottleGroupNum", g, "BottleNum", i, "VRSceneManager", s.Root, "Tooltips", s.Tips, "ChemicalInfoUI", card, "ChemicalInfoImageObj", cardImage);
            }
        }
        // The cart stands at (3, 0, 3) and its collider at (3, 1, 3); put moves each bottle onto
        // the collider's position.
        var cart = At(C("Cart", null, typeof(MeshRenderer), typeof(HighlightingObject)), 3f, 0f, 3f);
        var cartCollider = At(C("CartCollider", cart, typeof(BoxCollider), typeof(CartColliderScript)), 3f, 1f, 3f);
        C("Scenario5BookTooltip", s.Tips, typeof(VRTK_ObjectTooltip));
        // The book's UI panel is built inactive and only appears after the desk book is used.
        var bookUI = Host.Make("Scenario5BookUI", null, typeof(TextReader), typeof(Scenario5BookScript));
        var ui = Of<Scenario5BookScript>(bookUI);
        Wire(ui, "EyeCamera", s.Eye, "ControllerLeft", s.Left, "ControllerRight", s.Right, "VRSceneManager", s.Root, "FollowingMenu", s.Follow, "TR", Of<TextReader>(bookUI),
            "Page", C("Page", bookUI, typeof(Image)), "PageNum", C("PageNum", bookUI, typeof(Text)), "CheckMark", C("CheckMark", bookUI));
        C("MenuBtn", ui.CheckMark, typeof(Image), typeof(Button));
        // The desk book stands at (-1, 1, 4), with the animator that plays its opening before the
        // UI appears.
        var book = At(C("Scenario5Book", null, typeof(TextReader), typeof(Animator), typeof(BoxCollider), typeof(Scenario5BookActionScript)), -1f, 1f, 4f);
        C("Text", C("Canvas", C("File_New", book)), typeof(Text));
        // isUsable must be true, or the VRTK_InteractUse.Use assertion inside Use fails.
        Of<Scenario5BookActionScript>(book).isUsable = true;
        Wire(Of<Scenario5BookActionScript>(book), "VRSceneManager", s.Root, "Scenario5BookUI", bookUI, "CameraEye", s.Eye, "Tooltips", s.Tips,
            "TR", Of<TextReader>(book), "OpeningAnimator", Of<Animator>(book));
        var q = MakePanel(s, "Scenario5Quiz", typeof(Scenario5QuizManager));
        Wire(m, "TooltipCollection", s.Tips, "HideWhenQuizShow", s.Hide, "Desk1", At(C("Desk1", null), 0f, 0f, 5f), "Desk2", At(C("Desk2", null), 0f, 0f, 6f),
            "CartCollider", cartCollider, "Group1Bottles", groups[0], "Group2Bottles", groups[1], "Scenario5Quiz", q.Obj,
            "Group1Mark", Host.Make("Group1Mark"), "Group2Mark", Host.Make("Group2Mark"), "CartMark", Host.Make("CartMark"), "Cart", cart);
        // Grabs the named bottle with the right controller and expects the info card to show its
        // sprite: the name after "ChemicalBottle" is appended, so ChemicalBottle2_3 gives
        // ChemicalMaterialInfo2_3. It then moves the controller onto the cart collider, waits 0.1
        // s and releases, after which the card must be hidden.
        Action<string> put = name =>
        {
            var b = GameObject.Find(name);
            Assert.True(Of<VRTK_InteractGrab>(s.Right).Grab(b));
            Assert.True(card.activeSelf);
            Assert.Equal("ChemicalMaterialInfo" + name.Substring(14), Sprite(cardImage));
            // Shifts the controller by the vector from the bottle to the cart collider, which is
            // exactly the bottle's offset from the collider.
            s.Right.transform.position += cartCollider.transform.position - b.transform.position;
            Host.Frames(0.1f);
            Of<VRTK_InteractGrab>(s.Right).Release();
            Assert.False(card.activeSelf);
        };
        // After a bad placement the manager must reach failure step 11 within 3 s with the retry
        // message, then return to step 8 within 7.5 s. The bottle must then be back at its local
        // spot, where name[16] is the bottle digit ('3' in ChemicalBottle2_3 gives x 1.5), and the
        // cart collider must count no bottles.
        Action<string> failsAndPutsBack = name =>
        {
            Reach(() => m.nowStep == 11, 3f, "failure step");
            Assert.Equal("Those bottles must not be stored together. Try again.", Txt(s.FollowText));
            Reach(() => m.nowStep == 8, 7.5f, "back to step 8");
            Assert.Equal(new Vector3(0.5f * (name[16] - '0'), 0f, 0f), GameObject.Find(name).transform.localPosition);
            Assert.Equal(0, Of<CartColliderScript>(cartCollider).CollidedObjNumber);
        };

        StartAndPressOk(s, 0.1f, "Move two chemicals that may be stored together to the cart.");
        Reach(() => m.nowStep == 7, 1f, "step 7");
        Assert.Equal("Walk to the desks with the bottles.", Txt(s.FollowText));
        Assert.Equal("Blue 3", s.Tips.transform.Find("BottleTooltip2_3").GetComponent<VRTK_ObjectTooltip>().displayText);
        Assert.True(m.Group1Mark.activeSelf && groups[0].transform.Find("ShieldDomeGreen").gameObject.activeSelf);
        Assert.Equal("Chemical storage guide", Txt(book.transform.Find("File_New/Canvas/Text").gameObject));

        // Using the book plays its opening first, so the UI is awaited for up to 2 s instead of
        // being expected at once.
        Use(s.Right, book);
        Reach(() => bookUI.activeSelf, 2f, "book opened");
        Host.Frames(0.2f);
        Assert.False(s.Follow.activeSelf);
        Assert.Equal("- 1/3 -", Txt(ui.PageNum));
        // Page 2 is reached before the check mark is toggled, so the On sprite and the
        // CheckBtnOnOff clip on VRSceneManager's AudioSource belong to page 2.
        ui.TurnToNextPage();
        ui.CheckMarkOnOff();
        Assert.Equal("Btn_CheckOn_normal", Sprite(ui.CheckMark.transform.Find("MenuBtn").gameObject));
        Assert.Equal("CheckBtnOnOff", Of<AudioSource>(s.Root).clip.name);
        // A second use closes the UI at once. When it reopens it is still on page 2, so the page
        // survives a close.
        Use(s.Right, book);
        Assert.False(bookUI.activeSelf);
        Reach(() => bookUI.activeSelf, 2f, "book opened again");
        Assert.Equal("- 2/3 -", Txt(ui.PageNum));
        Assert.Equal("Scenario5Book_2_En", Sprite(ui.Page));
        ui.TurnToNextPage();
        Assert.Equal("Scenario5Book_3_En", Sprite(ui.Page));
        // The check mark shows Off on page 3 although it was switched on at page 2.
        Assert.Equal("Btn_CheckOff_normal", Sprite(ui.CheckMark.transform.Find("MenuBtn").gameObject));
        // CloseBookOfIndex(5) hides the UI and brings the following menu back.
        ui.CloseBookOfIndex(5);
        Assert.True(s.Follow.activeSelf && !bookUI.activeSelf);

        // Step 7 holds for 0.5 s with the eye at the rig origin; only moving the eye to local z 3,
        // toward the desks at z 5 and 6, lets step 8 start.
        Host.Frames(0.5f);
        Assert.Equal(7, m.nowStep);
        s.Eye.transform.localPosition = new Vector3(0f, 1.6f, 3f);
        Reach(() => m.nowStep == 8, 1f, "step 8");
        Assert.Equal("Put a bottle of the green group on the cart.", Txt(s.FollowText));
        Assert.True(m.CartMark.activeSelf && cart.GetComponent<HighlightingObject>().isHighlighting);

        // A blue bottle placed first at step 8 fails, which is the wrong-first case.
        put("ChemicalBottle2_3");
        failsAndPutsBack("ChemicalBottle2_3");
        put("ChemicalBottle1_1");
        Reach(() => m.nowStep == 9, 2.5f, "step 9");
        Assert.Equal("Now put a bottle of the blue group on the cart.", Txt(s.FollowText));
        Assert.True(m.Group2Mark.activeSelf && !m.Group1Mark.activeSelf);
        // At step 9 a wrong second bottle sends the whole task back to step 8, so green bottle 1_1
        // has to be put again.
        put("ChemicalBottle2_1");
        failsAndPutsBack("ChemicalBottle2_1");

        put("ChemicalBottle1_1");
        Reach(() => m.nowStep == 9, 2.5f, "step 9 again");
        // Two green bottles are also a wrong pair and fail.
        put("ChemicalBottle1_2");
        failsAndPutsBack("ChemicalBottle1_2");
        put("ChemicalBottle1_1");
        Reach(() => m.nowStep == 9, 2.5f, "step 9 after two green bottles");
        // Green 1_1 followed by blue 2_3 is the pair that leads to success step 10.
        put("ChemicalBottle2_3");
        Reach(() => m.nowStep == 10, 3f, "success step");
        Assert.Equal("Right. These two can be stored together. Now take the quiz.", Txt(s.FollowText));
        Reach(() => q.Obj.activeSelf, 8.5f, "quiz");
        Assert.False(s.Hide.activeSelf);
        Assert.Equal("Where do you go when toxic gas leaks?", Txt(q.Text));
        // Calling MissionSuccessStep while the quiz is showing returns to step 8 within 0.5 s, and
        // the pair can be placed again to reach step 10 a second time.
        m.MissionSuccessStep();
        Reach(() => m.nowStep == 8, 0.5f, "bottle step after the quiz");
        put("ChemicalBottle1_1");
        Reach(() => m.nowStep == 9, 2.5f, "step 9 after the quiz");
        put("ChemicalBottle2_3");
        Reach(() => m.nowStep == 10, 3f, "success after the quiz");
        // Debug.errors gathers the logged errors, and joining them to an empty string proves none
        // were logged during the whole run.
        Assert.Equal("", string.Join("\n", Debug.errors));
    }

    /// <summary>Scenarios 6 and 7 share their manager's code: explanation, animation for its time, response panel, quiz.</summary>
    static void PlayAnimationScenario<M>(int n, float duration, string status, string response) where M : MonoBehaviour
    {
        var s = Build<M>(n);
        var animator = Of<Animator>(C("Incident", null, typeof(Animator)));
        var resp = MakePanel(s, "IncidentResponse", typeof(Scenario4Response));
        // The quiz panel is named per scenario but uses the same Scenario5QuizManager as scenario
        // 5.
        var q = MakePanel(s, "Scenario" + n + "Quiz", typeof(Scenario5QuizManager));
        Wire(Of<M>(s.Root), "MainAnimator", animator, "IncidentResponse", resp.Obj, "ScenarioQuiz", q.Obj);
        // nowStep is read by name through Host.Get on every call, so each Reach sees the current
        // step.
        Func<int> step = () => Host.Get<int>(Of<M>(s.Root), "nowStep");

        StartAndPressOk(s, 0.1f, status);
        Host.Frames(0.5f);
        // Half a second after OK the animation has not started yet; it must start within the
        // following second.
        Assert.False(animator.GetBool("StartAni"));
        Reach(() => animator.GetBool("StartAni"), 1f, "animation");
        Reach(() => step() == 2, 0.1f, "step 2");
        // The response panel may not show before duration + 3.5 s and must show within one more
        // second, e.g. between 23.5 s and 24.5 s for scenario 6's 20 s.
        Host.Frames(duration + 3.5f);
        Assert.False(resp.Obj.activeSelf);
        Reach(() => resp.Obj.activeSelf, 1f, "response");
        Assert.Equal(response, Txt(resp.Text));
        Assert.Equal("OK", Answer(resp, 1));
        // Answer 1 is the single OK button; choosing it hides the panel at once, and step 3 with
        // the quiz follows.
        Of<Scenario4Response>(resp.Obj).GetUserAnswer(1);
        Assert.False(resp.Obj.activeSelf);
        Reach(() => step() == 3, 1f, "step 3");
        Assert.Equal("You have seen how to respond. Now take the quiz.", Txt(s.FollowText));
        Reach(() => q.Obj.activeSelf, 4.5f, "quiz");
        Assert.Equal("", string.Join("\n", Debug.errors));
    }

    [Fact]
    public void Scenarios6And7_ExplanationThenAnimation_ResponseClosed_QuizFollows()
    {
        // Scenario 6 runs with a 20 s animation and scenario 7 with 25 s; each call builds a fresh
        // scene.
        PlayAnimationScenario<PracticeScenario6Manager>(6, 20f, "A student is putting acids and bases away. Watch what happens.",
            "\nKeep acids and bases apart.\nLeave the room and report the fumes.");
        PlayAnimationScenario<PracticeScenario7Manager>(7, 25f, "A student is pouring waste liquids together. Watch what happens.",
            "\nStop pouring and step back.\nKeep reacting waste liquids apart.");
    }

    [Fact]
    public void Scenario8_DeskThenBurnFade_WalkToWaterAndOpenTap_BothHandsInWater_Quiz()
    {
        var s = Build<PracticeScenario8Manager>(8);
        var m = Of<PracticeScenario8Manager>(s.Root);
        // Each side gets an arm, a long arm model with a 0.1 box collider and skinned mesh, and a
        // hand with a short hand model. All are wired under side-prefixed names such as
        // LeftLongArmModel.
        foreach (var side in new[] { "Left", "Right" })
        {
            var ctl = side == "Left" ? s.Left : s.Right;
            var arm = C(side + "Arm", ctl);
            var model = C(side + "LongArmModel", arm, typeof(BoxCollider), typeof(SkinnedMeshRenderer));
            Of<BoxCollider>(model).size = Vector3.one * 0.1f;
            var handObj = Host.Make(side + "Hand", ctl);
            Wire(m, side + "Controller", ctl, side + "Arm", arm, side + "LongArmModel", model, side + "Hand", handObj, side + "ShortHandModel", C(side + "ShortHandModel", handObj));
        }
        // The second animated object gets thirteen named parts. The first part must be active
        // while the screen is black, and every part must be inactive once it fades back.
        var second = Host.Make("AniObject2nd");
        var parts = new[] { "A2_ mask_001", "A2_body_001", "A2_eyebrow_001", "A2_eyes wear_a001", "A2_eyes wear_b001", "A2_eyes_001", "A2_gas mask_a001",
            "A2_gas mask_b001", "A2_gloves_001", "A2_lab_coat_001", "A2_pants_001", "A2_shoes_001", "Bip001" }.Select(n => C(n, second)).ToArray();
        var tap = C("WaterTap", null, typeof(MeshRenderer), typeof(HighlightingObject), typeof(WaterTapScript));
        Of<WaterTapScript>(tap).isUsable = true;
        Of<WaterTapScript>(tap).VRSceneManager = s.Root;
        // The water trigger box is 0.3 wide at (0, 1, 10.5), where the controllers are put later
        // to count as hands in the water.
        var water = At(C("WaterCollider", null, typeof(BoxCollider), typeof(WaterColliderCheck)), 0f, 1f, 10.5f);
        Of<BoxCollider>(water).isTrigger = true; Of<BoxCollider>(water).size = Vector3.one * 0.3f;
        var resp = MakePanel(s, "IncidentResponse", typeof(Scenario4Response));
        var q = MakePanel(s, "Scenario8Quiz", typeof(Scenario5QuizManager));
        // The quiz panel is wired to the field named Scenario4Quiz, as that name stands on this
        // manager.
        Wire(m, "MainAnimator", Of<Animator>(C("Incident", null, typeof(Animator))), "IncidentResponse", resp.Obj, "Scenario4Quiz", q.Obj,
            "EffectSoundM1", C("EffectSound1", null, typeof(AudioSource)), "EffectSoundM2", C("EffectSound2", null, typeof(AudioSource)),
            "SteamVRSDK", C("SDKSetup", null, typeof(VRTK_SDKSetup)), "DeskMark", At(Host.Make("DeskMark"), 0f, 0f, 5f), "WaterMark1", At(Host.Make("WaterMark1"), 0f, 0f, 10f),
            "WaterMark2", Host.Make("WaterMark2"), "AniObject1st", C("AniObject1st", null), "AniObject2nd", second,
            "OBIEmitter", C("ObiEmitter", null, typeof(Obi.ObiEmitter)), "WaterTap", tap, "WaterCollider", water);
        // The emitter speed starts at 1, so the 0 checked after OK shows that the start sequence
        // stops the water.
        Of<Obi.ObiEmitter>(m.OBIEmitter).speed = 1f;

        StartAndPressOk(s, 0.1f, "A student is working with a corrosive chemical. Watch what happens.");
        Assert.Equal(0f, Of<Obi.ObiEmitter>(m.OBIEmitter).speed);
        Reach(() => m.nowStep == 2, 1.5f, "step 2");
        Assert.Equal("Walk to the desk.", Txt(s.FollowText));
        Assert.True(m.DeskMark.activeSelf && m.MainAnimator.GetBool("StartAni"));
        // Using the tap at step 2 still succeeds as a VRTK use; three seconds on, only the music
        // volume is checked, to differ from 0.1.
        Use(s.Right, tap);
        Host.Frames(3f);
        Assert.NotEqual(0.1f, Of<AudioSource>(m.BGMusicManager).volume);
        // Moving the rig to z 3.5, toward the desk mark at z 5, starts step 3. That step swaps the
        // first animated object for the second and hides the mark and the guide.
        s.Rig.transform.position = new Vector3(0f, 0f, 3.5f);
        Reach(() => m.nowStep == 3, 1f, "step 3");
        Assert.True(second.activeSelf && !m.AniObject1st.activeSelf && !m.DeskMark.activeSelf && !s.Follow.activeSelf);
        // No fade may happen within 16.2 s of step 3. Within the next 0.5 s exactly two fades must
        // have been counted and the target must be black.
        int fades = SteamVR_Fade.fadeCount;
        Host.Frames(16.2f);
        Assert.Equal(fades, SteamVR_Fade.fadeCount);
        Reach(() => SteamVR_Fade.fadeCount == fades + 2 && SteamVR_Fade.targetColor == Color.black, 0.5f, "fade to black");
        Assert.True(parts[0].activeSelf);
        Reach(() => SteamVR_Fade.targetColor == Color.clear, 3.5f, "fade back");
        Assert.True(parts.All(p => !p.activeSelf));
        // After the fade back the right arm shows the damaged-skin material.
        Assert.Equal("Pepper_DamagedHand_skin_color", Of<SkinnedMeshRenderer>(m.RightLongArmModel).sharedMaterial.name);
        Reach(() => m.nowStep == 4, 0.5f, "step 4");
        Assert.Equal("Walk to the sink.", Txt(s.FollowText));

        // Moving the rig to z 9, toward the water mark at z 10, starts step 5. There the tap is
        // highlighted and the left arm model's collider becomes a trigger.
        s.Rig.transform.position = new Vector3(0f, 0f, 9f);
        Reach(() => m.nowStep == 5, 1f, "step 5");
        Assert.Equal("Use the water tap.", Txt(s.FollowText));
        Assert.True(m.WaterMark2.activeSelf && Of<HighlightingObject>(tap).isHighlighting && Of<BoxCollider>(m.LeftLongArmModel).isTrigger);
        // The tap opens with a delay: the step is still 5 after 0.9 s and must be 6 by 1.2 s. The
        // water then speeds up to 3 within 0.2 s and its sound follows within 0.6 s.
        Use(s.Right, tap);
        Host.Frames(0.9f);
        Assert.Equal(5, m.nowStep);
        Reach(() => m.nowStep == 6, 0.3f, "step 6");
        Assert.Equal("Hold both hands under the water.", Txt(s.FollowText));
        Assert.Equal("TapOpening", Of<AudioSource>(m.EffectSoundM1).clip.name);
        Assert.False(m.WaterMark2.activeSelf || Of<HighlightingObject>(tap).isHighlighting);
        Reach(() => Of<Obi.ObiEmitter>(m.OBIEmitter).speed == 3f, 0.2f, "water");
        Reach(() => Of<AudioSource>(m.EffectSoundM2).clip != null, 0.6f, "water sound");

        // One hand in the water only sets leftHandDone; the response panel waits until the right
        // hand is in the water too.
        At(s.Left, 0f, 1f, 10.5f);
        Host.Frames(0.5f);
        Assert.True(Of<WaterColliderCheck>(water).leftHandDone);
        Assert.False(resp.Obj.activeSelf);
        At(s.Right, 0f, 1f, 10.5f);
        Reach(() => resp.Obj.activeSelf, 0.5f, "response");
        Assert.Equal("\nRinse the skin under running water.\nTake off contaminated clothing.", Txt(resp.Text));
        Of<Scenario4Response>(resp.Obj).GetUserAnswer(1);
        Reach(() => m.nowStep == 7, 1f, "step 7");
        Assert.Equal("Well done. Now take the quiz.", Txt(s.FollowText));
        Reach(() => q.Obj.activeSelf, 4.5f, "quiz");
        Assert.Equal("How long do you rinse an eye splashed with a chemical?", Txt(q.Text));
        Assert.Equal("", string.Join("\n", Debug.errors));
    }

    /// <summary>One scenario's quiz opened as its manager's ShowQuiz does: its question and answers, a wrong answer returns the question, the right one saves and loads StudyRoom.</summary>
    static void PlayQuiz<M>(int n, string question, string[] answers, int wrong, int right) where M : MonoBehaviour
    {
        var s = Build<M>(n);
        var q = MakePanel(s, "Scenario" + n + "Quiz", typeof(Scenario5QuizManager));
        var quiz = Of<Scenario5QuizManager>(q.Obj);
        // Only scenario 5's manager gets a tooltip collection and only scenario 8's an emitter;
        // the others run with Practice's wiring alone.
        if (n == 5) Wire(Of<M>(s.Root), "TooltipCollection", s.Tips);
        if (n == 8) Wire(Of<M>(s.Root), "OBIEmitter", C("ObiEmitter", null, typeof(Obi.ObiEmitter)));
        // The quiz panel is activated directly 0.1 s after the scene starts, without pressing the
        // status panel's OK.
        s.Root.SetActive(true);
        Host.Frames(0.1f);
        q.Obj.SetActive(true);
        Assert.Equal(question, Txt(q.Text));
        // Unused answer slots have empty text and are dropped, so scenario 7's O/X quiz compares
        // against two entries.
        Assert.Equal(answers, Enumerable.Range(1, 4).Select(i => Answer(q, i)).Where(a => a != "").ToArray());
        WrongThenRight(q, quiz.GetUserAnswer, wrong, right, n);
    }

    [Fact]
    public void QuizOfScenarios5To8_WrongReturnsQuestion_RightSavesAndLoadsStudyRoom()
    {
        PlayQuiz<PracticeScenario5Manager>(5, "Where do you go when toxic gas leaks?", new[] { "Stay at the bench", "Out of the lab, upwind", "Into the store room", "Under the desk" }, 1, 2);
        PlayQuiz<PracticeScenario6Manager>(6, "How are acids and bases stored?", new[] { "On the same shelf", "Apart, each in its own cabinet", "On the floor" }, 1, 2);
        // Scenario 7 is a true/false quiz where O (answer 1) is right and X (answer 2) is the
        // wrong pick.
        PlayQuiz<PracticeScenario7Manager>(7, "Waste liquids that react together go in separate containers.", new[] { "O", "X" }, 2, 1);
        PlayQuiz<PracticeScenario8Manager>(8, "How long do you rinse an eye splashed with a chemical?", new[] { "A few seconds", "One minute", "At least 15 minutes", "No need to rinse" }, 4, 3);
    }
}
