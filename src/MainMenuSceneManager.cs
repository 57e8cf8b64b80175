/*
 * Runs the main menu scene for a SteamVR setup: it detects first launch through a saved
 * preference, starts background music, recenters the camera rig on a target point and then shows a
 * curved home menu in front of the player. Menu buttons record the chosen scenario kind and menu
 * state in the shared AppSingleton, and scene changes go through a LevelSwitch component. Enabling
 * the object starts a timed sequence: ResetPos at half a second, then ShowHomeMenu a tenth of a
 * second later, so the menu is placed relative to the already recentered rig.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valve.VR;

public class MainMenuSceneManager : MonoBehaviour
{
    public GameObject BGMusicManager;
    public GameObject CurvedUICanvas;
    public GameObject PointerCanvas;
    public GameObject CameraRig;
    public GameObject ControllerLeft, ControllerRight;
    public GameObject VRNormalCamera, VRUICamera;
    public Transform DesiredPos;
    public GameObject TutorialBtn;
    public GameObject MainMenuCanvas;
    public GameObject SteamVR_LoadLevel;
    /// <summary>
    /// Not assigned by any method in this class.
    /// </summary>
    AsyncOperation sceneAO;
    /// <summary>
    /// Distance in world units, along the rig's forward direction, at which ShowHomeMenu places the
    /// curved canvas.
    /// </summary>
    float distanceFromCamera = 2.32f;

    private void Start()
    {
        // A missing "isKorean" key marks the first launch; writing 1 makes Korean the default
        // language and stops later launches from counting as first.
        if (!PlayerPrefs.HasKey("isKorean"))
        {
            AppSingleton.Instance.FirstTimeExecute = true;
            PlayerPrefs.SetInt("isKorean", 1);
        }
        else
        {
            AppSingleton.Instance.FirstTimeExecute = false;
        }
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start, so FirstTimeExecute is read later, when ShowHomeMenu
        // runs, and Start has set it by then.
        AppSingleton.Instance.StudyScenarioNum = 0;
        BGMusicManager.GetComponent<BGMusicM>().BGMusicStart();
        MainMenuCanvas.SetActive(false);
        Invoke("ResetPos", 0.5f);
        Invoke("ShowHomeMenu", 0.6f);
    }

    void ResetVRPos()
    {
        // Makes the headset's current pose the seated origin and switches the compositor to seated
        // tracking.
        OpenVR.System.ResetSeatedZeroPose();
        OpenVR.Compositor.SetTrackingSpace(ETrackingUniverseOrigin.TrackingUniverseSeated);
    }


    void ResetPos()
    {
        ResetSeatedPos(DesiredPos);
    }
    /// <summary>
    /// Moves the rig horizontally so the head camera lands over desiredHeadPos while the rig keeps
    /// its height. Example: head at (1, 1.6, 2), rig at (0, 0, 0), target (5, 1.2, 5) gives rig (4,
    /// -0.4, 3), and restoring the height gives (4, 0, 3), which puts the head at (5, 1.6, 5).
    /// </summary>
    void ResetSeatedPos(Transform desiredHeadPos)
    {
        if (VRNormalCamera.transform != null && CameraRig.transform != null)
        {
            // Record the current rotation of the player's head
            float currentYAngle = VRNormalCamera.transform.rotation.eulerAngles.y;
            CameraRig.transform.Rotate(0, 0, 0);

            // Record the current height of the camera rig
            float rigHeight = CameraRig.transform.position.y;
            // Compute the offset of the player's head relative to the camera rig
            Vector3 rigToHeadOffset = VRNormalCamera.transform.position - CameraRig.transform.position;

            // Set the camera rig to the desired position, offset by the same amount as the player's head
            CameraRig.transform.position = desiredHeadPos.position - rigToHeadOffset;

            // Restore the camera rig's original height
            CameraRig.transform.position = new Vector3(CameraRig.transform.position.x, rigHeight, CameraRig.transform.position.z);
            Debug.Log("Seat recentered!");
        }
        else
            Debug.Log("Error: SteamVR objects not found!");
    }

    void Update()
    {

    }

    void ShowHomeMenu()
    {
        CurvedUICanvas.SetActive(true);
        // Layer 5 is Unity's built-in UI layer; moving both controller hierarchies onto it lets
        // them interact with the menu.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);
        // Puts the canvas distanceFromCamera units ahead of the rig, then lifts it to the UI
        // camera's height so it sits at eye level and not at floor level.
        CurvedUICanvas.transform.position = CameraRig.transform.position + CameraRig.transform.forward * distanceFromCamera;
        CurvedUICanvas.transform.position = new Vector3(CurvedUICanvas.transform.position.x, VRUICamera.transform.position.y, CurvedUICanvas.transform.position.z);
        if (AppSingleton.Instance.FirstTimeExecute)
        {
            // The tutorial button is highlighted only on a first launch; GoToTutorial clears this.
            TutorialBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
        }
        AppSingleton.Instance.RealMenuOpened = true;
    }



    public void ShowTheoryMainMenu()
    {
        // The scenario kind is stored in the singleton so it outlasts the scene change; this
        // button stores 2 and the practice button stores 3.
        AppSingleton.Instance.KindOfScenario = 2;
        MainMenuCanvas.SetActive(true);
        CurvedUICanvas.SetActive(false);
        AppSingleton.Instance.RealMenuOpened = true;
    }
    public void ShowPracticeMainMenu()
    {
        AppSingleton.Instance.KindOfScenario = 3;
        MainMenuCanvas.SetActive(true);
        CurvedUICanvas.SetActive(false);
        AppSingleton.Instance.RealMenuOpened = true;
    }
    public void GoToTutorial()
    {
        // Opening the tutorial ends first-launch mode, which also turns off the button highlight.
        if (AppSingleton.Instance.FirstTimeExecute)
        {
            TutorialBtn.GetComponent<Highlighting2DUI>().isHighlighting = false;
            AppSingleton.Instance.FirstTimeExecute = false;
        }
        AppSingleton.Instance.RealMenuOpened = false;
        SteamVR_LoadLevel.GetComponent<LevelSwitch>().GoToTutorial();
    }
    IEnumerator LoadTutorialScene()
    {
        // BeginFade returns the fade duration, so the scene loads only after the screen has
        // finished fading.
        float fadeTime = transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("Tutorial");
    }
    public void GoToStudyRoomScene()
    {
        SteamVR_LoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();
    }
    IEnumerator LoadStudyRoomScene()
    {
        float fadeTime = transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene("StudyRoom");
    }

    public void ChangeLanguage()
    {
    }
}
