// The host-side builders the VR tests share: the practice scenes' rig, controllers, VRSceneManager with its
// status panel, the quiz and response panels with their answer/result checks, and the short helpers the VR
// tests are written with.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRTK;
using Xunit;

public static class VrScene
{
    /// <summary>A practice scene's shared objects; M sits on Root (VRSceneManager).</summary>
    public class S { public GameObject Root, Rig, Eye, Left, Right, Load, Menu, Follow, FollowText, Hide, Tips, Status; }

    /// <summary>A quiz or response panel: Obj, its BackgroundPanel and text, the Answers container, ResultMsg with SuccessMsg (Ok) and FailureMsg (No).</summary>
    public class Panel { public GameObject Obj, Bg, Text, Answers, Result, Ok, No; }

    public static GameObject C(string n, GameObject p, params Type[] t) { return Host.Child(n, p, t); }
    public static GameObject At(GameObject g, float x, float y, float z) { g.transform.position = new Vector3(x, y, z); return g; }
    public static T Of<T>(GameObject g) where T : Component { return g.GetComponent<T>(); }
    public static string Txt(GameObject g) { return g.GetComponent<Text>().text; }
    public static void Wire(object t, params object[] kv) { for (int i = 0; i < kv.Length; i += 2) Host.Set(t, (string)kv[i], kv[i + 1]); }
    public static void Reach(Func<bool> c, float s, string what) { Assert.True(Host.Until(c, s), what); }
    public static void Use(GameObject hand, GameObject obj) { Assert.True(Of<VRTK_InteractUse>(hand).Use(obj)); Of<VRTK_InteractUse>(hand).StopUse(); }
    public static string Saved(int scenario) { return Host.SaveLine("Practice", scenario); }
    public static GameObject AnswerText(Panel q, int i) { return q.Answers.transform.Find("Answer" + i + "/MenuBtn/Text").gameObject; }
    public static string Answer(Panel q, int i) { return Txt(AnswerText(q, i)); }

    /// <summary>
    /// What every practice scene shares, with the manager M on VRSceneManager; inactive until Root is activated.
    /// The rig may carry a VRTK_BasicTeleport, the controllers may stand apart at hand height, and the scene may
    /// have an AmbientSoundManager.
    /// </summary>
    public static S Practice<M>(int n, int isKorean, bool teleport = false, bool handsApart = false, bool ambient = false) where M : MonoBehaviour
    {
        Host.Reset("Practice_Scenario" + n);
        Debug.ClearLogs();
        PlayerPrefs.SetInt("isKorean", isKorean);
        Host.ResetSaves();
        var s = new S();
        s.Rig = teleport ? C("[CameraRig]", null, typeof(VRTK_BasicTeleport)) : C("[CameraRig]", null);
        s.Eye = C("Camera (eye)", s.Rig);
        s.Eye.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        var hand = new[] { typeof(VRTK_ControllerEvents), typeof(VRTK_InteractTouch), typeof(VRTK_InteractGrab), typeof(VRTK_InteractUse) };
        s.Left = C("Controller (left)", s.Rig, hand);
        if (handsApart) At(s.Left, -0.3f, 1f, 0f);
        s.Right = C("Controller (right)", s.Rig, hand);
        if (handsApart) At(s.Right, 0.3f, 1f, 0f);
        s.Load = C("SteamVR_LoadLevel", null, typeof(SteamVR_LoadLevel), typeof(LevelSwitch));
        s.Follow = Host.Make("FollowingGuide");
        s.FollowText = C("Text", s.Follow, typeof(Text));
        s.Hide = C("HideWhenQuizShow", null);
        s.Tips = C("Tooltips", null);
        if (ambient) C("AmbientSoundManager", null, typeof(AudioSource), typeof(AmbientSoundManager));
        s.Root = Host.Make("VRSceneManager", null, typeof(AudioSource), typeof(TextReader), typeof(M));
        s.Status = Host.Make("StatusExplanationPanel", null, typeof(TextReader), typeof(StatusExplanationPanelScript));
        var p = Of<StatusExplanationPanelScript>(s.Status);
        p.VRSceneManager = s.Root; p.EyeCamera = s.Eye; p.ControllerLeft = s.Left; p.ControllerRight = s.Right; p.TR = Of<TextReader>(s.Status);
        p.StatusTextObj = C("Text", s.Status, typeof(Text)); p.StatusExplanationBGObj = C("BG", s.Status, typeof(Image));
        p.StatusOKBtnObj = C("OKBtn", s.Status, typeof(Image), typeof(Button));
        var bgm = C("BGMusicManager", null, typeof(AudioSource), typeof(BGMusicM));
        s.Menu = Host.Make("MainMenu");
        Wire(Of<M>(s.Root), "CameraRig", s.Rig, "VRNormalHead", s.Eye, "UICameraEye", s.Eye, "FollowingUI", s.Follow, "FollowingGuideTextObj", s.FollowText,
            "BGMusicManager", bgm, "TR", Of<TextReader>(s.Root), "StatusExplainPanel", s.Status, "MainMenuUI", s.Menu, "SteamVRLoadLevel", s.Load);
        return s;
    }

