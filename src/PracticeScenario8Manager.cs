/*
 * Runs practice scenario 8 as a step machine polled from Update: tobeStep names the step wanted
 * and nowStep the step whose setup has run, and whenever tobeStep is one ahead StepControl runs
 * that step's setup and raises nowStep to match. Each settled step then waits for its own
 * condition before raising tobeStep again: panels closing, the camera rig nearing a marker, the
 * tap valve opening, both hands in the water, or a call from another object. Guide text, narration
 * clips and quiz sprites are loaded in Start according to the isKorean preference and picked per
 * step. Sound goes through three AudioSources, each lowering the background music while it plays.
 * SteamVR fades cover the hiding of the animated figure and the change of arm material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRTK;

public class PracticeScenario8Manager : MonoBehaviour
{
    /// <summary>
    /// Step whose StepControl setup has already run; 0 until the first Update calls StepControl(1).
    /// </summary>
    public int nowStep;
    /// <summary>
    /// Step requested next; raised by Update's conditions and by GoToNextStep, ClosingResponse,
    /// MissionFailStep and HideStatusExplainPanel, while MissionSuccessStep and GetBackToRetryStep
    /// set both fields at once.
    /// </summary>
    public int tobeStep;

    [Header("=== GameObject 1 ===")]
    public GameObject CameraRig;
    public GameObject VRNormalHead;
    public GameObject LeftController;
    public GameObject RightController;
    public GameObject LeftArm;
    public GameObject RightArm;
    public GameObject LeftHand;
    public GameObject RightHand;
    public GameObject LeftShortHandModel;
    public GameObject RightShortHandModel;
    public GameObject LeftLongArmModel;
    public GameObject RightLongArmModel;
    public GameObject SteamVRSDK;
    public GameObject FollowingUI;
    public GameObject FollowingGuideTextObj;
    public GameObject BGMusicManager;
    public GameObject EffectSoundM1;
    public GameObject EffectSoundM2;
    public GameObject UICameraEye;
    private const float distanceFromCamera = 1.32f; // 카메라와 UI 사이 거리(m)

    public string defaultTextPath;
    /// <summary>
    /// One entry per line of the guide text file; ShowFollowingGuideText reads entries 0 to 4, so
    /// the file needs at least five lines.
    /// </summary>
    private List<string> FollowingGuideText = new List<string>();
    /// <summary>
    /// Index 0 holds the O result image and index 1 the X image, in the chosen language.
    /// </summary>
    private List<Sprite> QuizResultMsgSprite = new List<Sprite>();
    /// <summary>
    /// Holds clips SC8_GUI_1 to SC8_GUI_9 at indices 0 to 8; PlayNarrationByStep reads indices 0 to
    /// 4.
    /// </summary>
    private List<AudioClip> GuideNarr = new List<AudioClip>();
    /// <summary>
    /// Holds a single clip, the explanation narration played once in step 1.
    /// </summary>
    private List<AudioClip> ExpGuideNarr = new List<AudioClip>();

    /// <summary>
    /// Together with UIArrangeTimer, keeps ArrangeUI running every frame for the first 0.5 s after
    /// each OnEnable.
    /// </summary>
    private bool UIArranged;
    private float UIArrangeTimer;


    /// <summary>
    /// LoadText copies its resultListString into FollowingGuideText right after each ReadFile call.
    /// </summary>
    public TextReader TR;
    public GameObject StatusExplainPanel;
    public GameObject MainMenuUI;
    public GameObject Scenario4Quiz;

    [Header("=== GameObject 3 ===")]
    public GameObject SteamVRLoadLevel;




    [Header("=== Animations ===")]
    public Animator MainAnimator;
    /// <summary>
    /// Set in step 1 by StartAnimation and left true through the desk approach, so AnimationTimer
    /// keeps counting until step 3 clears it.
    /// </summary>
    private bool AnimationStarted;
    public float AnimationTimer;
    /// <summary>
    /// Seconds step 3 waits, counted from the timer reset in Start2ndAnimation, before the fade
    /// starts.
    /// </summary>
    private float AnimationDuration = 16f;
    /// <summary>
    /// Serves both as the coroutine's hold before FadeDurationAction and as the delay before
    /// GoToNextStep, so both use the same length.
    /// </summary>
    private float _fadeDuration = 3f;

    [Header("=== Object ===")]
    public GameObject DeskMark;
    public GameObject WaterMark1;
    public GameObject WaterMark2;
    /// <summary>
    /// Nothing in this class sets it true; Update reacts to it in steps 2 and 5, and step 5's setup
    /// clears it first.
    /// </summary>
    public bool WaterValveOpened;
    public GameObject AniObject1st;
    public GameObject AniObject2nd;
    public GameObject OBIEmitter;
    public GameObject WaterTap;
    public GameObject WaterCollider;

    private bool StartExpNarr;
    private float ExpNarrTimer;
    /// <summary>
    /// Starts at 1, but StartExpNarration replaces it with the clip length plus 1 s before the
    /// timer is compared.
    /// </summary>
    private float ExpNarrLength = 1f;


    public GameObject IncidentResponse;
    /// <summary>
    /// Keeps ShowResponse to a single call even if both hand flags stay true on later frames.
    /// </summary>
    private bool ResponseShowed;


    /// <summary>
    /// Runs after OnEnable; the lists are filled here, so they are ready before the first Update
    /// calls StepControl(1).
    /// </summary>
    private void Start()
    {
        nowStep = 0;
        tobeStep = 1;
        BGMusicManager.GetComponent<BGMusicM>().BGMusicTheoryRoomStartWithLowVolume();
        // Found by name, so the scene must contain an object called AmbientSoundManager or this
        // line throws.
        GameObject.Find("AmbientSoundManager").GetComponent<AmbientSoundManager>().LaboractorySoundPlay();

        LoadText();
        LoadSprite();
        LoadAudio();
    }

    /// <summary>
    /// Resets the UI timer and AnimationTimer on every enable but leaves the step pair alone, so
    /// re-enabling resumes the current step.
    /// </summary>
    private void OnEnable()
    {
        AppSingleton.Instance.KindOfScenario = 3;
        AppSingleton.Instance.StudyScenarioNum = 8;

        UIArranged = false;
        UIArrangeTimer = 0f;

        AnimationTimer = 0f;
    }

    private void LoadAudio()
    {
        GuideNarr.Clear();
        ExpGuideNarr.Clear();

        // A missing key or any value other than 1 selects the English assets with the _En suffix;
        // LoadSprite and LoadText use the same test.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < 9; i++)
            {
                // i + 1 turns indices 0 to 8 into file numbers 1 to 9.
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_GUI_" + (i + 1)));
            }

            ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_ExpGuide"));
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_GUI_" + (i + 1) + "_En"));
            }

            ExpGuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_ExpGuide_En"));
        }
    }

    private void LoadSprite()
    {
        QuizResultMsgSprite.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X"));
        }
        else
        {
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_O_En"));
            QuizResultMsgSprite.Add(Resources.Load<Sprite>("QuizUI/Quiz_X_En"));
        }
    }

    private void LoadText()
    {
        // The guide text is read as a plain file under Application.dataPath, not through
        // Resources.Load like the audio and sprites.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        FollowingGuideText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            TR.ReadFile(defaultTextPath + "Scenario8/Practice/Practice8FollowingGuide.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);

                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }
        }
        else
        {
            TR.ReadFile(defaultTextPath + "Scenario8/Practice/Practice8FollowingGuide_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);

                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }
        }


    }

    private void ArrangeUI()
    {
    }

    private void Update()
    {
        // Keyboard shortcuts: A switches both controllers to the long arm models, H back to the
        // short hands, and Space runs the fade sequence, including FadeDurationAction, whatever
        // the current step.
        if (Input.GetKeyDown(KeyCode.A))
        {
            LeftHand.SetActive(false);
            LeftArm.SetActive(true);
            RightHand.SetActive(false);
            RightArm.SetActive(true);

            // Touch colliders, the grab animation timeline and the SDK model aliases are all
            // repointed to the long arm set; the H branch repoints the same three to the short
            // hands.
            LeftController.gameObject.GetComponent<VRTK_InteractTouch>().customColliderContainer = LeftLongArmModel;
            RightController.gameObject.GetComponent<VRTK_InteractTouch>().customColliderContainer = RightLongArmModel;

            LeftController.gameObject.GetComponent<GrapAnimation>().animationTimeline = LeftArm.GetComponent<Animation>();
            RightController.gameObject.GetComponent<GrapAnimation>().animationTimeline = RightArm.GetComponent<Animation>();

            SteamVRSDK.GetComponent<VRTK_SDKSetup>().modelAliasLeftController = LeftLongArmModel;
            SteamVRSDK.GetComponent<VRTK_SDKSetup>().modelAliasRightController = RightLongArmModel;
        }
        else if (Input.GetKeyDown(KeyCode.H))
        {
            LeftHand.SetActive(true);
            LeftArm.SetActive(false);
            RightHand.SetActive(true);
            RightArm.SetActive(false);

            LeftController.gameObject.GetComponent<VRTK_InteractTouch>().customColliderContainer = LeftShortHandModel;
            RightController.gameObject.GetComponent<VRTK_InteractTouch>().customColliderContainer = RightShortHandModel;

            LeftController.gameObject.GetComponent<GrapAnimation>().animationTimeline = LeftHand.GetComponent<Animation>();
            RightController.gameObject.GetComponent<GrapAnimation>().animationTimeline = RightHand.GetComponent<Animation>();

            SteamVRSDK.GetComponent<VRTK_SDKSetup>().modelAliasLeftController = LeftShortHandModel;
            SteamVRSDK.GetComponent<VRTK_SDKSetup>().modelAliasRightController = RightShortHandModel;
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            StartCoroutine("FadeInFadeOut");
        }

        // ArrangeUI is called every frame until 0.5 s have passed; at 90 fps that is about 45
        // calls.
        if (!UIArranged)
        {
            UIArrangeTimer += Time.deltaTime;

            ArrangeUI();
            if (UIArrangeTimer >= 0.5f)
            {
                UIArranged = true;
            }
        }

        if (AnimationStarted)
        {
            AnimationTimer += Time.deltaTime;
        }

        // Each step has two branches: when tobeStep is one ahead, StepControl runs that step's
        // setup once and raises nowStep; when they match, the branch polls for the step's
        // completion condition.
        if (tobeStep == 1 && nowStep == 0)
        {
            StepControl(1);
            ArrangeUI();
        }
        else if (tobeStep == 1 && nowStep == 1)
        {
            // Step 1 waits until both the status panel and the main menu are closed before the
            // explanation narration starts.
            if (!StatusExplainPanel.activeSelf && !MainMenuUI.activeSelf)
            {
                if (!StartExpNarr)
                {
                    StartExpNarration();
                    StartExpNarr = true;
                }

                // The timer counts from the frame narration starts; once it passes clip length
                // plus 1 s, tobeStep moves to 2 and the main animation begins.
                if (StartExpNarr)
                {
                    ExpNarrTimer += Time.deltaTime;

                    if (ExpNarrTimer > ExpNarrLength)
                    {
                        tobeStep++;
                        StartAnimation();
                    }
                }
            }
        }
        else if (tobeStep == 2 && nowStep == 1)
        {
            StepControl(2);
        }
        else if (tobeStep == 2 && nowStep == 2)
        {
            // Inclusive 2 m test against CameraRig's transform position; reaching the desk ends
            // step 2 and swaps to the second animated figure.
            if (checkIfTwoObjectAreInRange(DeskMark, CameraRig, 2f))
            {
                tobeStep++;
                DeskMark.SetActive(false);
                Start2ndAnimation();
            }

            // Opening the valve here plays the tap sound and starts the water once. The step number
            // does not change in this branch.
            if (WaterValveOpened)
            {
                // Clearing the flag first keeps this block from running again next frame while
                // step 2 is still waiting; step 5's setup clears it again before waiting for the
                // valve.
                WaterValveOpened = false;
                // These are the same non-trigger settings step 6 applies; step 5 turns them into
                // triggers.
                LeftLongArmModel.GetComponent<BoxCollider>().isTrigger = false;
                RightLongArmModel.GetComponent<BoxCollider>().isTrigger = false;

                AudioClip clip = Resources.Load<AudioClip>("AniEffectSound/TapOpening");
                PlayEffectSound2(clip);

                WaterMark2.SetActive(false);
                WaterTap.GetComponent<HighlightingObject>().UnHighlightColor();
                Invoke("WaterFlow", 0.1f);
            }
        }
        else if (tobeStep == 3 && nowStep == 2)
        {
            StepControl(3);
        }
        else if (tobeStep == 3 && nowStep == 3)
        {
            // 애니메이션이 모두 완료될 때까지 기다린 후 내림
            if (AnimationStarted && AnimationTimer > AnimationDuration)
            {
                // AnimationStarted is cleared right after, so this is scheduled only once: 16 s
                // after the desk reset the Invoke waits 0.3 s, the fade starts, and 3 s later
                // GoToNextStep moves to step 4.
                Invoke("AnimationPlayed", 0.3f);
                AnimationStarted = false;
            }
        }
        else if (tobeStep == 4 && nowStep == 3)
        {
            StepControl(4);
        }
        else if (tobeStep == 4 && nowStep == 4)
        {
            // Coming within 2 m of WaterMark1 ends step 4.
            if (checkIfTwoObjectAreInRange(WaterMark1, CameraRig, 2f))
            {
                tobeStep++;
                WaterMark1.SetActive(false);
            }
        }
        else if (tobeStep == 5 && nowStep == 4)
        {
            StepControl(5);
        }
        else if (tobeStep == 5 && nowStep == 5)
        {
            // The flag is not cleared here; raising tobeStep to 6 is what keeps this branch from
            // running again.
            if (WaterValveOpened)
            {
                AudioClip clip = Resources.Load<AudioClip>("AniEffectSound/TapOpening");
                PlayEffectSound2(clip);

                WaterMark2.SetActive(false);
                WaterTap.GetComponent<HighlightingObject>().UnHighlightColor();
                Invoke("WaterFlow", 0.1f);

                tobeStep++;
            }
        }
        else if (tobeStep == 6 && nowStep == 5)
        {
            StepControl(6);
        }
        else if (tobeStep == 6 && nowStep == 6)
        {
            // Both hand flags come from the WaterColliderCheck on WaterCollider; the response
            // panel then waits for ClosingResponse to move on to step 7.
            if (!ResponseShowed && WaterCollider.GetComponent<WaterColliderCheck>().leftHandDone && WaterCollider.GetComponent<WaterColliderCheck>().rightHandDone)
            {
                ResponseShowed = true;
                ShowResponse();
            }
        }
        else if (tobeStep == 7 && nowStep == 6)
        {
            StepControl(7);
        }
        else if (tobeStep == 7 && nowStep == 7)
        {
        }
        else if (tobeStep == 8 && nowStep == 7)
        {
            // Step 7 waits for MissionFailStep or MissionSuccessStep, which both lead here; the
            // switch has no case 8, so this only raises nowStep and plays StepUp before step 8
            // idles.
            StepControl(8);
        }
        else if (tobeStep == 8 && nowStep == 8)
        {
        }
    }

    private void StartExpNarration()
    {
        // Adds 1 s to the clip length: a 7 s clip holds step 1 for 8 s after it starts.
        ExpNarrLength = ExpGuideNarr[0].length + 1f;
        PlayNarration(ExpGuideNarr[0]);
    }

    private void StartAnimation()
    {
        Debug.Log("StartAnimation");
        MainAnimator.SetBool("StartAni", true);
        // Update advances AnimationTimer only while this is true.
        AnimationStarted = true;
        AnimationTimer = 0f;
    }

    private void Start2ndAnimation()
    {
        // AnimationStarted stays true, so resetting the timer makes step 3's 16 s wait count from
        // this swap.
        AniObject1st.SetActive(false);
        AniObject2nd.SetActive(true);
        AnimationTimer = 0f;
    }

    bool AnimatorIsPlaying()
    {
        return MainAnimator.GetCurrentAnimatorStateInfo(0).length >
               MainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    /// <summary>
    /// Timeline from the call: the fade to black takes _fadeDuration, the scene swap happens while
    /// black, then the fade back starts. GoToNextStep fires at the same mark, so the next step
    /// begins as the view clears.
    /// </summary>
    void AnimationPlayed()
    {
        StartCoroutine("FadeInFadeOut");
        Invoke("GoToNextStep", _fadeDuration);
    }

    void WaterFlow()
    {
        // Speed goes from 0, set in step 1, to 3; the stream sound follows 0.5 s later on
        // EffectSoundM2.
        OBIEmitter.GetComponent<Obi.ObiEmitter>().speed = 3f;
        Invoke("PlayWaterFlowSound", 0.5f);
    }

    void PlayWaterFlowSound()
    {
        AudioClip clip = Resources.Load<AudioClip>("AniEffectSound/TapStreamFlow");
        PlayEffectSound3(clip);
    }
    void StopWaterFlowSound()
    {
        // EffectSoundM2 is the source PlayEffectSound3 uses for the stream sound; ShowQuiz calls
        // this.
        EffectSoundM2.GetComponent<AudioSource>().Stop();
    }

    void GoToNextStep()
    {
        tobeStep++;
    }

    private void ShowResponse()
    {
        IncidentResponse.SetActive(true);
    }

    public void ClosingResponse()
    {
        // Called while at step 6, it moves to 7, where StepControl shows the last guide text and
        // schedules the quiz.
        tobeStep++;
    }

    private void StepControl(int step)
    {
        // Raises nowStep by one without looking at step, so it relies on tobeStep being exactly
        // one ahead, as every call in Update ensures.
        nowStep += 1;
        // StepUp plays on this object's AudioSource, which PlayNarrationByStep reuses right after
        // in steps 2 and 4 to 7, stopping StepUp there.
        PlayUISound("StepUp");

        switch (step)
        {
            case 1:
                ShowStatusExplainPanel();
                // The emitter starts at speed 0, so no water flows until WaterFlow.
                OBIEmitter.GetComponent<Obi.ObiEmitter>().speed = 0f;
                break;
            case 2:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                DeskMark.SetActive(true);
                break;
            case 3:
                FollowingUI.SetActive(false);
                DeskMark.SetActive(false);
                break;
            case 4:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                WaterMark1.SetActive(true);
                break;
            case 5:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                // The long arm colliders are triggers only during step 5; step 6, or opening the
                // valve during step 2, sets them back to non-trigger.
                LeftLongArmModel.GetComponent<BoxCollider>().isTrigger = true;
                RightLongArmModel.GetComponent<BoxCollider>().isTrigger = true;

                WaterMark1.SetActive(false);
                WaterMark2.SetActive(true);
                WaterTap.GetComponent<HighlightingObject>().isHighlighting = true;
                // Cleared so a valve opening from an earlier step cannot end step 5 on its first
                // frame.
                WaterValveOpened = false;
                break;
            case 6:
                Debug.Log("Step 6");
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                LeftLongArmModel.GetComponent<BoxCollider>().isTrigger = false;
                RightLongArmModel.GetComponent<BoxCollider>().isTrigger = false;
                break;
            case 7:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);

                // The quiz appears 4 s after step 7 starts, and ShowQuiz also stops the stream
                // sound.
                Invoke("ShowQuiz", 4f);
                break;
        }

        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    /// <summary>
    /// Each play method stops its source, swaps the clip, lowers the background music for the clip
    /// length plus 0.5 s, then plays; a 2 s clip lowers it for 2.5 s.
    /// </summary>
    public void PlayUISound(string fileName)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);

        // 조금 길게
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);

        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Shares this object's AudioSource with UI sounds and narration, so any of them cuts off the
    /// others.
    /// </summary>
    public void PlayEffectSound(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + GetComponent<AudioSource>().clip.length);

        // 조금 길게
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);

        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Uses EffectSoundM1, a separate source, so the tap sound does not stop narration.
    /// </summary>
    public void PlayEffectSound2(AudioClip clip)
    {
        if (EffectSoundM1.GetComponent<AudioSource>().isPlaying)
        {
            EffectSoundM1.GetComponent<AudioSource>().Stop();
        }
        EffectSoundM1.GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + EffectSoundM1.GetComponent<AudioSource>().clip.length);

        // 조금 길게
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(EffectSoundM1.GetComponent<AudioSource>().clip.length + 0.5f);

        EffectSoundM1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// EffectSoundM2 carries the water stream sound.
    /// </summary>
    public void PlayEffectSound3(AudioClip clip)
    {
        if (EffectSoundM2.GetComponent<AudioSource>().isPlaying)
        {
            EffectSoundM2.GetComponent<AudioSource>().Stop();
        }
        EffectSoundM2.GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + EffectSoundM2.GetComponent<AudioSource>().clip.length);

        // 조금 길게
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(EffectSoundM2.GetComponent<AudioSource>().clip.length + 0.5f);

        EffectSoundM2.GetComponent<AudioSource>().Play();
    }

    public void PlayNarration(AudioClip clip)
    {
        // Resources.Load returns null for a clip it cannot find; such a clip is skipped and the
        // current sound keeps playing.
        if (clip == null)
        {
            return;
        }

        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);

        // 조금 길게
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);

        GetComponent<AudioSource>().Play();
    }

    public void StopNarration()
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Maps step 2 to clip 0 and steps 4 to 7 to clips 1 to 4; other steps play nothing.
    /// </summary>
    private void PlayNarrationByStep(int step)
    {
        switch (step)
        {
            case 2:
                PlayNarration(GuideNarr[0]);
                break;

            case 4:
                PlayNarration(GuideNarr[1]);
                break;

            case 5:
                PlayNarration(GuideNarr[2]);
                break;

            case 6:
                PlayNarration(GuideNarr[3]);
                break;

            case 7:
                PlayNarration(GuideNarr[4]);
                break;
        }
    }

    private void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);
    }

    private void HideStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(false);
        // Called at step 1, this moves straight to step 2 without the explanation narration or
        // StartAnimation that Update's step 1 path runs.
        tobeStep++;
    }

    private void GetBackToRetryStep()
    {
        // Jumps to 8/8 directly, so StepControl(8) and its StepUp sound are skipped.
        tobeStep = 8;
        nowStep = 8;
    }

    private void ShowQuiz()
    {
        Scenario4Quiz.SetActive(true);
        StopWaterFlowSound();
    }

    private void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    IEnumerator FadeInFadeOut()
    {
        // FadeDurationAction runs while the view is fully black, _fadeDuration after this fade
        // starts.
        FadeToBlack();

        yield return new WaitForSeconds(_fadeDuration);

        FadeDurationAction();

        FadeFromBlack();
    }

    void FadeDurationAction()
    {
        // Transform.Find returns null for a child name it cannot find, and SetActive on it would
        // then throw, so each name must match a direct child of AniObject2nd.
        AniObject2nd.transform.Find("A2_ mask_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_body_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_eyebrow_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_eyes wear_a001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_eyes wear_b001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_eyes_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_gas mask_a001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_gas mask_b001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_gloves_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_lab_coat_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_pants_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("A2_shoes_001").gameObject.SetActive(false);
        AniObject2nd.transform.Find("Bip001").gameObject.SetActive(false);
        // Only the long arm models get the damaged-hand material; the short hand models keep
        // theirs.
        LeftLongArmModel.GetComponent<SkinnedMeshRenderer>().material = Resources.Load("3DModels/Arm/Materials/Pepper_DamagedHand_skin_color", typeof(Material)) as Material;
        RightLongArmModel.GetComponent<SkinnedMeshRenderer>().material = Resources.Load("3DModels/Arm/Materials/Pepper_DamagedHand_skin_color", typeof(Material)) as Material;
    }

    void FadeToBlack()
    {
        // Snapping to clear first makes the fade to black always start from a fully clear view;
        // FadeFromBlack does the reverse.
        SteamVR_Fade.Start(Color.clear, 0f);
        SteamVR_Fade.Start(Color.black, _fadeDuration);
    }

    void FadeFromBlack()
    {
        SteamVR_Fade.Start(Color.black, 0f);
        SteamVR_Fade.Start(Color.clear, _fadeDuration);
    }

    IEnumerator LoadHomeMenuScene()
    {
        // BeginFade(1) returns the fade time, and the scene loads once that time has passed.
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    public void MissionFailStep()
    {
        // Raises tobeStep by one; from step 7 this gives 8/7, the same pair MissionSuccessStep
        // sets.
        tobeStep++;
    }

    public void MissionSuccessStep()
    {
        // Sets the pair to 8/7 whatever the current step, so the next Update runs StepControl(8).
        tobeStep = 8;
        nowStep = 7;
    }

    private void ShowMessageBoxWithString(string msg)
    {
    }

    private void ShowFollowingGuideText(int step)
    {
        // Turns FollowingUI on even when the text object is missing or the step has no entry in
        // the switch.
        FollowingUI.SetActive(true);

        if (FollowingGuideTextObj)
        {
            switch (step)
            {
                case 2:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[0];
                    break;

                case 4:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[1];
                    break;

                case 5:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[2];
                    break;

                case 6:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[3];
                    break;

                case 7:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[4];
                    break;
            }
        }
    }

    private void ShowWhiteBoardTextWithString(string msg)
    {
    }

    /// <summary>
    /// Inclusive: objects exactly 2 m apart count as in range, 2.01 m apart do not.
    /// </summary>
    private bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        bool rst = false;
        float distance = Vector3.Distance(object1.transform.position, object2.transform.position);

        if (distance <= range)
            rst = true;

        return rst;
    }

    private float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
    {
        return Vector3.Distance(object1.transform.position, object2.transform.position);
    }

    /// <summary>
    /// Reloads all language assets but ends with the guide panel hidden; for tobeStep 3 the guide
    /// switch has no case 3, so that call only shows FollowingUI before the last line hides it, and
    /// text already shown is not replaced.
    /// </summary>
    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();

        if (tobeStep == 3)
        {
            ShowFollowingGuideText(tobeStep);
        }

        FollowingUI.SetActive(false);
    }
}
