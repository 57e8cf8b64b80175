// VR practice scenarios 1 to 4: each test builds its Practice_ScenarioN scene (objects inactive
// with their scene names, fields set as the scene would, then activated), starts from the manager's
// Start and plays it as the controllers would, through the VRTK stand-in, to its quiz and the save.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VRTK;
using VRTK.Examples;
using Xunit;
using static VrScene;

public class VrPractice1to4Tests
{
    /// <summary>
    /// Any object a manager highlights gets MeshRenderer and HighlightingObject first, followed by
    /// the extra types.
    /// </summary>
    static GameObject Lit(string n, GameObject p, params Type[] more) { return C(n, p, new[] { typeof(MeshRenderer), typeof(HighlightingObject) }.Concat(more).ToArray()); }
    /// <summary>
    /// Passing null releases whatever the hand holds; otherwise the grab must succeed, so a refused
    /// grab fails the test at the call.
    /// </summary>
    static void Grab(GameObject hand, GameObject obj) { if (obj == null) Of<VRTK_InteractGrab>(hand).Release(); else Assert.True(Of<VRTK_InteractGrab>(hand).Grab(obj)); }

    static void Tips(S s, params string[] names)
    {
        // Each named tooltip gets a TooltipCanvas with front and reverse texts, all under s.Tips.
        foreach (var n in names) { var c = C("TooltipCanvas", C(n, s.Tips, typeof(VRTK_ObjectTooltip))); C("UITextFront", c, typeof(Text)); C("UITextReverse", c, typeof(Text)); }
    }
    /// <summary>
    /// Sets the grab and use flags on the script itself and returns it so it can be passed straight
    /// on.
    /// </summary>
    static T Io<T>(GameObject g, bool grab, bool use) where T : VRTK_InteractableObject { var io = Of<T>(g); io.isGrabbable = grab; io.isUsable = use; return io; }

    /// <summary>
    /// All four scenarios are built with teleport enabled.
    /// </summary>
    static S Build<M>(int n, int isKorean) where M : MonoBehaviour { return Practice<M>(n, isKorean, teleport: true); }

    /// <summary>The nitric acid MSDS book (NitricAcidMSDSScript), shared by scenarios 1 and 2.</summary>
    static NitricAcidMSDSScript Book(S s)
    {
        // The tests wait for this book to become active after the booklet is used, then drive it
        // with page turns and check marks.
        var g = Host.Make("NitricAcidMSDSBook", null, typeof(TextReader), typeof(NitricAcidMSDSScript));
        var b = Of<NitricAcidMSDSScript>(g);
        b.EyeCamera = s.Eye; b.ControllerLeft = s.Left; b.ControllerRight = s.Right; b.VRSceneManager = s.Root; b.TR = Of<TextReader>(g);
        b.MainMenuUI = s.Menu; b.FollowingMenu = s.Follow;
        b.Page = C("Page", g, typeof(Image)); b.PageNum = C("PageNum", g, typeof(Text));
        // CheckMark holds a MenuBtn child; CheckMarkBtn and BackBtn carry Highlighting2DUI.
        b.CheckMark = C("CheckMark", g); C("MenuBtn", b.CheckMark, typeof(Image), typeof(Button));
        b.Description = C("Description", g); C("Description", b.Description, typeof(Text));
        b.CheckMarkBtn = C("CheckMarkBtn", g, typeof(Image), typeof(Highlighting2DUI));
        b.BackBtn = C("BackBtn", g, typeof(Image), typeof(Highlighting2DUI));
        return b;
    }

    /// <summary>An MSDS booklet with the nested child the managers highlight.</summary>
    static GameObject Msds<T>(S s, NitricAcidMSDSScript book) where T : VRTK_InteractableObject
    {
        // The booklet stands at (0, 1, 5); in scenario 2, moving the eye to z 4.2 near it is what
        // completes step 2.
        var g = At(C("MSDS", null, typeof(Animator), typeof(BoxCollider), typeof(T)), 0f, 1f, 5f);
        // The nested path file_anl (1)/file_ani_002/file_ani_001 ends in the model the managers
        // highlight.
        Lit("file_ani_001", C("file_ani_002", C("file_anl (1)", g)));
        Wire(Io<T>(g, false, true), "VRSceneManager", s.Root, "CameraRig", s.Rig, "Tooltips", s.Tips, "MSDSUI", book.gameObject, "OpeningAnimator", Of<Animator>(g));
        return g;
    }

