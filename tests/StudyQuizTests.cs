using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The PC scenes' shared objects, and the save files reset to a fresh user.</summary>
static class StudyQuizScene
{
    /// <summary>[LevelManager], BGMusicManager and TopButtonGroup, active; the save files all 0.</summary>
    public static TopMenuGUIManager Common(Level level, int scenario, bool korean)
    {
        // Cleared first so that the closing assertion on Debug.errors sees only errors raised
        // during this test.
        Debug.ClearLogs();
        // Written before any manager below is activated, so the language is already chosen when
        // they run.
        PlayerPrefs.SetInt("isKorean", korean ? 1 : 0);
        // Every save line starts at 0, so a later "1" can only come from the step under test and a
        // "0" proves that step left it alone.
        Host.ResetSaves();
        PcPracticeScene.LevelManager(level, scenario).SetActive(true);
        Host.Make("BGMusicManager", null, typeof(AudioSource), typeof(BGMusicM)).SetActive(true);
        var top = PcPracticeScene.TopMenu("");
        top.SetActive(true);
        return top.GetComponent<TopMenuGUIManager>();
    }
}

/// <summary>
/// One long test, because book, page, language and scene steps each build on the state the previous
/// step left.
/// </summary>
public class StudyRoomTests
{
    [Fact]
    public void StudyRoomObjectiveBookPagesPracticeAndLanguage()
    {
        Host.Reset("StudyRoom_PC");
        var top = StudyQuizScene.Common(Level.THEORY, 1, false);

        // The player: character with its camera, which targets the books.
        var player = PcPracticeScene.PcCharacter();
        // The camera sits 1.6 m up, at the height of the books, so a click at the screen centre
        // from a scenario's place goes straight to its book.
        var eye = Host.Child("FirstPersonCharacter", player, typeof(Camera), typeof(StudyCameraTargeting));
        eye.tag = "MainCamera";
        eye.transform.localPosition = new Vector3(0, 1.6f, 0);
        player.SetActive(true);

        // The eight books; book 1 stands 2 m in front of scenario 1's place (1.76, 0, -3.5).
        var tips = Host.Make("ToolTips");
        tips.SetActive(true);
        // Nine slots so a book's index equals its scenario number; slot 0 stays null.
        var books = new StudyBookAction[9];
        for (int i = 1; i <= 8; i++)
        {
            var b = Host.Make("Book_Scenario" + i, null, typeof(BoxCollider), typeof(Animator), typeof(StudyCompoundObjectController), typeof(StudyBookAction));
            // x = 1.76 + (i - 1) * 3, so book 1 is at (1.76, 1.6, -1.5), which is 2 m along z from
            // its place at z = -3.5, and book 2 is at x = 4.76.
            b.transform.position = new Vector3(1.76f + (i - 1) * 3, 1.6f, -1.5f);
            // File_New/Canvas/Text is the path the Korean assertion later reads for the book's
            // label.
            Host.Child("Text", Host.Child("Canvas", Host.Child("File_New", b)), typeof(Text));
            books[i] = b.GetComponent<StudyBookAction>();
            books[i].ScenarioNum = i;
            books[i].StudyingObject = Host.Child("Studying", b);
            books[i].CameraEye = eye;
            books[i].Tooltips = tips;
            books[i].OpeningAnimator = b.GetComponent<Animator>();
            b.SetActive(true);
        }

        // The tooltip the room copies for each book.
        var tip = PcPracticeScene.Tip<BookUIToolTip>("BookToolTip", null).gameObject;

        // [GUIManager] with the objective panel and the book pages.
        var gui = Host.Make("[GUIManager]", null, typeof(GUIManager_PC));
        var objective = Host.Make("InstructObjective", gui);
        var objText = Host.Child("Text", objective, typeof(Text));
        var objBg = Host.Child("BG", objective, typeof(Image));
        var okBtn = Host.Child("OK", objective, typeof(Image), typeof(Button));
        var hide = Host.Child("HideOnStudyUI", gui);
        var bookGo = Host.Make("[BookStudy]", gui, typeof(StudyBookManager_PC));
        var book = bookGo.GetComponent<StudyBookManager_PC>();
        book.Page = Host.Child("Page", bookGo, typeof(Image));
        book.PageNum = Host.Child("PageNum", bookGo, typeof(Text));
        book.HideWhenMenuOpened = hide;
        // An empty array rather than null, so the manager has no objects to hide at that step.
        book.DisabledStep4 = new GameObject[0];
        gui.SetActive(true);

        // Activated only after all its fields below are set.
        var gm = Host.Make("[GameManager]", null, typeof(AudioSource), typeof(StudyManager_PC), typeof(StudyRoomSceneManager_PC), typeof(CursorManager));
        var room = gm.GetComponent<StudyRoomSceneManager_PC>();
        room.BGMusicManager = GameObject.Find("BGMusicManager");
        room.InstructObjective = objective;
        room.StudyContent = bookGo;
        room.HideOnStudyUI = hide;
        room.CameraRig = player;
        room.ObjectiveTextObj = objText;
        room.ObjectiveBGObj = objBg;
        room.ObjectiveOKBtnObj = okBtn;
        room.ToolTipCollection = tips;
        room.ToolTipObj = tip;
        var cursor = gm.GetComponent<CursorManager>();
        cursor.pauseRing1 = Host.Child("Ring1", gm, typeof(Image)).GetComponent<Image>();
        cursor.pauseRing2 = Host.Child("Ring2", gm, typeof(Image)).GetComponent<Image>();
        // CursorImage is set through Host.Set, not a public member; here it reuses the first pause
        // ring's transform.
        Host.Set(cursor, "CursorImage", cursor.pauseRing1.transform);
        gm.SetActive(true);
        var audio = gm.GetComponent<AudioSource>();
        // Reads the page label again on every call, so each assertion sees the current page.
        Func<string> pageNum = () => book.PageNum.GetComponent<Text>().text;

        // Scenario 1's place, its objective panel with narration; OK hides it.
        Host.Frames(0.8f);   // the objective at 0.5 s, its narration after the StepUp sound and 0.25 s
        // The rig has been moved to scenario 1's place, the point the book positions are measured
        // from.
        Assert.Equal(new Vector3(1.76f, 0, -3.5f), player.transform.localPosition);
        Assert.True(objective.activeSelf);
        Assert.Equal("Learn what to do in a nitric acid spill.", objText.GetComponent<Text>().text);
        Assert.Equal("THE_SUB_1_En", audio.clip.name);
        room.ObjectiveOKBtnPressed();
        Assert.False(objective.activeSelf);
        // With no UI open, the next centre click reaches the world and book 1.
        Assert.False(Manager.Instance.UI_IsOpen);

        // Clicking book 1: its opening animation, then its pages; the theory part is saved as done.
        PcPracticeScene.ClickCentre();
        // The trigger is set on the click itself, but the pages appear only after the opening
        // animation, so the test waits up to 2 s for them.
        Assert.True(books[1].OpeningAnimator.GetTrigger("Open"));
        Assert.False(bookGo.activeSelf);
        Assert.True(Host.Until(() => bookGo.activeSelf, 2));
        // Book 1 has four pages and opens on the first.
        Assert.Equal("1/4", pageNum());
        Assert.Equal("TheoryS1_1_En", book.Page.GetComponent<Image>().sprite.name);
        Assert.Equal("THE_SC1_1_En", audio.clip.name);
        // Opening the book alone marks scenario 1's theory as done, before any page is turned.
        Assert.Equal("1", Host.SaveLine("Theory", 1));

        // Next, previous and first page, each with its page's narration.
        book.TurnToNextPage();
        book.TurnToNextPage();
        // A short wait lets the new page's narration clip be assigned before it is checked.
        Host.Frames(0.3f);
        Assert.Equal("3/4", pageNum());
        Assert.Equal("THE_SC1_3_En", audio.clip.name);
        book.TurnToPrevPage();
        Host.Frames(0.3f);
        Assert.Equal("TheoryS1_2_En", book.Page.GetComponent<Image>().sprite.name);
        Assert.Equal("THE_SC1_2_En", audio.clip.name);
        book.TurnToFirstPage();
        Host.Frames(0.3f);
        Assert.Equal("1/4", pageNum());
        Assert.Equal("THE_SC1_1_En", audio.clip.name);
        // Turning back from page 1 wraps to the last page, and turning forward from page 4 wraps
        // to page 1.
        book.TurnToPrevPage();
        Assert.Equal("4/4", pageNum());
        book.TurnToNextPage();
        Assert.Equal("1/4", pageNum());

        // Closing on page 2 and opening the book again shows page 2.
        book.TurnToNextPage();
        // Closing from page 2 also clears UI_IsOpen, so the next centre click reaches the book
        // again.
        book.CloseBookOfIndex();
        Assert.False(bookGo.activeSelf);
        Assert.False(Manager.Instance.UI_IsOpen);
        Host.Frames(0.2f);
        PcPracticeScene.ClickCentre();
        Assert.True(Host.Until(() => bookGo.activeSelf, 2));
        // The book reopens where it was closed, not on page 1.
        Assert.Equal("2/4", pageNum());

        // Korean relabels the tooltips, the books, the objective and the open page.
        top.KR_EN_Key();
        // The room has made a copy of BookToolTip for each book under ToolTips; scenario 1's copy
        // is named Scenario1Study.
        Assert.Equal("1. 질산 누출", tips.transform.Find("Scenario1Study/TooltipCanvas/UIContainer/UITextFront").GetComponent<Text>().text);
        Assert.Equal("질산 누출", books[1].transform.Find("File_New/Canvas/Text").GetComponent<Text>().text);
        Assert.Equal("질산 누출 시 대처법을 익힌다.", objText.GetComponent<Text>().text);
        // The English sprite is TheoryS1_2_En and the Korean one drops the _En suffix; the page
        // stays on 2.
        Assert.Equal("TheoryS1_2", book.Page.GetComponent<Image>().sprite.name);

        // "Go to practice" loads scenario 1's practice scene.
        book.GoToScenarioPractice();
        Assert.True(Host.Until(() => SceneManager.GetActiveScene().name == "Practice_Scenario1_PC", 5));
        // Leaving for practice switches the level from THEORY to TRAINING.
        Assert.Equal(Level.TRAINING, LevelManager.Instance.level);
        // Joining the errors gives an empty string only when nothing was logged as an error.
        Assert.Equal("", string.Join("\n", Debug.errors));
    }
}

