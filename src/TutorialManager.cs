/*
 * Runs a VR tutorial as a step machine. nowStep counts the steps already set up, and tobeStep
 * names the step being worked toward. Each frame Update compares the two: when tobeStep is one
 * ahead, StepControl sets up that step's guide, narration, tooltip highlights and scene objects,
 * then raises nowStep to match. When they are equal, Update checks that step's goal and raises
 * tobeStep once it is met. Start must load the localized text and narration lists before ArrangeUI
 * and the step code index them, and narration and UI sounds share this object's single
 * AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VRTK.Examples;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Number of steps whose setup StepControl has already run; 0 means none yet. It is copied to
    /// TutorialGuideManager.nowStep after every step change.
    /// </summary>
    public int nowStep = 0;
    /// <summary>
    /// Step being worked toward. Goal checks in Update, the Invoke callbacks and outside callers
    /// raise it by one, and on the next frame Update runs StepControl for it when it is exactly one
    /// ahead of nowStep.
    /// </summary>
    public int tobeStep = 1;

    public GameObject MainMenu;
    public GameObject FollowingGuide;
    public GameObject FollowingUIText;
    public GameObject GuidePanel;
    public GameObject GuideCanvas;
    bool isGuideShowing = false;

    public GameObject TeleportArea;
    public GameObject Desk;
    public GameObject GrabObject1;
    public GameObject GrabObject2;
    public GameObject DoorHandle;
    public GameObject Door;
    public GameObject RoomNamePanel;
    public GameObject CameraRig;
    public GameObject BGMusicManager;

    /// <summary>
    /// Set by SetOnIsMainMenuOpenedAndClosed only during step 2; Update turns it into the advance
    /// from step 2 to 3.
    /// </summary>
    public bool isMainMenuOpenedAndClosed = false;
    /// <summary>
    /// Makes the step 2 advance fire once, because Update keeps seeing the flag on every frame
    /// until the invoked call has run.
    /// </summary>
    bool MainMenuClosedOnce = false;
    /// <summary>
    /// Makes a use in step 5 schedule only one TutorialObjectUsedOnce call; StepControl(5) clears
    /// it.
    /// </summary>
    bool bTutorialObjectUsedOnce = false;
    /// <summary>
    /// Set outside this class; in step 6 it counts as a door handle use just like the handle's own
    /// UsedOnce.
    /// </summary>
    public bool bDoorHandleUsed;

    /// <summary>
    /// LoadText reads TR.resultListString after each ReadFile call, so each file's lines are copied
    /// out before the next file is read.
    /// </summary>
    public TextReader TR;
    string defaultTextPath;
    /// <summary>
    /// Localized lines, used by position: ETC_UI[0] is the room name, ControllerToolTipText[0..3]
    /// are the trigger, grip, touchpad and button-two labels, and FollowingGuideText[0..4] belong
    /// to steps 2 to 6.
    /// </summary>
    List<string> ETC_UI = new List<string>();
    List<string> ControllerToolTipText = new List<string>();
    List<string> FollowingGuideText = new List<string>();
    /// <summary>
    /// Nine narration clips in order; PlayNarrationByStep uses only the first six.
    /// </summary>
    List<AudioClip> GuideNarr = new List<AudioClip>();

    public GameObject LeftControllerToolTip;
    public GameObject RightControllerToolTip;
    
    public GameObject SteamVRLoadLevel;

    public GameObject DeskMark;
    public GameObject DoorMark;
    public GameObject LeftDoor;
    public GameObject RightDoor;
    

    // Use this for initialization
    void Start ()
    {
        // Step 0 with target 1 makes the first Update call StepControl(1).
        nowStep = 0;
        tobeStep = 1;

        BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();

        // Both loads must come before ArrangeUI, which indexes ETC_UI and ControllerToolTipText
        // directly and throws if a file had too few lines.
        LoadText();
        LoadAudio();

        ArrangeUI();
    }

    void StartTutorial()
    {
        // Resetting to 0 and 1 restarts from step 1 on the next frame; flags and scene objects
        // changed by earlier steps are left as they are.
        nowStep = 0;
        tobeStep = 1;
    }

    private void OnEnable()
    {
        // Puts the app-wide scenario number back to 0 whenever this component is enabled.
        AppSingleton.Instance.StudyScenarioNum = 0;
    }

    void LoadAudio()
    {
        // Cleared first so a language change replaces the clips; appending would leave the old
        // language at indices 0 to 8.
        GuideNarr.Clear();
        // Korean only when the isKorean preference exists and equals 1; a missing key or any other
        // value selects English.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)//KorMode
        {
            // ii maps to clip numbers 1 to 9, e.g. ii = 0 loads TUT_GUI_1 and ii = 8 loads
            // TUT_GUI_9; the English branch appends _En.
            for (int ii = 0; ii < 9; ii++)
            {
                GuideNarr.Add((AudioClip)Resources.Load("Narration/Tutorial/Guide/" + "TUT_GUI_" + (ii+1).ToString()));
            }
        }
        else//EngMode
        {
            for (int ii = 0; ii < 9; ii++)
            {
                GuideNarr.Add((AudioClip)Resources.Load("Narration/Tutorial/Guide/" + "TUT_GUI_" + (ii+1).ToString() + "_En"));
            }
        }
        
    }

    //------------------------------------------------------------TEXT READING & CLASSIFIYING---------------------------------------------------------------------
    void LoadText()
    {
        // A file system path built from Application.dataPath, so TR reads the files from disk
        // instead of loading them as Resources assets.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        
        // All three lists are cleared so ChangeLanguage replaces the previous language's lines
        // rather than appending to them.
        ETC_UI.Clear();
        ControllerToolTipText.Clear();
        FollowingGuideText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)//KorMode
        {
            Debug.Log("ETC_UI LoadText Kor");
            // Korean files have no suffix; the English branch reads the same names with _En.
            TR.ReadFile(defaultTextPath + "Tutorial/UI_Etc.txt");//Guides
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ETC_UI.Add(TR.resultListString[i]);
                Debug.Log("ETC_UI " + i + " = " + ETC_UI[i]);
            }

            TR.ReadFile(defaultTextPath + "Tutorial/ControllerToolTip.txt");//Guides
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ControllerToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ControllerToolTipText " + i + " = " + ControllerToolTipText[i]);
            }

            TR.ReadFile(defaultTextPath + "Tutorial/FollowingGuideText.txt");//Guides
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }
        }
        else//EngMode
        {
            TR.ReadFile(defaultTextPath + "Tutorial/UI_Etc_En.txt");//Guides
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ETC_UI.Add(TR.resultListString[i]);
                Debug.Log("ETC_UI " + i + " = " + ETC_UI[i]);
            }

            TR.ReadFile(defaultTextPath + "Tutorial/ControllerToolTip_En.txt");//Guides
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                ControllerToolTipText.Add(TR.resultListString[i]);
                Debug.Log("ControllerToolTipText " + i + " = " + ControllerToolTipText[i]);
            }

            TR.ReadFile(defaultTextPath + "Tutorial/FollowingGuideText_En.txt");//Guides
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                FollowingGuideText.Add(TR.resultListString[i]);
                Debug.Log("FollowingGuideText " + i + " = " + FollowingGuideText[i]);
            }
        }
    }

    //------------------------------------------------------------UI & TEXT ARRANGING & LOADING---------------------------------------------------------------------
    void ArrangeUI()
    {
        // With fewer than four tooltip lines the indexing below throws, and the remaining labels
        // stay unset.
        RoomNamePanel.GetComponent<Text>().text = ETC_UI[0];

        LeftControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().triggerText = ControllerToolTipText[0];
        LeftControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().gripText = ControllerToolTipText[1];
        LeftControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().touchpadText = ControllerToolTipText[2];
        LeftControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().buttonTwoText = ControllerToolTipText[3];

        RightControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().triggerText = ControllerToolTipText[0];
        RightControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().gripText = ControllerToolTipText[1];
        RightControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().touchpadText = ControllerToolTipText[2];
        RightControllerToolTip.GetComponent<VRTK.VRTK_ControllerTooltips>().buttonTwoText = ControllerToolTipText[3];
    }


// Update is called once per frame
    void Update ()
    {
        // Only one branch runs per frame, so a step's setup and its goal check never happen in the
        // same frame. Step 1 has no goal check here; tobeStep must be raised to 2 by other code.
        if (tobeStep == 1 && nowStep == 0)
            StepControl(1);

        else if (tobeStep == 1 && nowStep == 1)
        {

        }
        else if (tobeStep == 2 && nowStep == 1)
            StepControl(2);
        
        else if (tobeStep == 2 && nowStep == 2)
        {
            // Invoke with zero delay hands the advance to MainMenuCloseBtnPressed instead of
            // raising tobeStep here.
            if (isMainMenuOpenedAndClosed && MainMenuClosedOnce == false)
            {
                MainMenuClosedOnce = true;
                Invoke("MainMenuCloseBtnPressed", 0f);
            }

            // The floating hint shows only while neither the guide canvas nor the main menu is
            // active, and is hidden as soon as either is.
            if (GuideCanvas.activeInHierarchy == false && MainMenu.activeInHierarchy == false)
            {
                ShowFollowingGuideText(tobeStep);
            }
            else
            {
                HideFollowingGuide();
            }
        }

        else if (tobeStep == 3 && nowStep == 2)
            StepControl(3);

        else if (tobeStep == 3 && nowStep == 3)
        {
            // Arrival means the rig is at most 2.5 units from the area's CenterPoint child, e.g.
            // 2.5 passes and 2.6 does not. The area is hidden at once so it stops being a target.
            if (checkIfTwoObjectAreInRange(CameraRig, TeleportArea.transform.Find("CenterPoint").gameObject, 2.5f) == true)
            {
                tobeStep = tobeStep + 1;
                TeleportArea.SetActive(false);
            }

            // tobeStep may already have been raised above in this frame, so the hint can switch to
            // the next step's text before StepControl runs.
            if (GuideCanvas.activeInHierarchy == false && MainMenu.activeInHierarchy == false)
            {
                ShowFollowingGuideText(tobeStep);
            }
            else
            {
                HideFollowingGuide();
            }
        }
              
        else if (tobeStep == 4 && nowStep == 3)
            StepControl(4);

        else if (tobeStep == 4 && nowStep == 4)
        {
            // Grabbing and releasing either object is enough.
            if (GrabObject1.GetComponent<TutorialGrabObject1>().GrabbedAndReleased == true || GrabObject2.GetComponent<TutorialGrabObject1>().GrabbedAndReleased == true)
            {
                tobeStep = tobeStep + 1;
            }
            
            if (GuideCanvas.activeInHierarchy == false && MainMenu.activeInHierarchy == false)
            {
                ShowFollowingGuideText(tobeStep);
            }
            else
            {
                HideFollowingGuide();
            }
        }

        else if (tobeStep == 5 && nowStep == 4)
            StepControl(5);

        else if (tobeStep == 5 && nowStep == 5)
        {
            // After either object is used, the advance waits two seconds in
            // TutorialObjectUsedOnce, which also hides the desk; the flag keeps later frames from
            // scheduling it again.
            if (bTutorialObjectUsedOnce == false)
            {
                if(GrabObject1.GetComponent<TutorialGrabObject1>().UsedOnce == true || GrabObject2.GetComponent<TutorialGrabObject1>().UsedOnce == true)
                {
                    bTutorialObjectUsedOnce = true;
                    Invoke("TutorialObjectUsedOnce", 2f);
                }
            }
            if (GuideCanvas.activeInHierarchy == false && MainMenu.activeInHierarchy == false)
            {
                ShowFollowingGuideText(tobeStep);
            }
            else
            {
                HideFollowingGuide();
            }

        }

        else if (tobeStep == 6 && nowStep == 5)
            StepControl(6);

        else if (tobeStep == 6 && nowStep == 6)
        {
            // Either the public flag or the handle's own UsedOnce opens the door once and moves on
            // to step 7. DoorOpening leaves for the home menu 3 seconds later.
            if (bDoorHandleUsed == true || DoorHandle.GetComponent<TutorialDoorHandleScript>().UsedOnce == true)
            {
                Debug.Log("UsedOnce = true");
                Door.GetComponent<TutorialDoorManager>().OpenTheDoor();
                // tobeStep is raised in the same frame, so this branch stops matching and the door
                // opening and DoorOpening are triggered only once.
                Invoke("DoorOpening", 3);
                tobeStep = tobeStep + 1;
            }
            
            if (GuideCanvas.activeInHierarchy == false && MainMenu.activeInHierarchy == false)
            {
                ShowFollowingGuideText(tobeStep);
            }
            else
            {
                HideFollowingGuide();
            }
        }

        else if (tobeStep == 7 && nowStep == 6)
        {

        }

        else if (tobeStep == 7 && nowStep == 7)
        {

        }

    }

    /// <summary>
    /// Update passes the value of tobeStep, and the cases use tobeStep for the guide and narration.
    /// Each case turns off the previous step's tooltip highlight and highlights the next button,
    /// e.g. step 3 moves it from button two to the touchpad.
    /// </summary>
    void StepControl(int step)
    {
        // In steps 2 to 6, the narration started in the same case takes over the shared
        // AudioSource after this sound.
        PlayUISound("StepUp");

        switch (step)
        {
            case 1:
                // Step 1 opens its guide 1.5 seconds later through ShowFirstGuideText, which also
                // plays its narration.
                Invoke("ShowFirstGuideText", 1.5f);
                LeftControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                RightControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                break;
            case 2:
                ShowGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                LeftControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                RightControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                LeftControllerToolTip.transform.Find("ButtonTwoTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                RightControllerToolTip.transform.Find("ButtonTwoTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                ShowNextBtn();
                // Cleared on entering step 2 so that only a menu close reported during step 2
                // counts.
                isMainMenuOpenedAndClosed = false;
                break;
            case 3:
                ShowGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                LeftControllerToolTip.transform.Find("ButtonTwoTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                RightControllerToolTip.transform.Find("ButtonTwoTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                LeftControllerToolTip.transform.Find("TouchpadTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                RightControllerToolTip.transform.Find("TouchpadTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                // The teleport target appears only for step 3; Update hides it when the rig
                // reaches it.
                TeleportArea.SetActive(true);
                break;
            case 4:
                ShowGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                DeskMark.SetActive(true);
                LeftControllerToolTip.transform.Find("TouchpadTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                RightControllerToolTip.transform.Find("TouchpadTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                LeftControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                RightControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                GrabObject1.GetComponent<HighlightingObject>().isHighlighting = true;
                GrabObject2.GetComponent<HighlightingObject>().isHighlighting = true;
                Desk.SetActive(true);
                break;
            case 5:
                ShowGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                DeskMark.SetActive(false);
                LeftControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                RightControllerToolTip.transform.Find("TriggerTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                LeftControllerToolTip.transform.Find("GripTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                RightControllerToolTip.transform.Find("GripTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                GrabObject1.GetComponent<HighlightingObject>().UnHighlightColor();
                GrabObject2.GetComponent<HighlightingObject>().UnHighlightColor();
                GrabObject1.GetComponent<HighlightingObject>().enabled = false;
                GrabObject2.GetComponent<HighlightingObject>().enabled = false;
                // Cleared so the two-second advance can be scheduled in this step.
                bTutorialObjectUsedOnce = false;
                break;
            case 6:
                ShowGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                DoorMark.SetActive(true);
                LeftControllerToolTip.transform.Find("GripTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                RightControllerToolTip.transform.Find("GripTooltip").GetComponent<HighlightingTooltip>().isHighlighting = true;
                LeftDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                RightDoor.GetComponent<HighlightingObject>().isHighlighting = true;
                // Clears any handle use from before step 6, so only a use in this step opens the
                // door; bDoorHandleUsed is not cleared.
                DoorHandle.GetComponent<TutorialDoorHandleScript>().UsedOnce = false;
                break;
            case 7:
                ShowGuideText(tobeStep);
                PlayNarrationByStep(tobeStep);
                LeftControllerToolTip.transform.Find("GripTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                RightControllerToolTip.transform.Find("GripTooltip").GetComponent<HighlightingTooltip>().UnHighlightColor();
                break;
        }

        // nowStep goes up by exactly one per call in every case, so it matches tobeStep again and
        // Update moves to the goal-check branch.
        nowStep = nowStep + 1;
        GuideCanvas.GetComponent<TutorialGuideManager>().nowStep = nowStep;

        Debug.Log("NowStep = " + nowStep + " /ToBeStep = " + tobeStep);
    }

    /// <summary>
    /// Loads the named clip from Resources/UISound and lowers the background music for the clip
    /// length plus 0.5 seconds, e.g. a 1.2-second clip lowers it for 1.7 seconds. Any sound already
    /// on the shared AudioSource, narration included, is cut off.
    /// </summary>
    public void PlayUISound(string fileName)
    {
        if (GetComponent<AudioSource>().isPlaying == true)
            GetComponent<AudioSource>().Stop();

        GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("UISound/" + fileName);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Lowers the music the same way as PlayUISound, for the given clip; the clip replaces whatever
    /// the AudioSource was playing.
    /// </summary>
    public void PlayNarration(AudioClip clip)
    {
        if (GetComponent<AudioSource>().isPlaying == true)
            GetComponent<AudioSource>().Stop();

        GetComponent<AudioSource>().clip = clip;
        Debug.Log("PlayNarration - clip length = " + GetComponent<AudioSource>().clip.length);
        BGMusicManager.GetComponent<BGMusicM>().BGMusicVolumeDownForAWhile(GetComponent<AudioSource>().clip.length + 0.5f);
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Stops UI sound and narration alike; it makes no call to the music manager.
    /// </summary>
    public void StopNarration()
    {
        if (GetComponent<AudioSource>().isPlaying == true)
            GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Step n plays GuideNarr[n - 1] for steps 1 to 6; any other step, including 7, plays nothing.
    /// </summary>
    void PlayNarrationByStep(int step)
    {
        switch (step)
        {
            case 1:
                PlayNarration(GuideNarr[0]);
                break;
            case 2:
                PlayNarration(GuideNarr[1]);
                break;
            case 3:
                PlayNarration(GuideNarr[2]);
                break;
            case 4:
                PlayNarration(GuideNarr[3]);
                break;
            case 5:
                PlayNarration(GuideNarr[4]);
                break;
            case 6:
                PlayNarration(GuideNarr[5]);
                break;
        }
    }

    /// <summary>
    /// Scheduled three seconds after the door opens in step 6; resets the scenario number and goes
    /// to the home menu through LevelSwitch.
    /// </summary>
    void DoorOpening()
    {
        AppSingleton.Instance.StudyScenarioNum = 0;
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    /// <summary>
    /// Fades out with BeginFade(1), waits the returned fade time, then loads the StudyRoom scene;
    /// it runs only when started as a coroutine.
    /// </summary>
    IEnumerator LoadStudyRoomScene()
    {
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("StudyRoom");
    }

    /// <summary>
    /// Runs two seconds after a tutorial object is used in step 5; raising tobeStep makes Update
    /// set up step 6.
    /// </summary>
    void TutorialObjectUsedOnce()
    {
        tobeStep++;
        Desk.SetActive(false);
    }

    /// <summary>
    /// Called from outside when the main menu closes; the flag is set only while step 2 is active,
    /// so closes at other steps are ignored.
    /// </summary>
    public void SetOnIsMainMenuOpenedAndClosed()
    {
        Debug.Log("SetOnIsMainMenuOpenedAndClosed");

        if (tobeStep == 2 && nowStep == 2)
        {
            Debug.Log("Closed Main menu");
            isMainMenuOpenedAndClosed = true;
        }
    }

    /// <summary>
    /// Raises tobeStep without checking the current step, so each call moves the target on by one.
    /// </summary>
    public void MainMenuCloseBtnPressed()
    {
        tobeStep++;
    }

    void ShowNextBtn()
    {
        GuideCanvas.GetComponent<TutorialGuideManager>().ShowNextBtn();
    }

    /// <summary>
    /// Shows step 1's guide; the narration follows tobeStep at the moment this delayed call runs.
    /// </summary>
    void ShowFirstGuideText()
    {
        GuideCanvas.SetActive(true);
        GuideCanvas.GetComponent<TutorialGuideManager>().nowStep = 1;
        GuideCanvas.GetComponent<TutorialGuideManager>().ArrangeUI(1);
        PlayNarrationByStep(tobeStep);
    }

    /// <summary>
    /// Reactivates the guide canvas and has TutorialGuideManager lay out the given step's content.
    /// </summary>
    void ShowGuideText(int step)
    {
        Debug.Log("ShowGuideText step = " + step);
        GuideCanvas.SetActive(true);
        GuideCanvas.GetComponent<TutorialGuideManager>().nowStep = step;
        GuideCanvas.GetComponent<TutorialGuideManager>().ArrangeUI(step);
    }

    /// <summary>
    /// Maps steps 2 to 6 to FollowingGuideText[0] to [4]; other steps keep the current text. It
    /// runs every frame while the hint is visible, so text reloaded by ChangeLanguage appears
    /// without extra calls.
    /// </summary>
    void ShowFollowingGuideText(int step)
    {
        if (FollowingGuide.activeSelf == false)
        {
            FollowingGuide.SetActive(true);
        }
        // Unity's null check, which is also false for a destroyed object; the hint object is still
        // activated above.
        if (FollowingUIText)
        {
            switch (step)
            {
                case 2:
                    FollowingUIText.GetComponent<Text>().text = FollowingGuideText[0];
                    break;
                case 3:
                    FollowingUIText.GetComponent<Text>().text = FollowingGuideText[1];
                    break;
                case 4:
                    FollowingUIText.GetComponent<Text>().text = FollowingGuideText[2];
                    break;
                case 5:
                    FollowingUIText.GetComponent<Text>().text = FollowingGuideText[3];
                    break;
                case 6:
                    FollowingUIText.GetComponent<Text>().text = FollowingGuideText[4];
                    break;
            }
        }
    }

    void HideFollowingGuide()
    {
        FollowingGuide.SetActive(false);
    }

    /// <summary>
    /// Hides GuidePanel, a separate object from GuideCanvas.
    /// </summary>
    void HideGuideText()
    {
        GuidePanel.SetActive(false);
    }

    void Step1Further()
    {
        tobeStep = tobeStep + 1;
    }

    /// <summary>
    /// Compares world positions in three dimensions, so height differences count toward the
    /// distance.
    /// </summary>
    bool checkIfTwoObjectAreInRange(GameObject object1, GameObject object2, float range)
    {
        bool result = false;

        float dis = Vector3.Distance(object1.transform.position, object2.transform.position);

        if (dis <= range)
        {
            result = true;
        }

        return result;
    }

    //----------------------------------------OTHERs-----------------------------
    public void ChangeLanguage()
    {
        Debug.Log("Changing Language");

        // Reloads both lists for the current isKorean preference and reapplies the room name and
        // tooltip labels.
        LoadText();
        LoadAudio();
        ArrangeUI();
        // For steps 2 to 7 the guide manager's content is rebuilt in the new language, but the
        // canvas is hidden right after, so it stays closed until the next step opens it.
        if (tobeStep >= 2 && tobeStep <= 7)
            ShowGuideText(tobeStep);

        GuideCanvas.SetActive(false);
    }
}