    /// <summary>Ticks the pages (1-based) in the order given, turning pages forward as a user would.</summary>
    static void Tick(NitricAcidMSDSScript b, params int[] pages)
    {
        // at is the current page, starting at 1; for pages 2, 4, 10, 11 it turns once and ticks,
        // twice and ticks, six times and ticks, then once and ticks. Pages must ascend, since a
        // smaller page just ticks the current page again.
        int at = 1;
        foreach (int p in pages) { for (; at < p; at++) b.TurnToNextPage(); b.CheckMarkOnOff(); }
    }

    [Fact]
    public void Scenario1_BottleThenMsdsPages_WrongSetRetries_QuizMarksDone()
    {
        var s = Build<PracticeScenario1Manager>(1, 0);
        var m = Of<PracticeScenario1Manager>(s.Root);
        Tips(s, "MSDSTooltip", "NitricAcidBottleTooltip");
        var bottle = Lit("NitricAcidBottle", null, typeof(Scenario1BottleScript));
        Io<Scenario1BottleScript>(bottle, true, false).ToolTips = s.Tips;
        var book = Book(s);
        var q = MakePanel(s, "Scenario1Quiz", typeof(Scenario1QuizManager));
        Wire(m, "TooltipCollection", s.Tips, "HideWhenQuizShow", s.Hide, "NitricAcidBottle", bottle, "MSDS", Msds<Scenario1MSDSScript>(s, book), "MSDSBookUI", book.gameObject,
            "Scenario1Quiz", q.Obj, "ExperimentGoggle", C("ExperimentGoggle", null), "LeftDoor", Lit("LeftDoor", null), "RightDoor", Lit("RightDoor", null),
            "CabinetMark", Host.Make("CabinetMark"), "BottleMark", Host.Make("BottleMark"), "MSDSMark", Host.Make("MSDSMark"));
        Lit("Model", m.ExperimentGoggle);

        StartAndPressOk(s, 1f, "Nitric acid has spilled. Check the bottle and its MSDS.");
        Reach(() => m.nowStep == 7, 1f, "step 7");
        Assert.Equal("Pick up the nitric acid bottle and put it down.", Txt(s.FollowText));
        Assert.True(m.BottleMark.activeSelf && Of<HighlightingObject>(bottle).isHighlighting);
        // Holding the bottle leaves step 7 in place; only the release moves to step 8, which swaps
        // the bottle mark for the MSDS mark.
        Grab(s.Right, bottle);
        Host.Frames(0.2f);
        Assert.Equal(7, m.nowStep);
        Grab(s.Right, null);
        Reach(() => m.nowStep == 8, 1f, "step 8");
        Assert.True(m.MSDSMark.activeSelf && !m.BottleMark.activeSelf);

        Use(s.Right, m.MSDS);
        Reach(() => book.gameObject.activeSelf, 2f, "book opened");
        // Ticking pages 1 to 4 closes the book with AllCheckMarkRight false, shows the failure
        // step 10, and within 11 s returns to step 8.
        Tick(book, 1, 2, 3, 4);
        Assert.False(book.gameObject.activeSelf || m.AllCheckMarkRight);
        Reach(() => m.nowStep == 10, 1f, "failure step");
        Assert.Equal("Those pages are not right. Check the MSDS again.", Txt(s.FollowText));
        Reach(() => m.tobeStep == 8 && m.nowStep == 8, 11f, "back to the MSDS");

        Use(s.Right, m.MSDS);
        Reach(() => book.gameObject.activeSelf, 2f, "book opened again");
        // Pages 2, 4, 10 and 11 are the set that closes the book with AllCheckMarkRight true and
        // moves on to step 9.
        Tick(book, 2, 4, 10, 11);
        Assert.True(m.AllCheckMarkRight && !book.gameObject.activeSelf);
        Reach(() => m.nowStep == 9, 1f, "step 9");
        Assert.Equal("Well done. Now take the quiz.", Txt(s.FollowText));
        Reach(() => q.Obj.activeSelf, 7.5f, "quiz");
        Assert.False(s.Hide.activeSelf);
        Assert.Equal("What do you check first about a spilled chemical?", Txt(q.Text));

        var quiz = Of<Scenario1QuizManager>(q.Obj);
        // The first answer is followed by 5.1 s of frames, after which QuizIndex is 2 and the
        // second question is shown.
        quiz.GetUserAnswer(1);
        Host.Frames(5.1f);
        Assert.Equal(2, quiz.QuizIndex);
        Assert.Equal("What do you do first when nitric acid spills?", Txt(q.Text));
        Assert.Equal("Warn others and leave", Answer(q, 4));
        WrongThenRight(q, quiz.GetUserAnswer, 1, 4, 1);
    }