/// <summary>
/// Each test builds its own scene through Build, so the quiz always starts from reset saves.
/// </summary>
public class PcQuizTests
{
    /// <summary>A practice scene at its end: [GameManager], and [GUIManager]/Quiz_PC with its four answer layouts.</summary>
    static QuizManager_PC Build(int scenario, bool korean)
    {
        // The scene name is built from the scenario number, e.g. 3 gives "Practice_Scenario3_PC".
        Host.Reset("Practice_Scenario" + scenario + "_PC");
        StudyQuizScene.Common(Level.TRAINING, scenario, korean);
        Host.Make("[GameManager]", null, typeof(AudioSource), typeof(PracticeDefaultManager)).SetActive(true);

        var gui = Host.Make("[GUIManager]", null, typeof(GUIManager_PC));
        var quiz = PcPracticeScene.Quiz(gui);
        gui.SetActive(true);
        // A short wait lets the new objects' start code run before the quiz is used.
        Host.Frames(0.2f);
        return quiz;
    }

    /// <summary>
    /// For example, n = 4 reads the Text of "Answer4" in the given container.
    /// </summary>
    static string Label(Transform container, int n) { return container.Find("Answer" + n + "/Text").GetComponent<Text>().text; }

    [Fact]
    public void QuizWrongRetryRightNextLastSavesAndGoesHome()
    {
        var quiz = Build(1, true);
        quiz.SetActive();
        Assert.Equal("쏟아진 물질에 대해 먼저 확인할 것은?", quiz.QuizText.text);
        Assert.Equal("물질안전보건자료", Label(quiz.AnswerContainer, 1));
        // In Korean the narration clip has no _En suffix.
        Assert.Equal("SC1_QUI_1", GameObject.Find("[GameManager]").GetComponent<AudioSource>().clip.name);
        TopMenuGUIManager.Instance.KR_EN_Key();
        TopMenuGUIManager.Instance.KR_EN_Key();
        // After two language toggles the quiz appears on the language event exactly once, so
        // toggling does not add duplicate handlers.
        Assert.Single(Host.Get<Delegate>(TopMenuGUIManager.Instance, "Kr_En_Init_event").GetInvocationList(), d => ReferenceEquals(d.Target, quiz));

        // A wrong answer shows the X image, and after about 5 s the same question is back to be
        // answered again.
        quiz.CheckUserAnswer(2);
        Assert.True(quiz.ResultMsg.activeSelf);
        Assert.Equal("Quiz_X", quiz.ResultMsgImage.sprite.name);
        Host.Frames(5.1f);
        Assert.False(quiz.ResultMsg.activeSelf);
        Assert.True(quiz.QuizText.gameObject.activeInHierarchy);

        quiz.CheckUserAnswer(1);
        // A right answer that is not the last question shows Quiz_O_2, and after the same wait the
        // next question appears.
        Assert.Equal("Quiz_O_2", quiz.ResultMsgImage.sprite.name);
        Host.Frames(5.1f);
        Assert.Equal("질산이 쏟아지면 먼저 할 일은?", quiz.QuizText.text);
        Assert.Equal("주변에 알리고 대피한다", Label(quiz.AnswerContainer, 4));

        quiz.CheckUserAnswer(4);
        // The right answer to the last question shows Quiz_O, saves practice 1 as done, leaves
        // theory 1 at 0 and returns home within 6 s.
        Assert.Equal("Quiz_O", quiz.ResultMsgImage.sprite.name);
        Assert.Equal("1", Host.SaveLine("Practice", 1));
        Assert.Equal("0", Host.SaveLine("Theory", 1));
        Assert.True(Host.Until(() => SceneManager.GetActiveScene().name == "HomeMenu_PC", 6));
        Assert.Equal("", string.Join("\n", Debug.errors));
    }

