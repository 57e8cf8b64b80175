/*
 * Base for quest steps. Init sets the text and button images, and on a first entry
 * (IsLanguageInitBool false) unregisters the previous targets and runs FHQInit. FHQInit reads the
 * quest rows from GUIManager_PC and seeds AnswerDictionary with one false entry per target name.
 * SetTargetObjectActive then activates each scene object whose name matches, registers CheckAnswer
 * on it and records it in SeletedQuestObj. CheckAnswer records each result, and when every entry
 * is true it raises QuestNumber, releases the targets and advances Manager. A language refresh
 * repeats only the text and image steps, so progress is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHQFrame : DefaultFrame
{
    [HideInInspector]
    public Button StartButton;

    public List<CsvQuestContent>          FHQCsvQuestContent;
    /// <summary>
    /// Targets currently carrying this frame's CheckAnswer; OnClearSeletedQuestObj uses this list
    /// to unregister them.
    /// </summary>
    public List<DefaultObj>               SeletedQuestObj = new List<DefaultObj>();

    /// <summary>
    /// Keyed by target GameObject name, with one entry per quest row; each value says whether that
    /// target last reported a correct answer.
    /// </summary>
    public Dictionary<string, bool>       AnswerDictionary = new Dictionary<string, bool>();
    public string defaultTextPath { get; private set; }
    public override void Init(CsvReaderContent csvReaderContent)
    {
        // Sets UI_IsOpen and the localized text before the images are swapped.
        base.Init(csvReaderContent);
        ButtonImageChange();

        // When the language is only being reapplied, the targets and answers are left untouched.
        if (GUIManager_PC.Instance.IsLanguageInitBool == false)
        {
            OnClearSeletedQuestObj();
            FHQInit();
        }
    }

    public virtual void OnClearSeletedQuestObj()
    {
        // Unregistering before FHQInit registers again keeps each target from calling CheckAnswer
        // twice.
        if (SeletedQuestObj.Count != 0)
        {
            for (int j = 0; j < SeletedQuestObj.Count; j++)
            {
                SeletedQuestObj[j].DisRegisterObjAnswer(CheckAnswer);
            }
            SeletedQuestObj.Clear();
        }
    }

    public virtual void ContentIsActive(bool IsActive)
    {
        // Assumes the content is the first child of the frame.
        transform.GetChild(0).gameObject.SetActive(IsActive);
    }

    protected virtual void FHQInit()
    {
        FHQCsvQuestContent = GUIManager_PC.Instance.GetQuest();

        AnswerDictionary.Clear();

        for (int i = 0; i < FHQCsvQuestContent.Count; ++i)
        {
            // Two rows naming the same target make Dictionary.Add throw ArgumentException.
            AnswerDictionary.Add(FHQCsvQuestContent[i].TargetObjectName, false);
        }

        SetTargetObjectActive();
    }

    protected virtual void SetTargetObjectActive()
    {
        QuestTargetManager QuestTargetManager = QuestTargetManager.Instance;

        if (FHQCsvQuestContent.Count != 0)
        {
            for (int i = 0; i < FHQCsvQuestContent.Count; i++)
            {
                // Each quest row is compared with every scene target by name, so all objects
                // sharing that name are activated. An object without DefaultObj is skipped, and
                // its answer entry stays false.
                for (int j = 0; j < QuestTargetManager.TargetObjectList.Length; j++)
                {
                    // 타겟 오브젝트의 이름과 CSV파일에 기입된 오브젝트 이름과 비교
                    if (QuestTargetManager.TargetObjectList[j].name == FHQCsvQuestContent[i].TargetObjectName)
                    {
                        // 타겟 오브젝트에 DefaultObj 붙었나 확인
                        if (QuestTargetManager.TargetObjectList[j].GetComponent<DefaultObj>())
                        {
                            // 타겟 오브젝트를 Active하고 DefaultObj 컴포넌트 변수로 선언하는 것은 한 번에 최대한 처리, 콜백함수로 정답 확인 리스너 추가
                            DefaultObj defaultObj = QuestTargetManager.TargetObjectList[j].GetComponent<DefaultObj>();
                            defaultObj.SetActive(true);
                            defaultObj.RegisterObjAnswer(CheckAnswer);
                            SeletedQuestObj.Add(defaultObj);
                        }
                    }
                }
            }
        }
        // Called even when the quest list is empty.
        GUIManager_PC.Instance.QuestFrameObjectCheck();
    }
    protected override void ButtonImageChange()
    {
        SpriteState sprite = new SpriteState();

        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                StartButton.image.sprite = Resources.Load<Sprite>("GuideUI/Ok_kr_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("GuideUI/Ok_kr_over");
                StartButton.spriteState = sprite;
                break;
            case Language.En:
                StartButton.image.sprite = Resources.Load<Sprite>("GuideUI/Ok_eng_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("GuideUI/Ok_eng_over");
                StartButton.spriteState = sprite;
                break;
        }
        // Header images follow the same rules as DefaultFrame.ButtonImageChange.
        switch (LevelManager.Instance.level)
        {
            case Level.TUTO:
                switch (GUIManager_PC.Instance.Language)
                {
                    case Language.Kor:
                        if (HeadTextImg != null)
                        {
                            HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/Tutorial_Kr_Text");
                            HeadTextImg.SetNativeSize();
                        }
                        break;
                    case Language.En:
                        if (HeadTextImg != null)
                        {
                            HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/Tutorial_Eng_Text");
                            HeadTextImg.SetNativeSize();
                        }
                        break;
                }
                break;
            case Level.TRAINING:
                switch (GUIManager_PC.Instance.Language)
                {
                    case Language.Kor:
                        HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Kr_Text");
                        HeadTextImg.SetNativeSize();
                        break;
                    case Language.En:
                        HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Eng_Text");
                        HeadTextImg.SetNativeSize();
                        break;
                }
                break;
        }
    }

    public override void CheckAnswer(GameObject Obj, bool IsClear)
    {
        if (AnswerDictionary.ContainsKey(Obj.name))
        {
            // A later wrong report for the same object sets its entry back to false, so every
            // target must be correct at the same time.
            AnswerDictionary[Obj.name] = IsClear;

            Dictionary<string, bool>.Enumerator LengthCheck = AnswerDictionary.GetEnumerator();

            // Dictionary 형식의 AnswerDictionary의 Value 값이  True면 Frame_True_Check = True가 된다.
            bool Frame_True_Check = true;
            while (LengthCheck.MoveNext())
            {
                var Check = LengthCheck.Current;

                Frame_True_Check &= Check.Value;
            }

            // Example: with entries A true and B false the loop gives false; when B reports true,
            // both are true and the step moves on.
            if (Frame_True_Check)
            {
                GUIManager_PC.Instance.QuestNumber += 1;
                OnClearSeletedQuestObj();
                Manager.Instance.NextStep();
            }
        }
        else
        {
            // Reports from objects that are not in the quest list change nothing.
            Debug.LogError("*****정답 값에 없는 오브젝트입니다.");
        }
    }

    public void ButtonClick()
    {
        // Closing the panel also releases input and stops the running narration.
        SetActive(false);
        Manager.Instance.UI_IsOpen = false;
        Manager.Instance.StopNarration();
    }


    public override void FrameChack(CsvReaderContent CheckFrameContent)
    {
        if (frame == CheckFrameContent.Frame)
        {
            if (!gameObject.activeSelf)
            {
                SetActive(true);
            }
            // ButtonImageChange is not called here because this class's Init already calls it.
            Init(CheckFrameContent);
        }
        else
        {
            SetActive(false);
        }
    }


}