    [Fact]
    public void Scenario2_MsdsThenLabelOnBottle_WrongPagePutsBack_RightPageToQuiz()
    {
        var s = Build<PracticeScenario2Manager>(2, 1);
        var m = Of<PracticeScenario2Manager>(s.Root);
        Tips(s, "MSDSTooltip", "GHSLabelTooltip", "ChemicalBottleTooltip");
        var book = Book(s);
        // The bottle at (3, 1, 0) has three small box colliders stacked 0.3 apart, and the label
        // at (-1, 1, 0) has a small trigger collider that touches them as the left hand moves.
        var bottle = At(Lit("ChemicalBottle", null, typeof(BottleActionScript)), 3f, 1f, 0f);
        var label = At(Lit("GHS_Label", null, typeof(GHSLabelActionScript)), -1f, 1f, 0f);
        C("LabelImage", C("Canvas", label), typeof(Image)); C("Effect_06", label);
        var touch = C("2ndCollider", label, typeof(BoxCollider), typeof(GHSLabel2ndColliderScript));
        Of<BoxCollider>(touch).isTrigger = true; Of<BoxCollider>(touch).size = Vector3.one * 0.1f;
        Wire(Of<GHSLabel2ndColliderScript>(touch), "VRSceneManager", s.Root, "ChemicalBottle", bottle);
        Wire(Io<GHSLabelActionScript>(label, true, true), "VRSceneManager", s.Root, "ChemicalBottle", bottle, "Tooltips", s.Tips);
        var attached = Host.Make("AttachedLabel", bottle, typeof(MeshRenderer));
        // i + 1 is added as integers before joining the string, so i = 0 names "1BCollider" at y
        // 1, up to "3BCollider" at y 1.6.
        for (int i = 0; i < 3; i++) Of<BoxCollider>(At(C(i + 1 + "BCollider", bottle, typeof(BoxCollider)), 3f, 1f + 0.3f * i, 0f)).size = Vector3.one * 0.1f;
        Wire(Io<BottleActionScript>(bottle, true, false), "GHSLabel", label, "Tooltips", s.Tips);
        // Each hand starts at the object it will grab: left at the label, right at the bottle.
        At(s.Left, -1f, 1f, 0f); At(s.Right, 3f, 1f, 0f);
        var q = MakePanel(s, "Scenario2Quiz", typeof(Scenario2QuizManager));
        Wire(m, "TooltipCollection", s.Tips, "HideWhenQuizShow", s.Hide, "ControllerLeft", s.Left, "ControllerRight", s.Right, "MSDS", Msds<MSDSActionScript>(s, book),
            "GHS_Label", label, "ChemicalBottle", bottle, "MSDSBookUI", book.gameObject, "MSDSMark", Host.Make("MSDSMark"), "GHSMark", Host.Make("GHSMark"),
            "Scenario2Quiz", q.Obj, "Quiz1QuestionText", q.Text, "QuizBG", q.Bg,
            "QuizSuccessMsgImage", q.Ok, "QuizFailureMsgImage", q.No);
        // Fills the four fields named Quiz1Answer1Text to Quiz1Answer4Text with the panel's answer
        // texts.
        for (int i = 1; i <= 4; i++) Host.Set(m, "Quiz1Answer" + i + "Text", AnswerText(q, i));
        Action holdAndLabel = () =>
        {
            Grab(s.Left, label); Grab(s.Right, bottle);
            Reach(() => m.nowStep == 5, 1f, "step 5");
            Assert.Equal("라벨을 사용해 쪽을 고르고 병에 대세요.", Txt(s.FollowText));
            Use(s.Left, label);
            // The hand holding the label visits each bottle collider height in turn, one 0.06 s
            // frame run per collider.
            for (int i = 0; i < 3; i++) { At(s.Left, 3f, 1f + 0.3f * i, 0f); Host.Frames(0.06f); }
        };

        StartAndPressOk(s, 1f, "라벨이 없는 시약병이 있습니다. MSDS를 보고 라벨을 붙이세요.");
        Reach(() => m.nowStep == 2, 1f, "step 2");
        Assert.Equal("MSDS로 걸어가세요.", Txt(s.FollowText));
        // Standing still for 0.2 s does not complete step 2; moving the eye to z 4.2 below does.
        Host.Frames(0.2f);
        Assert.Equal(2, m.nowStep);
        s.Eye.transform.localPosition = new Vector3(0f, 1.6f, 4.2f);
        Reach(() => m.nowStep == 3, 1f, "step 3");
        Use(s.Right, m.MSDS);
        Reach(() => book.gameObject.activeSelf, 2f, "book opened");
        // One turn and a tick mark page 2 of 13 and play CheckBtnOnOff on the root; closing with
        // index 2 leads to step 4 and shows the GHS mark.
        book.TurnToNextPage();
        book.CheckMarkOnOff();
        Assert.Equal("- 2/13 -", Txt(book.PageNum));
        Assert.Equal("CheckBtnOnOff", Of<AudioSource>(s.Root).clip.name);
        book.CloseBookOfIndex(2);
        Reach(() => m.nowStep == 4, 1f, "step 4");
        Assert.True(m.GHSMark.activeSelf);
        s.Eye.transform.localPosition = new Vector3(0f, 1.6f, 0f);

        // The first labelling records AttachedLabelPage 2 and is judged wrong; after releasing
        // both hands, step 4 returns with the label back at (-1, 1, 0), the attached label hidden
        // and BCollide1 cleared.
        holdAndLabel();
        Reach(() => m.nowStep == 6, 1f, "result");
        Assert.True(attached.activeSelf);
        Assert.Equal(2, Of<BottleActionScript>(bottle).AttachedLabelPage);
        Assert.Equal("틀린 라벨입니다. 라벨과 병을 내려놓으세요.", Txt(s.FollowText));
        Reach(() => m.nowStep == 7, 5.5f, "step 7");
        Grab(s.Left, null); Grab(s.Right, null);
        Reach(() => m.nowStep == 4, 3f, "back to step 4");
        Assert.Equal(new Vector3(-1f, 1f, 0f), label.transform.localPosition);
        Assert.False(attached.activeSelf || Of<GHSLabel2ndColliderScript>(touch).BCollide1);

        // The left hand goes back to the label's start before the second try, which records page 3
        // and is judged right.
        At(s.Left, -1f, 1f, 0f);
        holdAndLabel();
        Reach(() => m.nowStep == 6, 1f, "result again");
        Assert.Equal(3, Of<BottleActionScript>(bottle).AttachedLabelPage);
        Assert.Equal("맞습니다! 올바른 라벨을 붙였습니다.", Txt(s.FollowText));
        Reach(() => m.nowStep == 9, 5.5f, "step 9");
        Reach(() => q.Obj.activeSelf, 8.5f, "quiz");
        Assert.Equal("피부에 황산이 묻으면 먼저 할 일은?", Txt(q.Text));
        Assert.Equal("많은 물로 씻는다", Answer(q, 3));
        WrongThenRight(q, m.GetUserAnswer, 1, 3, 2);
    }

