/*
 * Runs the fourth practice scenario as a step machine driven from Update. nowStep records the step
 * whose setup has run, and tobeStep is the step being moved toward. Whenever tobeStep is one
 * ahead, StepControl advances nowStep and does that step's setup. The flow is a status panel, then
 * an explanation narration, then a 17 s animator sequence, then an incident response object, then
 * guide text with narration and the quiz. Public methods such as ClosingResponse let other objects
 * raise tobeStep. Text, sprites and clips load per language, and every sound shares this object's
 * single AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.XR;
using Valve.VR;
using Valve.VR.InteractionSystem;

public class PracticeScenario4Manager : MonoBehaviour
{
    /// <summary>
    /// Step whose setup has already run; Update compares it with tobeStep every frame to choose
    /// which branch to run.
    /// </summary>
    public int nowStep;
    /// <summary>
    /// Step the scenario is moving toward; it is raised by Update itself, by HideStatusExplainPanel
    /// and by public callers such as ClosingResponse.
    /// </summary>
    public int tobeStep;
    public GameObject CameraRig;
    public GameObject VRNormalHead;

    public GameObject FollowingUI;
    public GameObject FollowingGuideTextObj;

    public GameObject BGMusicManager;

    public GameObject UICameraEye;
    private const float distanceFromCamera = 1.32f;

    public string defaultTextPath;



    /// <summary>
    /// UIArranged and UIArrangeTimer make Update keep calling ArrangeUI for the first 0.5 s after
    /// each enable, then stop.
    /// </summary>
    private bool UIArranged;
    private float UIArrangeTimer;

    public TextReader TR;
    private List<string> FollowingGuideText = new List<string>();

    private List<Sprite> QuizResultMsgSprite = new List<Sprite>();

    private List<AudioClip> GuideNarr = new List<AudioClip>();
    private List<AudioClip> ExpGuideNarr = new List<AudioClip>();

    private List<AudioClip> ResponseNarr = new List<AudioClip>();

    public GameObject StatusExplainPanel;

    public GameObject MainMenuUI;
    public GameObject Scenario4Quiz;

    public GameObject SteamVRLoadLevel;

    public Animator MainAnimator;
    /// <summary>
    /// AnimationTimer advances only while AnimationStarted is true; StartAnimation resets it to
    /// zero, so the 17 s AnimationDuration is measured from the animation's start.
    /// </summary>
    private bool AnimationStarted;
    private float AnimationDuration = 17.0f;
    private float AnimationTimer;

    private bool StartExpNarr;
    /// <summary>
    /// ExpNarrLength starts at 1 s but is replaced by the clip length plus one second in
    /// StartExpNarration before it is ever compared; ExpNarrTimer is not reset in OnEnable.
    /// </summary>
    private float ExpNarrLength = 1.0f;
    private float ExpNarrTimer;

    public GameObject IncidentResponse;

    
    // Use this for initialization
    void Start()
    {
        // Starting at 0 and 1 makes the first Update call StepControl(1).
        nowStep = 0;
        tobeStep = 1;
        BGMusicManager.GetComponent<BGMusicM>().BGMusicTheoryRoomStartWithLowVolume();
        GameObject.Find("AmbientSoundManager").GetComponent<AmbientSoundManager>().LaboractorySoundPlay();

        // Content has to be loaded before Update, which shows text and plays clips by list index.
        LoadText();
        LoadSprite();
        LoadAudio();

        
    }

    private void OnEnable()
    {
        // Global scenario state set on every enable; the quiz code uses StudyScenarioNum - 1 as
        // the save slot index.
        AppSingleton.Instance.KindOfScenario = 3;
        AppSingleton.Instance.StudyScenarioNum = 4;
        UIArranged = false;
        UIArrangeTimer = 0;
        AnimationTimer = 0;
    }


    private void LoadAudio()
    {
        GuideNarr.Clear();
        ExpGuideNarr.Clear();
        ResponseNarr.Clear();
        // Korean assets are chosen only when the isKorean key exists and equals 1; a missing key
        // or any other value loads the files with the _En suffix.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Loads nine numbered clips, SC4_GUI_1 to SC4_GUI_9, so GuideNarr[0] holds clip 1.
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add((AudioClip)Resources.Load("Narration/Scenario4/Guide/SC4_GUI_" + (i + 1).ToString()));
            }
            ExpGuideNarr.Add((AudioClip)Resources.Load("Narration/Scenario4/Guide/SC4_ExpGuide"));
            ResponseNarr.Add((AudioClip)Resources.Load("Narration/Scenario4/Guide/SC4_Response"));
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                GuideNarr.Add((AudioClip)Resources.Load("Narration/Scenario4/Guide/SC4_GUI_" + (i + 1).ToString() + "_En"));
            }
            ExpGuideNarr.Add((AudioClip)Resources.Load("Narration/Scenario4/Guide/SC4_ExpGuide_En"));
            ResponseNarr.Add((AudioClip)Resources.Load("Narration/Scenario4/Guide/SC4_Response_En"));
        }
    }

    private void LoadSprite()
    {
        // Index 0 holds the Quiz_O image and index 1 the Quiz_X image, the order the quiz code
        // reads as success and failure.
        QuizResultMsgSprite.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuizResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_O", typeof(Sprite)));
            QuizResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_X", typeof(Sprite)));
        }
        else
        {
            QuizResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_O_En", typeof(Sprite)));
            QuizResultMsgSprite.Add((Sprite)Resources.Load("QuizUI/Quiz_X_En", typeof(Sprite)));
        }
    }


    private void LoadText()
    {
        // Text is read from a file path under the project data folder rather than through
        // Resources.Load, so the files must exist at that path at run time.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        FollowingGuideText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4FollowingGuide.txt");
            // Copies each entry of TR.resultListString after the ReadFile call; the list was
            // cleared first, so a reload replaces the lines instead of appending.
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }
        }
        else
        {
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

    // Update is called once per frame
    void Update()
    {
        if (!UIArranged)
        {
            UIArrangeTimer += Time.deltaTime;
            ArrangeUI();
            if (UIArrangeTimer >= 0.5f)
            {
                UIArranged = true;
            }
        }

        // The timer runs independently of the step branches below, so it keeps counting from
        // StartAnimation even while other branches run.
        if (AnimationStarted)
        {
            AnimationTimer += Time.deltaTime;
        }

        // Each branch matches one (tobeStep, nowStep) pair. When tobeStep is one ahead,
        // StepControl runs once and catches nowStep up. When they are equal, the branch waits for
        // whatever raises tobeStep.
        if (tobeStep == 1 && nowStep == 0)
        {
            StepControl(1);           
            ArrangeUI();
        }
        else if (tobeStep == 1 && nowStep == 1)
        {
            // The explanation narration waits until both the status panel and the main menu are
            // closed.
            if (StatusExplainPanel.activeSelf == false && MainMenuUI.activeSelf == false)
            {
                // StartExpNarr keeps the clip from restarting every frame, and the timer starts
                // counting in the same frame. Example: a 6.2 s clip gives ExpNarrLength 7.2, so
                // tobeStep becomes 2 and the animation starts on the first frame after 7.2 s.
                if (!StartExpNarr)
                {
                    StartExpNarration();
                    StartExpNarr = true;
                }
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
            // Clearing AnimationStarted makes this fire only once. Example: once the timer passes
            // 17 s, AnimationPlayed shows the incident response 2.5 s later, about 19.5 s after
            // StartAnimation.
            if (AnimationStarted && AnimationTimer > AnimationDuration)
            {
                Invoke("AnimationPlayed", 2.5f);
                AnimationStarted = false;
            }
        }
        else if (tobeStep == 3 && nowStep == 2)
        {
            // Reached once ClosingResponse raises tobeStep from 2 to 3.
            StepControl(3);
        }
        else if (tobeStep == 3 && nowStep == 3)
        {

        }
    }

    private void StartExpNarration()
    {       
        // The extra second leaves a pause after the clip before the step advances.
        ExpNarrLength = ExpGuideNarr[0].length + 1.0f;
        PlayNarration(ExpGuideNarr[0]);
    }
    private void StartAnimation()
    {
        Debug.Log("StartAnimation");
        // Triggers the sequence through the animator bool parameter StartAni.
        MainAnimator.SetBool("StartAni", true);
        AnimationStarted = true;
        AnimationTimer = 0;
    }

    private void ShowResponse()
    {
        IncidentResponse.SetActive(true);
    }

    /// <summary>
    /// Each call adds one to tobeStep; from step 2 this lets the next Update run StepControl(3).
    /// </summary>
    public void ClosingResponse()
    {
        tobeStep++;
    }

    private bool AnimatorIsPlaying()
    {
        // Compares the length of the current layer 0 state with its normalized time.
        return MainAnimator.GetCurrentAnimatorStateInfo(0).length >
               MainAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    private void AnimationPlayed()
    {
        ShowResponse();
    }

    /// <summary>
    /// nowStep is incremented whatever value is passed; step only selects the side effects. In step
    /// 3, PlayNarration stops the StepUp sound that was just started, because both use the same
    /// AudioSource.
    /// </summary>
    private void StepControl(int step)
    {
        nowStep++;
        PlayUISound("StepUp");

        switch (step)
        {
            case 1:
                ShowStatusExplainPanel();
                break;
            case 2:
                break;
            case 3:
                // Step 3 shows the first guide line, plays the first guide clip and opens the quiz
                // 4 s later.
                ShowFollowingGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                Invoke("ShowQuiz", 4.0f);
                break;
            case 4:
                // ShowFollowingGuideText sets text only for step 3, so these cases only activate
                // FollowingUI.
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
                Invoke("ShowQuiz", 4.0f);
                break;
        }
        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    /// <summary>
    /// Any clip already on this object's AudioSource is stopped, so UI sounds and narration cut
    /// each other off. Background music is lowered for the clip length plus 0.5 s, for example 2.5
    /// s for a 2 s clip.
    /// </summary>
    public void PlayUISound(string fileName)
    {
        if (GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }
        // The clip is loaded by name from Resources/UISound.
        GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("UISound/" + fileName);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }
    public void PlayEffectSound(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayEffectSound - clip length = " + GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }
    public void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }
        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    public void StopNarration()
    {
        if (GetComponent<AudioSource>().isPlaying == true)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// Only step 3 has a clip; other steps play nothing.
    /// </summary>
    private void PlayNarrationByStep(int step)
    {
        switch (step)
        {
            case 3:
                PlayNarration(GuideNarr[0]);
                break;
        }
    }

    private void ShowStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(true);
    }
    /// <summary>
    /// Closing the panel through this method also raises tobeStep.
    /// </summary>
    private void HideStatusExplainPanel()
    {
        StatusExplainPanel.SetActive(false);
        tobeStep++;
    }

    /// <summary>
    /// Sets both counters to 8, a pair no Update branch matches, so stepping stops there.
    /// </summary>
    private void GetBackToRetryStep()
    {
        tobeStep = 8;
        nowStep = 8;
    }

    private void ShowQuiz()
    {
        Scenario4Quiz.SetActive(true);


    }

    private void GoToHomeMenu()
    {
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }
    IEnumerator LoadHomeMenuScene()
    {
        float fadeTime = this.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("HomeMenu");
    }

    /// <summary>
    /// Adds one to tobeStep.
    /// </summary>
    public void MissionFailStep()
    {
        tobeStep++;

    }

    public void MissionSuccessStep()
    {
        // Sets tobeStep to 8 and nowStep to 7; Update has no branch for this pair.
        tobeStep = 8;
        nowStep = 7;
    }



    private void ShowMessageBoxWithString(string msg)
    {
    }

    private void ShowFollowingGuideText(int step)
    {
        // FollowingUI is activated even when the text object is not assigned.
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
        bool tf = false;
        float fdist = Vector3.Distance(object1.transform.position, object2.transform.position);
        // The check is inclusive: objects exactly range apart, such as 1.0 apart with range 1.0,
        // count as in range.
        if (fdist <= range)
        {
            tf = true;
        }
        return tf;
    }

    private float GetDistanceBetweenTwoObjects(GameObject object1, GameObject object2)
    {
        return Vector3.Distance(object1.transform.position, object2.transform.position);
    }

    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI();
        // Guide text is refreshed only at step 3. FollowingUI is then deactivated in every case,
        // so the refreshed text stays hidden until something shows the UI again.
        if (tobeStep == 3)
        {
            ShowFollowingGuideText(tobeStep);
        }
        FollowingUI.SetActive(false);

    }

}
