/*
 * Base panel for the step-driven guide UI. In Start, each frame subscribes to GUIManager_PC's
 * CheckAllFrameEvent. When a CSV row is broadcast, FrameChack shows the panel if its Frame matches
 * the row and hides it otherwise. A matching panel then runs Init, which marks the UI as open and
 * fills the text in the current language, and then ButtonImageChange, which swaps the header image
 * by level and language. Subclasses override these steps, and all of them share state through the
 * Manager, GUIManager_PC and LevelManager singletons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public abstract class DefaultFrame : MonoBehaviour
{
    /// <summary>
    /// GUIManager_PC에 들어 있는 Frame 들의 Index와 Frame enum 순서는 맞춰 주기 바람.
    /// </summary>
    [SerializeField]
    protected Frame frame;
    public Frame Frame { get { return frame; } set { frame = value; } }

    public Text text;
    public Image HeadTextImg;

    public virtual string GetgameObjectName()
    {
        return gameObject.name;
    }

    public virtual void Init(CsvReaderContent csvReaderContent)
    {

        Manager.Instance.UI_IsOpen = true;

        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                // The CSV stores line breaks as the two characters backslash and n, and Replace
                // turns them into real newlines, so "A\nB" shows on two lines. A language other
                // than Kor or En leaves the previous text in place.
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
    /// <param name="CheckFrameContent"></param>
    public virtual void FrameChack(CsvReaderContent CheckFrameContent)
    {
        // The handler stays subscribed while the GameObject is inactive, so a hidden panel still
        // receives every broadcast and can switch itself back on here.
        if (frame == CheckFrameContent.Frame)
        {
            if (!gameObject.activeSelf)
            {
                SetActive(true);
            }
            Init(CheckFrameContent);
            // Runs after Init, so the header image is chosen with the same language and level that
            // set the text.
            ButtonImageChange();
        }
        else
        {
            SetActive(false);
        }
    }

    public virtual void SetActive(bool IsActive)
    {
        gameObject.SetActive(IsActive);
    }

    public virtual void Start()
    {
        // Stays registered until UnregisterEvent is called; deactivating the panel does not remove
        // the handler.
        GUIManager_PC.Instance.CheckAllFrameEvent += FrameChack;
    }

    public virtual void UnregisterEvent()
    {
        GUIManager_PC.Instance.CheckAllFrameEvent -= FrameChack;
    }
    /// <summary>
    /// 이미지 체인지 , 텍스트 체인지(Frame 별 상태 변경)
    /// </summary>

    protected virtual void ButtonImageChange()
    {
        // Only TUTO and TRAINING change the header, and any other level keeps the current sprite.
        // Sprites are loaded from Resources by path, and SetNativeSize resizes the Image to the
        // sprite's pixel size.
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

    /// <summary>
    /// Empty here; quest frames override it and register it as the answer callback on their target
    /// objects.
    /// </summary>
    public virtual void CheckAnswer(GameObject Obj, bool IsClear)
    {

    }

}