    [Fact]
    public void Scenario3_CabinetThenGearInOrder_GlovesSwapHands_CloseLeadsToCheckboxQuiz()
    {
        var s = Build<PracticeScenario3Manager>(3, 0);
        var m = Of<PracticeScenario3Manager>(s.Root);
        Tips(s, "ProtectCoatTooltip", "ProtectGlovesTooltip", "ProtectMaskTooltip", "ProtectGoggleTooltip", "CabinetTooltip");
        var cabinet = C("CabinetDoorManager", null, typeof(Animator), typeof(CabinetDoorManager));
        var door = Lit("LeftDoor", null, typeof(Scenario1DoorScript));
        Io<Scenario1DoorScript>(door, false, true).DoorManager = cabinet;
        // All four gear items start at (1, 1, 1) and are assigned to the manager fields of the
        // same name; the array order coat, gloves, mask, goggle is the order the loop wears them
        // in.
        var gear = new[] { "ProtectCoat", "ExperimentGloves", "ExperimentMask", "ExperimentGoggle" }.Select(n =>
        {
            var g = At(C(n, null, typeof(BoxCollider), typeof(Scenario3ProtectEquipScript)), 1f, 1f, 1f);
            Lit("Model", g);
            Wire(Io<Scenario3ProtectEquipScript>(g, false, true), "VRSceneManager", s.Root, "CameraRig", s.Rig, "ToolTips", s.Tips);
            Host.Set(m, n, g);
            return g;
        }).ToArray();
        // For each hand, GrapAnimation on the controller drives the bare-arm animation, and glove
        // and bare arms and hand models are wired; the glove hand model gets a
        // CustomGrabAttachPoint with a Rigidbody.
        foreach (var side in new[] { "Left", "Right" })
        {
            var ctl = side == "Left" ? s.Left : s.Right;
            var bare = C(side + "BareArm", null, typeof(Animation));
            Wire(Host.Add<GrapAnimation>(ctl), "VRTK_CE", Of<VRTK_ControllerEvents>(ctl), "animationTimeline", Of<Animation>(bare));
            Wire(m, side + "Controller", ctl, side + "BareArm", bare, side + "GloveArm", Host.Make(side + "GloveArm", null, typeof(Animation)),
                side + "BareHandModel", C(side + "BareHandModel", null), side + "GloveHandModel", C(side + "GloveHandModel", null));
            C("CustomGrabAttachPoint", Host.Get<GameObject>(m, side + "GloveHandModel"), typeof(Rigidbody));
        }
        var q = MakePanel(s, "Scenario3Quiz", typeof(Scenario3QuizManager));
        Wire(m, "TooltipCollection", s.Tips, "HideWhenQuizShow", s.Hide, "CabinetDoorManager", cabinet, "LeftDoor", door, "RightDoor", Lit("RightDoor", null),
            "CabinetMark", Host.Make("CabinetMark"), "Scenario3Quiz", q.Obj, "SteamVRSDK", C("SDKSetup", null, typeof(VRTK_SDKSetup)));

        StartAndPressOk(s, 1f, "Put on your protective gear before handling the acid.");
        Reach(() => m.nowStep == 2, 1f, "step 2");
        Assert.Equal("Open the equipment cabinet.", Txt(s.FollowText));
        Assert.True(m.CabinetMark.activeSelf && !s.Tips.transform.Find("ProtectCoatTooltip").gameObject.activeSelf);
        // Using the cabinet's left door completes step 2, showing the coat tooltip and hiding the
        // cabinet tooltip.
        Use(s.Right, door);
        Reach(() => m.nowStep == 3, 1f, "step 3");
        Assert.True(s.Tips.transform.Find("ProtectCoatTooltip").gameObject.activeSelf && !s.Tips.transform.Find("CabinetTooltip").gameObject.activeSelf);
        Assert.Equal("Put on the lab coat.", Txt(s.FollowText));

        // Using the gloves at step 3 leaves them active and in place, and the step does not
        // change.
        Use(s.Right, gear[1]);
        Host.Frames(1f);
        Assert.True(gear[1].activeSelf && gear[1].transform.position == new Vector3(1f, 1f, 1f));
        Assert.Equal(3, m.nowStep);
        // Each use hides the item; the first three advance the step to 4, 5 and 6, and the goggle
        // gets 3 s of frames. After the gloves, the glove arms and hand models replace the bare
        // ones in the touch collider container and the SDK's left model alias.
        for (int i = 0; i < 4; i++)
        {
            Use(s.Right, gear[i]);
            if (i < 3) Reach(() => m.nowStep == 4 + i, 3f, "worn " + gear[i].name);
            Host.Frames(i < 3 ? 0.1f : 3f);
            Assert.False(gear[i].activeSelf);
        }
        Assert.True(m.LeftGloveArm.activeSelf && !m.RightBareArm.activeSelf);
        Assert.Same(m.RightGloveHandModel, Of<VRTK_InteractTouch>(s.Right).customColliderContainer);
        Assert.Same(m.LeftGloveHandModel, Of<VRTK_SDKSetup>(m.SteamVRSDK).modelAliasLeftController);
        Assert.Equal(6, m.nowStep);

        Use(s.Right, door);
        Reach(() => m.nowStep == 7, 1f, "step 7");
        Assert.Equal("Well done. Now take the quiz.", Txt(s.FollowText));
        Reach(() => q.Obj.activeSelf, 4.5f, "quiz");
        Assert.Equal("Choose all you do after breathing in acid vapour.", Txt(q.Text));
        var quiz = Of<Scenario3QuizManager>(q.Obj);
        // Ticks answers 1 and 2; when the callback receives 2 it clears 2 and ticks 3, so the
        // checked set becomes 1 and 3, and every call submits with GetUserAnswer(0).
        quiz.CheckMarkOnOff(1); quiz.CheckMarkOnOff(2);
        Assert.True(q.Answers.transform.Find("Answer2/CheckMark").gameObject.activeSelf);
        WrongThenRight(q, n => { if (n == 2) { quiz.CheckMarkOnOff(2); quiz.CheckMarkOnOff(3); } quiz.GetUserAnswer(0); }, 1, 2, 3);
    }

