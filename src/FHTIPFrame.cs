/*
 * Yes/No confirmation dialog for the top menu's HOME and CLOSE buttons. Start is overridden empty,
 * so the frame broadcast never drives it. FrameCheck opens it with a TopButtonFunc, picks the
 * matching common CSV row for the current level, fills the localized text and swaps the button
 * sprites. YesButtonClick returns to the main scene or quits, depending on the stored row.
 * NoButtonClick restores the time scale, cursor and menu state and hides the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHTIPFrame : DefaultFrame
{
    public Button YesButton;
    public Button NoButton;
    protected CsvCommonReaderContent AlertData;
    /// <summary>
    /// Left empty, so this dialog never subscribes to CheckAllFrameEvent.
    /// </summary>
    public override void Start()
    {
    }

    public override void SetActive(bool IsActive)
    {
        base.SetActive(IsActive);
    }

    /// <summary>
    /// Overload taking a common CSV row, separate from the base Init. It calls CheckTimeScale on
    /// open, and NoButtonClick calls it again on close.
    /// </summary>
    public void Init(CsvCommonReaderContent csvReaderContent)
    {
        Manager.Instance.CheckTimeScale();

        if (LevelManager.Instance.IsTraining())
        {
            TopMenuGUIManager.Instance.IsTopMenuOpend = false;
        }
      
        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                text.text = csvReaderContent.Text.Replace(@"\n", "\n");
                break;
            case Language.En:
                text.text = csvReaderContent.En_Text.Replace(@"\n", "\n");
                break;
        }
    }

    /// <summary>
    /// csv파일로 하여금 판패널(Frame)에 들어가야 할 Text.
    /// </summary>
    /// <param name="topButtonFunc"></param>
    public void FrameCheck(TopButtonFunc topButtonFunc)
    {
        // 해당 이벤트 발생 시 일어나야 할 일.
        SetActive(true);

        // Every row is scanned, and the last one matching both the level and the button wins; with
        // no match, AlertData keeps its earlier value.
        for (int i = 0; i < GUIManager_PC.Instance.CommonCsvReaderDatas.Count; i++)
        {
            if (GUIManager_PC.Instance.CommonCsvReaderDatas[i].Level == LevelManager.Instance.level)
            {
                if (GUIManager_PC.Instance.CommonCsvReaderDatas[i].Content == topButtonFunc)
                {
                    AlertData = GUIManager_PC.Instance.CommonCsvReaderDatas[i];
                }
            }
        }
        Init(AlertData);

        // 버튼 이미지
        ButtonImageChange();
    }
    protected override void ButtonImageChange()
    {
        // SpriteState is a struct and is copied on assignment, so reusing it for NoButton does not
        // change what YesButton received.
        SpriteState sprite = new SpriteState();

        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                YesButton.image.sprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/Yes_kr_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/Yes_kr_over");
                YesButton.spriteState = sprite;
                NoButton.image.sprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/No_kr_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/No_kr_over");
                NoButton.spriteState = sprite;
                break;
            case Language.En:
                YesButton.image.sprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/Yes_eng_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/Yes_eng_over");
                YesButton.spriteState = sprite;
                NoButton.image.sprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/No_eng_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("Tutorial_PC/Tuto_0219/No_eng_over");
                NoButton.spriteState = sprite;
                break;
        }

    }

    public void YesButtonClick()
    {
        // Any other Content value does nothing and leaves the dialog open.
        switch (AlertData.Content)
        {
            case TopButtonFunc.HOME:
                Manager.Instance.CheckTimeScale();
                // The time scale is restored before the main level is loaded.
                LevelManager.Instance.LoadingScene(Level.MAIN, -1);
                break;
            case TopButtonFunc.CLOSE:
                // Application.Quit has no effect in the Unity editor.
                Application.Quit();
                break;
        }
    }

    public void NoButtonClick()
    {
        Manager.Instance.CheckTimeScale();
        TopMenuGUIManager.Instance.IsTopMenuOpend = false;
        // The cursor is relocked only in scenes where a PC_CharacterManager exists.
        if (PC_CharacterManager.Instance != null)
        {
            PC_CharacterManager.Instance.SetCursorLocked();
        }        
        SetActive(false);
    }
}