    /// <summary>
    /// A quiz or response panel, inactive: Menu/BackgroundPanel (text), Menu/BotMenu/Answers (Answer1..4 with MenuBtn/Text
    /// and an inactive CheckMark), Menu/ResultMsg/Container (SuccessMsg, FailureMsg); the script's scene fields it has are wired.
    /// </summary>
    public static Panel MakePanel(S s, string name, Type script)
    {
        var q = new Panel { Obj = Host.Make(name, null, typeof(TextReader), script) };
        var menu = C("Menu", q.Obj);
        q.Bg = C("BackgroundPanel", menu, typeof(Image));
        q.Text = C("Question", q.Bg, typeof(Text));
        q.Answers = C("Answers", C("BotMenu", menu));
        for (int i = 1; i <= 4; i++)
        {
            var a = C("Answer" + i, q.Answers);
            C("Text", C("MenuBtn", a, typeof(Image), typeof(Button)), typeof(Text));
            Host.Make("CheckMark", a, typeof(Image), typeof(Button));
        }
        q.Result = Host.Make("ResultMsg", menu);
        var box = C("Container", q.Result);
        q.Ok = C("SuccessMsg", box, typeof(Image)); q.No = C("FailureMsg", box, typeof(Image));
        object[] kv = { "ResponseTextObj", q.Text, "QuestionTextObj", q.Text, "QuizSuccessMsgImage", q.Ok, "QuizFailureMsgImage", q.No, "SteamVRLoadLevel", s.Load,
            "EyeCamera", s.Eye, "ControllerLeft", s.Left, "ControllerRight", s.Right, "VRSceneManager", s.Root, "TR", Of<TextReader>(q.Obj), "AnswerContainer", q.Answers,
            "QuizBG", q.Bg, "FollowingGuideUI", s.Follow };
        for (int i = 0; i < kv.Length; i += 2) try { Host.Set(q.Obj.GetComponent(script), (string)kv[i], kv[i + 1]); } catch (MissingMemberException) { }
        return q;
    }

    /// <summary>Starts the scene, checks the status panel's text after wait seconds and presses its OK.</summary>
    public static void StartAndPressOk(S s, float wait, string status)
    {
        s.Root.SetActive(true);
        Host.Frames(wait);
        Assert.True(s.Status.activeSelf);
        Assert.Equal(status, Txt(s.Status.transform.Find("Text").gameObject));
        Of<StatusExplanationPanelScript>(s.Status).OKBtnPressed();
    }

    /// <summary>Answers wrong (the question comes back after 4 s), then right: the scenario is saved as done, StudyRoom loads, nothing logged an error.</summary>
    public static void WrongThenRight(Panel q, Action<int> answer, int wrong, int right, int scenario)
    {
        answer(wrong);
        Assert.True(q.Result.activeSelf && !q.Bg.activeSelf && q.No.activeSelf);
        Host.Frames(4.1f);
        Assert.True(q.Bg.activeSelf && !q.Result.activeSelf);
        Assert.Equal("0", Saved(scenario));
        answer(right);
        Assert.True(q.Ok.activeSelf);
        Assert.Equal("1", Saved(scenario));
        Reach(() => SceneManager.GetActiveScene().name == "StudyRoom", 6f, "StudyRoom");
        Assert.Equal("", string.Join("\n", Debug.errors));
    }
}