    [Fact]
    public void Scenario4_ExplanationThenAnimation_ResponseClosed_QuizSaved()
    {
        var s = Build<PracticeScenario4Manager>(4, 0);
        var m = Of<PracticeScenario4Manager>(s.Root);
        C("AmbientSoundManager", null, typeof(AudioSource), typeof(AmbientSoundManager));
        var resp = MakePanel(s, "IncidentResponse", typeof(Scenario4Response));
        var q = MakePanel(s, "Scenario4Quiz", typeof(Scenario5QuizManager));
        Wire(m, "MainAnimator", C("Incident", null, typeof(Animator)).GetComponent<Animator>(), "IncidentResponse", resp.Obj, "Scenario4Quiz", q.Obj);

        StartAndPressOk(s, 1f, "A colleague is carrying a bottle. Watch what happens.");
        // StartAni is still false 0.5 s after the OK and is set within the next second, with step
        // 2 following at once.
        Host.Frames(0.5f);
        Assert.False(m.MainAnimator.GetBool("StartAni"));
        Reach(() => m.MainAnimator.GetBool("StartAni"), 1f, "animation");
        Reach(() => m.nowStep == 2, 0.1f, "step 2");
        // After 19 more seconds the response panel is still hidden, and it appears within the
        // following 1.5 s.
        Host.Frames(19f);
        Assert.False(resp.Obj.activeSelf);
        Reach(() => resp.Obj.activeSelf, 1.5f, "response");
        Assert.Equal("\nStop, drop and roll.\nCool the burn with water.", Txt(resp.Text));
        Assert.Equal("OK", Answer(resp, 1));

        // Answer 1, the OK button, hides the response at once and leads to step 3.
        resp.Obj.GetComponent<Scenario4Response>().GetUserAnswer(1);
        Assert.False(resp.Obj.activeSelf);
        Reach(() => m.nowStep == 3, 1f, "step 3");
        Assert.Equal("You have seen how to respond. Now take the quiz.", Txt(s.FollowText));
        Reach(() => q.Obj.activeSelf, 4.5f, "quiz");
        Assert.Equal("What do you use on a small lab fire?", Txt(q.Text));
        Assert.Equal("A fire extinguisher", Answer(q, 4));
        WrongThenRight(q, q.Obj.GetComponent<Scenario5QuizManager>().GetUserAnswer, 3, 4, 4);
    }
}