    [Fact]
    public void SeveralAnswerPageIsJudgedOnDoneAgainstItsExactSet()
    {
        var quiz = Build(3, false);
        quiz.SetActive();
        // Scenario 3 in English opens on a question with several answers, answered through the
        // multiple container and a Done button.
        Assert.Equal("Choose all you do after breathing in acid vapour.", quiz.QuizText.text);
        Assert.Equal("Tell the lab manager", Label(quiz.AnswerContainer_Multiple, 3));
        Assert.True(quiz.DoneBtn.activeSelf);

        // Ticks each pick, checks that no result appears per pick, then judges the whole set.
        Action<int[]> done = picks =>
        {
            foreach (var p in picks) quiz.CheckUserMultipleAnswers(p);
            Assert.False(quiz.ResultMsg.activeSelf);
            quiz.CheckUserAnswer();
        };
        // Picks 1, 2 and 3 are judged wrong, and a wrong result clears the check marks.
        done(new[] { 1, 2, 3 });
        Assert.Equal("Quiz_X_En", quiz.ResultMsgImage.sprite.name);
        Assert.False(quiz.AnswerContainer_Multiple.Find("Answer2/CheckMark").gameObject.activeSelf);
        Host.Frames(5.1f);
        // ResetCheckMark clears the mark on 2, so only 3 and 1 are judged; the set is matched
        // regardless of the order it was ticked in.
        quiz.CheckUserMultipleAnswers(2);
        quiz.ResetCheckMark();
        done(new[] { 3, 1 });
        Assert.Equal("Quiz_O_En", quiz.ResultMsgImage.sprite.name);
        Assert.Equal("1", Host.SaveLine("Practice", 3));
        Assert.True(Host.Until(() => SceneManager.GetActiveScene().name == "HomeMenu_PC", 6));
        Assert.Equal("", string.Join("\n", Debug.errors));
    }
}
