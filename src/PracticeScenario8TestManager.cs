/*
 * Runs one guided VR practice scene as a step machine driven from Update, with voice and text
 * chosen by the "isKorean" preference. Update moves the scene along whenever tobeStep gets ahead
 * of nowStep. StepControl then raises nowStep and shows that step's panel, guide text, narration
 * or quiz. Other steps wait on the status panel being closed, on a timed animation, or on public
 * calls such as MissionFailStep. UI sounds and narration share this object's single AudioSource
 * and duck the background music while they play. Key presses switch both controllers between arm
 * and hand models and play a SteamVR fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PracticeScenario8TestManager : MonoBehaviour {

    /// <summary>
    /// nowStep is the step already entered and tobeStep is the step asked for. Update compares the
    /// two each frame: when tobeStep is ahead it calls StepControl, and when they are equal it
    /// waits on that step's condition.
    /// </summary>
    public int nowStep = 0;
    public int tobeStep = 0;

    // NormalGameElement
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
    public GameObject UICameraEye;
    private const float distanceFromCamera = 1.32f;

    //Text
    public string defaultTextPath;
    private List<string> FollowingGuideText = new List<string>();

    private bool UIArranged;
    private float UIArrangeTimer;
    public TextReader TR;

    // For Quiz
    private List<Sprite> QuizResultMsgSprite = new List<Sprite>();

    // Narration
    private List<AudioClip> GuideNarr = new List<AudioClip>();

    // UI Element
    public GameObject StatusExplainPanel;
    public GameObject MainMenuUI;
    public GameObject Scenario4Quiz;
    public GameObject SteamVRLoadLevel;

    // Animator element
    public Animator MainAnimator;
    private bool AnimationStarted = false;
    private float AnimationTimer;
    /// <summary>
    /// Seconds the main animation is given to play. Update waits this long, then waits 4 s more
    /// before the scene moves on from step 2.
    /// </summary>
    private float AnimationDuration = 9f;

    // Fade
    private float _fadeDuration = 3.0f;
    public GameObject VRCamera;

    private void Start()
    {
        // Starting at 0 with a target of 1 makes the first Update call StepControl(1), which opens
        // the status panel.
        nowStep = 0;
        tobeStep = 1;
        BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();

        LoadText();
        LoadSprite();
        LoadAudio();
    }

    private void OnEnable()
    {
        // These singleton values are written each time the object is enabled, so they are set
        // again whenever the scene object is re-activated.
        AppSingleton.Instance.KindOfScenario = 3;
        AppSingleton.Instance.StudyScenarioNum = 4;
        // Arranging the UI and the animation timer restart on every enable, so the first half
        // second after enabling runs ArrangeUI again.
        UIArranged = false;
        UIArrangeTimer = 0f;
        AnimationTimer = 0f;
    }

    // 각 Scenario 마다 별도의 오디오 필요함.
    private void LoadAudio()
    {
        GuideNarr.Clear();

        // Korean assets load only when the key exists and equals 1. A missing key or any other
        // value gives the English assets.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            //Guide Voice
            for (int i = 0; i < 9; i++)
            {
                // Loads clips SC4_GUI_1 to SC4_GUI_9. The English branch adds an "_En" suffix to
                // the same names.
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Guide/SC4_GUI_" + (i + 1)));
            }
        }
        else
        {
            //Guide Voice
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Guide/SC4_GUI_" + (i + 1) + "_En"));
            }
        }
    }

    // Load quiz result sprites
    private void LoadSprite()
    {
        // The list is cleared first, so a reload from ChangeLanguage replaces the sprites instead
        // of adding to them. Entry 0 is the O image and entry 1 the X image.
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

    // Load text from txt file
    private void LoadText()
    {
        // The path is built from Application.dataPath and read as a plain file by TR, not through
        // Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        FollowingGuideText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Following Text
            TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4FollowingGuide.txt");
            // Copies every line TR read into FollowingGuideText. ShowFollowingGuideText reads
            // entry 0, so the file needs at least one line.
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }
        }
        else
        {
            // Following Text
            TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4FollowingGuide_En.txt");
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
        // A swaps both controllers to the long arm models. The touch colliders, grab animation and
        // the SDK controller model alias are all re-pointed together, so touching, grabbing and
        // the visible model use the same set.
        if (Input.GetKeyDown(KeyCode.A))
        {
            LeftHand.SetActive(false);
            LeftArm.SetActive(true);
            RightHand.SetActive(false);
            RightArm.SetActive(true);
            LeftController.GetComponent<VRTK.VRTK_InteractTouch>().customColliderContainer = LeftLongArmModel;
            RightController.GetComponent<VRTK.VRTK_InteractTouch>().customColliderContainer = RightLongArmModel;
            LeftController.GetComponent<GrapAnimation>().animationTimeline = LeftArm.GetComponent<Animation>();
            RightController.GetComponent<GrapAnimation>().animationTimeline = RightArm.GetComponent<Animation>();
            SteamVRSDK.GetComponent<VRTK.VRTK_SDKSetup>().modelAliasLeftController = LeftLongArmModel;
            SteamVRSDK.GetComponent<VRTK.VRTK_SDKSetup>().modelAliasRightController = RightLongArmModel;
        }
        else if(Input.GetKeyDown(KeyCode.H))
        {
            LeftHand.SetActive(true);
            LeftArm.SetActive(false);
            RightHand.SetActive(true);
            RightArm.SetActive(false);
            LeftController.GetComponent<VRTK.VRTK_InteractTouch>().customColliderContainer = LeftShortHandModel;
            RightController.GetComponent<VRTK.VRTK_InteractTouch>().customColliderContainer = RightShortHandModel;
            LeftController.GetComponent<GrapAnimation>().animationTimeline = LeftHand.GetComponent<Animation>();
            RightController.GetComponent<GrapAnimation>().animationTimeline = RightHand.GetComponent<Animation>();
            SteamVRSDK.GetComponent<VRTK.VRTK_SDKSetup>().modelAliasLeftController = LeftShortHandModel;
            SteamVRSDK.GetComponent<VRTK.VRTK_SDKSetup>().modelAliasRightController = RightShortHandModel;
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            // Starts the coroutine by name. A second Space press during a running fade starts
            // another one alongside it.
            StartCoroutine("FadeInFadeOut");
        }
        
        // For the first 0.5 s after enabling, ArrangeUI is called on every frame.
        if (!UIArranged)
        {
            UIArrangeTimer += Time.deltaTime;
            ArrangeUI();
            if(UIArrangeTimer >= 0.5f)
            {
                UIArranged = true;
            }
        }

        if(AnimationStarted)
        {
            AnimationTimer += Time.deltaTime;
        }

        // ToBeStep and NowStep is using for when app changes the step, so it has to done through this function.
        if (tobeStep == 1 && nowStep == 0)
        {
            // Start
            StepControl(1);
            ArrangeUI();        // To make shure of arraging UI
        }
        else if (tobeStep == 1 && nowStep == 1)
        {
            // Step 1 holds until something else deactivates the status panel. It then asks for
            // step 2 and starts the animation in the same frame.
            if(!StatusExplainPanel.activeSelf)
            {
                tobeStep++;
                StartAnimation();
            }
        }
        else if (tobeStep == 2 && nowStep == 1)
        {
            StepControl(2);
        }
        else if (tobeStep == 2 && nowStep == 2)
        {
            // AnimationStarted is cleared right away, so the 4 s Invoke is scheduled once.
            // Example: 9 s of animation plus a 4 s delay means AnimationPlayed raises tobeStep to
            // 3 about 13 s after the panel closed.
            if (AnimationStarted && AnimationTimer > AnimationDuration)
            {
                Invoke("AnimationPlayed", 4f);
                AnimationStarted = false;
            }
        }
        else if (tobeStep == 3 && nowStep == 2)
        {
            StepControl(3);
        }
        else if (tobeStep == 3 && nowStep == 3)
        {
            //Please Answer the Question
        }
    }

    private void StartAnimation()
    {
        Debug.Log("StartAnimation");
        // Sets the "StartAni" bool on the animator and restarts the timer that Update checks
        // against AnimationDuration.
        MainAnimator.SetBool("StartAni", true);
        AnimationStarted = true;
        AnimationTimer = 0f;
    }

    private bool AnimatorIsPlaying()
    {
        return MainAnimator.GetCurrentAnimatorStateInfo(0).length > MainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    private void AnimationPlayed()
    {
        tobeStep++;
    }

    /// <summary>
    /// nowStep is raised by one, not set to step, so callers pass the step that equals nowStep + 1.
    /// </summary>
    private void StepControl(int step)
    {
        nowStep++;
        // Every step entry first plays the "StepUp" UI sound.
        PlayUISound("StepUp");

        switch (step)
        {
            case 1:
                ShowStatusExplainPanel();
                break;
            case 2:
                break;
            case 3:
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                Invoke("ShowQuiz", 4f);
                break;
            case 4:
                ShowFollowingGuideText(tobeStep);
                break;
            case 5:
                ShowFollowingGuideText(tobeStep);
                break;
            case 6:
                ShowFollowingGuideText(tobeStep);
                break;
            case 7:
                ShowFollowingGuideText(tobeStep);
                Invoke("ShowQuiz", 4f);
                break;
        }
        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    public void PlayUISound(string fileName)
    {
        // The current clip is cut off, so a UI sound always replaces narration that is still
        // playing.
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("UISound/" + fileName);
        //Decrease BGM during narration play
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Stop();
        }

        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);
        //Decrease BGM during narration play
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

    private void PlayNarrationByStep(int step)
    {
        // Only step 3 has narration, and it uses GuideNarr[0].
        if(step == 3)
        {
            PlayNarration(GuideNarr[0]);
        }
    }

    private void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);
    }

    private void HideStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(false);
        tobeStep++;
    }

    // 부정적 방식
    private void GetBackToRetryStep()
    {
        // Both counters are set equal, so no Update branch treats it as a pending step change.
        tobeStep = 8;
        nowStep = 8;    // 미션을 실패하여 재시도 해 볼 수 있게 되는 것.
    }

    private void ShowQuiz()
    {
        Scenario4Quiz.SetActive(true);
    }

    private void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    private IEnumerator FadeInFadeOut()
    {
        // The screen goes black over _fadeDuration, stays there for the wait, then clears over
        // _fadeDuration again. That is 6 s in total with the 3 s default.
        FadeToBlack();

        yield return new WaitForSeconds(_fadeDuration);

        FadeFromBlack();
    }

    private void FadeToBlack()
    {
        // The zero-length fade to clear first makes the fade to black always start from fully
        // transparent.
        SteamVR_Fade.Start(Color.clear, 0.0f);
        SteamVR_Fade.Start(Color.black, _fadeDuration);
    }

    private void FadeFromBlack()
    {
        SteamVR_Fade.Start(Color.black, 0.0f);
        SteamVR_Fade.Start(Color.clear, _fadeDuration);
    }

    private IEnumerator LoadHomeMenuScene()
    {
        // BeginFade returns the fade time, and the scene loads only after that wait.
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("HomeMenu");
    }

    public void MissionFailStep()
    {
        tobeStep++;
    }

    public void MissionSuccessStep()
    {
        // Moves both counters past the quiz steps, leaving tobeStep one ahead of nowStep.
        tobeStep = 8;
        nowStep = 7;
    }

    private void ShowMessageBoxWithString(string msg)
    {
    }

    private void ShowFollowingGuideText(int step)
    {
        FollowingUI.SetActive(true);
        if (FollowingGuideTextObj)
        {
            switch (step)
            {
                case 3:
                    FollowingGuideTextObj.GetComponent<Text>().text = FollowingGuideText[0];
                    break;
            }
        }
    }

    private void ShowWhiteBoardTextWithString(string msg)
    {
    }

    private bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        // Golobal Postion 기준으로 체크한다.
        bool isImpinged = false;

        float distance = Vector3.Distance(object1.transform.position, object2.transform.position);
        // The check is inclusive, so objects exactly range apart count as in range. Distance uses
        // world positions.
        if (distance <= range)
        {
            isImpinged = true;
        }
        return isImpinged;
    }

    private float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
    {
        // Golobal Postion 기준으로 체크한다.
        return Vector3.Distance(object1.transform.position, object2.transform.position);
    }

    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();
        // The text object is refreshed while on step 3. FollowingUI is then deactivated in every
        // case, so the guide stays hidden until ShowFollowingGuideText runs again.
        if (tobeStep == 3)
        {
            ShowFollowingGuideText(tobeStep);
        }
        FollowingUI.SetActive(false);
    }
}
