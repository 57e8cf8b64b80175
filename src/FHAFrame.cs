/*
 * Drives an animation step. On a first entry, not a language refresh, Init looks up the quiz
 * manager and the shared animator, subscribes Init_Lanaguage to the language toggle, stores the
 * CSV row and starts the animator. Update counts elapsed time, and once it passes the per-scene
 * duration it schedules AnimEnd four seconds later to advance PracticeDefaultManager. PopUpPanel
 * shows the popup with localized buttons and text, and QuizOpenBtn swaps the popup for the quiz.
 * Both rely on fields set in Init, so Init must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHAFrame : DefaultFrame
{
    public GameObject PopPanel;

    protected Animator MainAnimator;

    protected bool AnimationStarted = false;
    /// <summary>
    /// Overwritten from AnimationTime on each first-entry Init, so the inspector value only holds
    /// until then.
    /// </summary>
    public float AnimationDuration = 17f;
    protected float AnimationTimer = 0f;

    /// <summary>
    /// Indexed by PracticeDefaultManager.SceneNum - 1, so scene 4 uses entry 3 (16 seconds). A
    /// SceneNum outside 1 to 8 throws IndexOutOfRangeException in Init.
    /// </summary>
    protected float[] AnimationTime = new float[8] { 0, 0, 0, 16, 0, 18, 23.7f, 0 };

    public Button ConfirmButton;

    private QuizManager_PC QuizManager;

    protected CsvReaderContent temp_Data;

    protected override void ButtonImageChange()
    {
        SpriteState sprite = new SpriteState();

        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                ConfirmButton.image.sprite = Resources.Load<Sprite>("GuideUI/Ok_kr_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("GuideUI/Ok_kr_over");
                ConfirmButton.spriteState = sprite;
                HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Kr_Text");
                HeadTextImg.SetNativeSize();
                break;
            case Language.En:
                ConfirmButton.image.sprite = Resources.Load<Sprite>("GuideUI/Ok_eng_normal");
                sprite.highlightedSprite = Resources.Load<Sprite>("GuideUI/Ok_eng_over");
                ConfirmButton.spriteState = sprite;
                HeadTextImg.sprite = Resources.Load<Sprite>("Tutorial_PC/Practice_Default_Tuto/PracticeSituation_Eng_Text");
                HeadTextImg.SetNativeSize();
                break;
        }
    }

    public override void Init(CsvReaderContent csvReaderContent)
    {
        // Unlike the base Init, this does not set the text; Init_Lanaguage fills it when the popup
        // opens or the language changes.
        Manager.Instance.UI_IsOpen = true;

        if (GUIManager_PC.Instance.IsLanguageInitBool == false)
        {
            QuizManager        = GameObject.Find("[GUIManager]").transform.Find("Quiz_PC").GetComponent<QuizManager_PC>();
            MainAnimator       = QuestTargetManager.Instance.PlayAnimator;

            // Removed before it is added, so a step entered again keeps a single handler.
            TopMenuGUIManager.Instance.Kr_En_Init_event -=  Init_Lanaguage;
            TopMenuGUIManager.Instance.Kr_En_Init_event +=  Init_Lanaguage;
            temp_Data = csvReaderContent;

            // Example: SceneNum 4 gives 16 seconds, so AnimEnd runs about 20 seconds after the
            // animation starts.
            AnimationDuration = AnimationTime[PracticeDefaultManager.Instance.SceneNum - 1];
            AnimaStart();
        }
    }

    public virtual void AnimaStart()
    {
        MainAnimator.SetBool("StartAni", true);

        AnimationStarted = true;
        // Resetting the timer lets a re-entered step time its animation from zero.
        AnimationTimer = 0;
    }

    public virtual bool AnimatorIsPlaying()
    {
        return MainAnimator.GetCurrentAnimatorStateInfo(0).length >
               MainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    public virtual void AnimEnd()
    {
        PracticeDefaultManager.Instance.NextStep();
    }

    public virtual void PopUpPanel()
    {
        PopPanel.SetActive(true);
        ButtonImageChange();
        Init_Lanaguage();
    }
    
    public virtual void Init_Lanaguage()
    {
        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                this.text.text = temp_Data.Text.Replace(@"\n", "\n");;
                break;
            case Language.En:
                this.text.text = temp_Data.En_Text.Replace(@"\n", "\n");;
                break;
        }
        // Replays the narration for the current step on every text refresh, including a language
        // switch.
        PracticeDefaultManager.Instance.PlayNarrationByStep(Manager.Instance.stepCount);
    }

    public virtual void QuizOpenBtn()
    {
        PopPanel.SetActive(false);
        QuizManager.SetActive();
    }

    public virtual void Update()
    {
        if (AnimationStarted)
        {
            AnimationTimer += Time.deltaTime;
        }
        // AnimationStarted is cleared right after scheduling, so Invoke is queued once per run
        // rather than on every frame.
        if (AnimationStarted && AnimationTimer > AnimationDuration)
        {
            Invoke(nameof(AnimEnd), 4.0f);
            AnimationStarted = false;
        }
    }
}
