// The host-side builders the PC practice tests share: a Practice_ScenarioN_PC scene's common objects
// (inactive, fields set, then activated as the scene would), its frames, tooltips and props, and the
// mouse click and quiz checks the scenarios end on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public static class PcPracticeScene
{
    public class Scene
    {
        public GameObject gm, gui, world, pc;
        public Camera cam;
        public QuizManager_PC quiz;
        public Text quizText;
    }

    public static GameObject Child(string name, GameObject parent, params Type[] types) { return Host.Child(name, parent, types); }
    public static Text Txt(string name, GameObject parent) { return Child(name, parent, typeof(Text)).GetComponent<Text>(); }
    public static Image Img(string name, GameObject parent) { return Child(name, parent, typeof(Image)).GetComponent<Image>(); }
    public static Button Btn(string name, GameObject parent, params Type[] more)
    {
        var go = Child(name, parent, typeof(Image), typeof(Button));
        foreach (var t in more) go.AddComponent(t);
        return go.GetComponent<Button>();
    }

    public static T Frame<T>(Scene s, Frame f) where T : DefaultFrame { return Frame<T>(s.gui, f); }

    /// <summary>A frame named for its Frame under gui, with its text and head image.</summary>
    public static T Frame<T>(GameObject gui, Frame f) where T : DefaultFrame
    {
        var fr = Child(f.ToString(), gui, typeof(T)).GetComponent<T>();
        fr.Frame = f;
        fr.text = Txt("Text", fr.gameObject);
        fr.HeadTextImg = Img("HeadText", fr.gameObject);
        return fr;
    }

    /// <summary>A quest frame with its StartButton.</summary>
    public static T Quest<T>(Scene s, Frame f) where T : FHQFrame
    {
        var fr = Frame<T>(s, f);
        fr.StartButton = Btn("StartButton", fr.gameObject);
        return fr;
    }

    public static TutorialFHT Fht(Scene s) { return Fht(s.gui); }

    /// <summary>The FHT frame with its Start and Confirm buttons.</summary>
    public static TutorialFHT Fht(GameObject gui)
    {
        var f = Frame<TutorialFHT>(gui, global::Frame.FHT);
        f.StartButton = Btn("StartButton", f.gameObject);
        f.ConfirmButton = Btn("ConfirmButton", f.gameObject);
        return f;
    }

    public static PC_PracticeToolTip Tip(string name, GameObject parent) { return Tip<PC_PracticeToolTip>(name, parent); }

    /// <summary>A tooltip T with its TooltipCanvas/UIContainer texts and its Line.</summary>
    public static T Tip<T>(string name, GameObject parent) where T : Component
    {
        var go = Host.Make(name, parent, typeof(T));
        var box = Child("UIContainer", Child("TooltipCanvas", go), typeof(Image));
        Txt("UITextFront", box);
        Txt("UITextReverse", box);
        Child("Line", go, typeof(LineRenderer));
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    public static MSDS_WaringMessage_PC Warning(GameObject parent)
    {
        var w = Child("WaringMessage", parent, typeof(MSDS_WaringMessage_PC)).GetComponent<MSDS_WaringMessage_PC>();
        w.text = Txt("Text", w.gameObject);
        w.gameObject.SetActive(false);
        return w;
    }

    /// <summary>An active child with a BoxCollider (of its default size) at pos.</summary>
    public static GameObject Box(string name, GameObject parent, Vector3 pos, params Type[] types)
    {
        var go = Child(name, parent, types);
        go.AddComponent<BoxCollider>();
        go.transform.position = pos;
        return go;
    }

    public static GameObject Box(string name, GameObject parent, Vector3 pos, Vector3 size, params Type[] types)
    {
        var go = Box(name, parent, pos, types);
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>
    /// [GUIManager]/Quiz_PC, inactive: the question on its BackgroundPanel, and in BotMenu the four answer layouts
    /// (Answer1..n with Text and CheckMark), Done and the result message.
    /// </summary>
    public static QuizManager_PC Quiz(GameObject gui)
    {
        var go = Host.Make("Quiz_PC", gui, typeof(QuizManager_PC));
        var quiz = go.GetComponent<QuizManager_PC>();
        var panel = Child("BackgroundPanel", go, typeof(Image));
        var bottom = Child("BotMenu", go, typeof(LayoutElement));
        quiz.QuizBG = panel.GetComponent<Image>();
        quiz.QuizText = Txt("Question", panel);
        quiz.PracticecenterImage = Child("PracticeCenter", panel);
        quiz.BotMenu = bottom.GetComponent<LayoutElement>();
        Func<string, int, Transform> answers = (name, count) =>
        {
            var c = Host.Make(name, bottom);
            for (int i = 1; i <= count; i++)
            {
                var a = Child("Answer" + i, c, typeof(QuizAnswer_PC));
                Txt("Text", a);
                Host.Make("CheckMark", a, typeof(Image));
            }
            return c.transform;
        };
        quiz.AnswerContainer = answers("Quadruple", 4);
        quiz.AnswerContainer_Vertical = answers("Triple", 3);
        quiz.AnswerContainer_OX = answers("OX", 2);
        quiz.AnswerContainer_Multiple = answers("Multiple", 4);
        quiz.DoneBtn = Host.Make("Done", bottom, typeof(Button));
        quiz.ResultMsg = Host.Make("ResultMsg", go);
        quiz.ResultMsgImage = Img("Image", quiz.ResultMsg);
        return quiz;
    }

    /// <summary>An inactive [LevelManager] (PC_Reader, Fading) at level for scenario.</summary>
    public static GameObject LevelManager(Level level, int scenario)
    {
        var lm = Host.Make("[LevelManager]", null, typeof(LevelManager), typeof(PC_Reader), typeof(Fading));
        var m = lm.GetComponent<LevelManager>();
        m.level = level;
        m.scenarionum = scenario;
        m.fading = lm.GetComponent<Fading>();
        return lm;
    }

    /// <summary>An inactive TopButtonGroup with its Full and Option buttons; its sprites end in normal ("_normal" or "").</summary>
    public static GameObject TopMenu(string normal)
    {
        var top = Host.Make("TopButtonGroup", null, typeof(TopMenuGUIManager));
        Btn("Full Button", top);
        Btn("Option Button", top);
        var topMenu = top.GetComponent<TopMenuGUIManager>();
        topMenu.FullScreenOnOffPath = new List<string> { "TopMenu/Full" + normal, "TopMenu/Full_over", "TopMenu/Window" + normal, "TopMenu/Window_over" };
        topMenu.KR_EN_Path = new List<string> { "TopMenu/Kr" + normal, "TopMenu/Kr_over", "TopMenu/En" + normal, "TopMenu/En_over" };
        return top;
    }

    /// <summary>
    /// The objects every PC practice scene has; the scenario adds its frames and world objects, then all is
    /// activated and run 0.2 s. With player, the character (tagged Player, walking) carries the camera and the
    /// scene has an AmbientSoundManager; without, the camera stands alone.
    /// </summary>
    public static Scene Build(int n, Type manager, Action<Scene> scenario, bool player = false)
    {
        Host.Reset("Practice_Scenario" + n + "_PC");
        var s = new Scene();
        GameObject cam;
        if (player)
        {
            s.pc = PcCharacter();
            s.pc.tag = "Player";
            Host.Set(s.pc.GetComponent<PC_CharacterManager>(), "m_WalkSpeed", 2f);
            cam = Child("Main Camera", s.pc, typeof(Camera));
        }
        else cam = Host.Make("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        s.cam = cam.GetComponent<Camera>();

        var lm = LevelManager(Level.TRAINING, n);
        var bgm = Host.Make("BGMusicManager", null, typeof(AudioSource), typeof(BGMusicM));
        var amb = player ? Host.Make("AmbientSoundManager", null, typeof(AudioSource), typeof(AmbientSoundManager)) : null;
        var top = TopMenu("_normal");
        if (!player) s.pc = PcCharacter();
        var fpui = Host.Make("FirstPersonUI");
        Child("Cursor", fpui);

        s.gui = Host.Make("[GUIManager]", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(GUIManager_PC));
        var guiMgr = s.gui.GetComponent<GUIManager_PC>();
        guiMgr.MainTextPath = "Scenario" + n + "/Practice/Practice" + n + "_Step.csv";
        guiMgr.ObjectDataPath = "Scenario" + n + "/Practice/Practice" + n + "_ObjectData.csv";

        s.quiz = Quiz(s.gui);
        s.quizText = s.quiz.QuizText;

        s.gm = Host.Make("[GameManager]", null, typeof(AudioSource), manager, typeof(CursorManager));
        var cursor = s.gm.GetComponent<CursorManager>();
        cursor.pauseRing1 = Img("PauseRing1", fpui);
        cursor.pauseRing2 = Img("PauseRing2", fpui);
        s.gm.GetComponent<PracticeDefaultManager>().quizmanager_pc = s.quiz;

        s.world = Host.Make("QuestTargets", null, typeof(QuestTargetManager));
        scenario(s);
        var roots = player ? new[] { lm, bgm, amb, top, s.pc, fpui, s.gui, s.world } : new[] { cam, lm, bgm, top, s.pc, fpui, s.gui, s.world };
        foreach (var go in roots) go.SetActive(true);
        s.gm.SetActive(true);
        Host.Frames(0.2f);
        return s;
    }

    /// <summary>An inactive [PC_Character] with its mouse lock.</summary>
    public static GameObject PcCharacter()
    {
        var pc = Host.Make("[PC_Character]", null, typeof(PC_CharacterManager));
        Host.Set(pc.GetComponent<PC_CharacterManager>(), "m_MouseLock", new PC_MouseLock());
        return pc;
    }

    public static Vector3 Screen(Scene s, Vector3 p) { return s.cam.WorldToScreenPoint(p); }

    public static void Click(Scene s, GameObject target)
    {
        Input.SetMousePosition(Screen(s, target.transform.position));
        PlayerLoop.Step();
        Input.SetMouseButton(0, true);
        PlayerLoop.Step();
        Input.SetMouseButton(0, false);
        PlayerLoop.Step();
    }

    /// <summary>Points the mouse at target, where the cursor turns green, then at nothing, where it turns back.</summary>
    public static void PointAtThenAway(Scene s, GameObject target)
    {
        CursorManager.Instance.GreenGazer = Resources.Load<Sprite>("Green");
        Input.SetMousePosition(Screen(s, target.transform.position));
        PlayerLoop.Step();
        Assert.Equal("Green", CursorManager.Instance.pauseRing1.sprite.name);
        Input.SetMousePosition(new Vector3(0, UnityEngine.Screen.height, 0));
        PlayerLoop.Step();
        Assert.Null(CursorManager.Instance.pauseRing1.sprite);
    }

    /// <summary>A left click at the centre of the screen, where the first-person camera looks.</summary>
    public static void ClickCentre()
    {
        Input.SetMousePosition(new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0));
        Input.SetMouseButton(0, true);
        PlayerLoop.Step();
        Input.SetMouseButton(0, false);
        PlayerLoop.Step();
    }

    public static int Step() { return Manager.Instance.stepCount; }

    /// <summary>The first non-empty line of a text under Resources/Texts.</summary>
    public static string FirstQuestion(string file)
    {
        return File.ReadAllLines(Path.Combine(Application.dataPath, "Resources/Texts", file)).First(l => l.Trim().Length > 0).Trim();
    }

    /// <summary>The quiz is up with the first question of its file (by default ScenarioN/Quiz/ScenarioNQuestion_En.txt).</summary>
    public static void QuizOpened(Scene s, int n, string file = null)
    {
        Assert.True(s.quiz.gameObject.activeSelf);
        Assert.Equal(FirstQuestion(file ?? "Scenario" + n + "/Quiz/Scenario" + n + "Question_En.txt"), s.quizText.text);
    }
}
