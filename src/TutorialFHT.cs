/*
 * Sets up a tutorial frame's buttons and header by level and language. At TUTO it shows the start
 * button and at TRAINING the confirm button, each wired to advance the Manager step. Sprites for
 * Korean or English are loaded from Resources. Init and FrameChack defer to the base frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialFHT : DefaultFrame {
    public Button StartButton;
    public Button ConfirmButton;

    // Use this for initialization
    public override void Init(CsvReaderContent csvReaderContent)
    {
        base.Init(csvReaderContent);
        Debug.Log("*****TutorialFHT Init");
    }
    protected override void ButtonImageChange()
    {
        // One SpriteState holding only a highlighted sprite is assigned whole, so the button's
        // other state sprites are replaced with empty ones.
        SpriteState s = new SpriteState();
        // Levels other than TUTO and TRAINING leave both buttons as they were.
        switch (LevelManager.Instance.level)
        {
            // 튜토리얼
            case (Level.TUTO):
                StartButton.gameObject.SetActive(true);
                // Clearing the listeners first keeps repeated calls from registering NextStep more
                // than once, which would advance several steps per click.
                StartButton.onClick.RemoveAllListeners();
                StartButton.onClick.AddListener(Manager.Instance.NextStep);

                ConfirmButton.gameObject.SetActive(false);
                // Languages other than Kor and En leave the sprites unchanged.
                switch (GUIManager_PC.Instance.Language)
                {
                    case Language.Kor:
                        s.highlightedSprite = Resources.Load<Sprite>("Tutorial/Tuto_kr_over");
                        StartButton.spriteState = s;
                        StartButton.image.sprite = Resources.Load<Sprite>("Tutorial/Tuto_kr_normal");
                        // At this level the header image is optional.
                        if(HeadTextImg != null)
                        {
                            HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/Tutorial_Kr_Text");
                            // Resizes the image to the loaded sprite's pixel size.
                            HeadTextImg.SetNativeSize();
                        }
                        break;
                    case Language.En:
                        s.highlightedSprite = Resources.Load<Sprite>("Tutorial/Tuto_eng_over");
                        StartButton.spriteState = s;
                        StartButton.image.sprite = Resources.Load<Sprite>("Tutorial/Tuto_eng_normal");
                        if (HeadTextImg != null)
                        {
                            HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/Tutorial_Eng_Text");
                            HeadTextImg.SetNativeSize();
                        }
                        break;
                }
                break;
            case (Level.TRAINING):
                StartButton.gameObject.SetActive(false);

                ConfirmButton.gameObject.SetActive(true);
                ConfirmButton.onClick.RemoveAllListeners();
                ConfirmButton.onClick.AddListener(Manager.Instance.NextStep);
                switch (GUIManager_PC.Instance.Language)
                {

                    case Language.Kor:
                        ConfirmButton.image.sprite = Resources.Load<Sprite>("GuideUI/Ok_kr_normal");
                        s.highlightedSprite = Resources.Load<Sprite>("GuideUI/Ok_kr_over");
                        ConfirmButton.spriteState = s;
                        // HeadTextImg is not checked at this level, so it must be assigned.
                        HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Kr_Text");
                        HeadTextImg.SetNativeSize();
                        break;
                    case Language.En:
                        ConfirmButton.image.sprite = Resources.Load<Sprite>("GuideUI/Ok_eng_normal");
                        s.highlightedSprite = Resources.Load<Sprite>("GuideUI/Ok_eng_over");
                        ConfirmButton.spriteState = s;
                        HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Eng_Text");
                        HeadTextImg.SetNativeSize();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Only forwards to the base check.
    /// </summary>
    public override void FrameChack(CsvReaderContent CheckFrameContent)
    {
        base.FrameChack(CheckFrameContent);
    }
}
