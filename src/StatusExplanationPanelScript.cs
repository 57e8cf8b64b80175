/*
 * Shows a situation-explanation panel in VR for the eight practice scenario scenes. When the
 * object is enabled, it loads the scene's text, background and OK-button sprites and narration
 * clip, then fills the UI. It then places itself in front of the eye camera and starts narration
 * through the scene's manager component. The active scene name drives each load and dispatch, and
 * the stored isKorean preference picks Korean or English assets. Loading has to come before
 * ArrangeUI and PlayNarration, because they index the lists it fills. Pressing OK deactivates the
 * object, and OnDisable undoes what OnEnable set: the menu flag, the controller layers, the loaded
 * text and the narration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StatusExplanationPanelScript : MonoBehaviour
{

    //카메라로 부터의 거리
    private const float distanceFromCamera = 2f;
    /// <summary>
    /// Seconds accumulated by Update while the panel is still being re-placed. It is never reset,
    /// so this follow phase runs only once for this component.
    /// </summary>
    private float timer;
    /// <summary>
    /// Set once timer reaches 0.1 s. After that, Update no longer moves the panel, so it stays
    /// where it was last placed instead of following the head.
    /// </summary>
    private bool UIArranged;
    public GameObject VRSceneManager;
    public GameObject EyeCamera;
    public GameObject ControllerLeft, ControllerRight; //컨트롤러 하이라이트 용
    public GameObject StatusTextObj, StatusExplanationBGObj, StatusOKBtnObj;
    /// <summary>
    /// Shared reader: LoadText calls ReadFile with a path and then copies its resultListString
    /// right away, before any other read can replace it.
    /// </summary>
    public TextReader TR;
    /// <summary>
    /// Filled by LoadText and read by ArrangeUI with a 1-based step. OnDisable empties it, and that
    /// empty state is what makes OnEnable load everything again.
    /// </summary>
    private List<string> StatusExplanationText = new List<string>();
    private Sprite StatusExplanationBG;
    /// <summary>
    /// Index 0 holds the normal OK sprite and index 1 the highlighted one, which is the layout
    /// ArrangeUI expects.
    /// </summary>
    private List<Sprite> StatusOKBtn = new List<Sprite>();
    /// <summary>
    /// Holds at most one clip, added by LoadAudio for the matching scene; PlayNarration reads index
    /// 0.
    /// </summary>
    private List<AudioClip> StatusNarr = new List<AudioClip>();
    private string defaultTextPath;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!UIArranged)
        {
            // For the first 0.1 s of frames the panel is re-placed every frame, so it ends up in
            // front of the camera pose of that moment, not only the pose at enable time.
            timer += Time.deltaTime;
            SetUpGuidePositionAndRotation();
            if (timer >= 0.1f)
                UIArranged = true;
        }

    }

    void OnEnable()
    {
        // Raised here and lowered in OnDisable, so the flag is paired with this panel's active
        // state.
        AppSingleton.Instance.RealMenuOpened = true;
        // Layer 5 is Unity's built-in UI layer. Both controller hierarchies move onto it while the
        // panel is open and return to Default (0) in OnDisable.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);

        //한번만 하도록
        if (StatusExplanationText.Count == 0)
        {
            // OnDisable clears the text list, so this branch runs again on each re-enable and
            // reloads assets for the current scene and language. The order matters: ArrangeUI(1)
            // reads the text and sprite lists filled by the two calls above.
            LoadText();
            LoadSprite();
            LoadAudio();
            ArrangeUI(1);
        }

        //부모 컴포넌트 바뀌었으니 위치 정보 초기화
        SetUpGuidePositionAndRotation();

        //내레이션
        PlayNarration();
    }


    void OnDisable()
    {
        // Mirrors OnEnable: it lowers the open flag and moves both controllers back to the Default
        // layer.
        AppSingleton.Instance.RealMenuOpened = false;
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);
        // Emptying the text list makes OnEnable reload text, sprites and audio the next time the
        // panel is shown.
        StatusExplanationText.Clear();

        //내레이션 정지
        StopNarration();
    }

    /// <summary>
    /// Puts the panel distanceFromCamera (2) units along the camera's forward, then replaces its
    /// height with the camera's height. Example: a camera at (0,1.6,0) facing +z gives (0,1.6,2).
    /// If the camera looks down, the panel comes closer horizontally but does not drop below eye
    /// height.
    /// </summary>
    private void SetUpGuidePositionAndRotation()
    {
        //카메라를 기준으로 distanceFromCamera만큼 떨어져서 생성된다.
        transform.position = EyeCamera.transform.position + (EyeCamera.transform.forward * distanceFromCamera);
        //가이드 UI의 높이는 눈 높이로.
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);
        // Turns the panel to face the same way as the camera, using the camera's up as the panel's
        // up.
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        // Overwrites the LookAt result with a quaternion built from only the camera's y and w
        // components, with x zeroed and z fixed at -0.01. This keeps the camera's heading around
        // the vertical axis and drops its pitch.
        transform.rotation = new Quaternion(0f, EyeCamera.transform.rotation.y, -0.01f, EyeCamera.transform.rotation.w);
    }

    /// <summary>
    /// Passes the first loaded clip to the per-scene manager component on VRSceneManager; a scene
    /// outside the eight practice names plays nothing. LoadAudio tests the same names, so
    /// StatusNarr[0] has been added whenever a branch here is taken.
    /// </summary>
    private void PlayNarration()
    {
        // The scene name is read on every call, so the manager chosen always matches the currently
        // active scene.
        string SceneName = SceneManager.GetActiveScene().name;

        if (SceneName == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario3")
        {
            VRSceneManager.GetComponent<PracticeScenario3Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario5")
        {
            VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().PlayNarration(StatusNarr[0]);
        }
        else if (SceneName == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().PlayNarration(StatusNarr[0]);
        }
    }
    /// <summary>
    /// Uses the same scene-name dispatch as PlayNarration, so the manager that started the
    /// narration is the one told to stop.
    /// </summary>
    private void StopNarration()
    {
        string SceneName = SceneManager.GetActiveScene().name;

        if (SceneName == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario3")
        {
            VRSceneManager.GetComponent<PracticeScenario3Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario4")
        {
            VRSceneManager.GetComponent<PracticeScenario4Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario5")
        {
            VRSceneManager.GetComponent<PracticeScenario5Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario6")
        {
            VRSceneManager.GetComponent<PracticeScenario6Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario7")
        {
            VRSceneManager.GetComponent<PracticeScenario7Manager>().StopNarration();
        }
        else if (SceneName == "Practice_Scenario8")
        {
            VRSceneManager.GetComponent<PracticeScenario8Manager>().StopNarration();
        }
    }



    /// <summary>
    /// Reads the scene's explanation file and copies each entry the reader returns into
    /// StatusExplanationText. The Korean file is used only when the isKorean key exists and equals
    /// 1; a missing key or any other value selects the _En file. In a scene outside the eight
    /// practice names, the list stays empty.
    /// </summary>
    private void LoadText()
    {
        // This is a file-system path under the application's data folder, not a Resources.Load
        // path like the ones the sprite and audio loaders use.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        // Cleared before reading so that a second load replaces the earlier text instead of
        // appending to it.
        StatusExplanationText.Clear();

        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1StatusExplain.txt");
                // Because the list was just cleared, entry i of the reader result becomes entry i
                // here; ArrangeUI(1) later shows index 0.
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario2/Practice/Practice2StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario2/Practice/Practice2StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario3")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario3/Practice/Practice3StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario3/Practice/Practice3StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario5/Practice/Practice5StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario7/Practice/Practice7StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario7/Practice/Practice7StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }

        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario8/Practice/Practice8StatusExplain.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
            else
            {
                Debug.Log("StatusExplanationPanel LoadText Kor");
                //상황설명
                TR.ReadFile(defaultTextPath + "Scenario8/Practice/Practice8StatusExplain_En.txt");
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    StatusExplanationText.Add(TR.resultListString[i]);
                    Debug.Log("StatusExplanationText " + i + " = " + StatusExplanationText[i]);
                }
            }
        }
    }

    /// <summary>
    /// Loads this scene's single narration clip from Resources, choosing the _En variant unless
    /// isKorean is set to 1. Resources.Load gives null for an asset it cannot find, and the result
    /// is added either way.
    /// </summary>
    private void LoadAudio()
    {
        // Cleared first so that index 0 is this load's clip rather than one from an earlier
        // enable.
        StatusNarr.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Situation/SC1_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Situation/SC2_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario3")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Situation/SC3_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Situation/SC4_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Situation/SC5_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Situation/SC6_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Situation/SC7_SIT_1"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Situation/SC8_SIT_1"));
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario1/Situation/SC1_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario2/Situation/SC2_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario3")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario3/Situation/SC3_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Situation/SC4_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Situation/SC5_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Situation/SC6_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Situation/SC7_SIT_1_En"));
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                StatusNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Situation/SC8_SIT_1_En"));
            }
        }
    }
    /// <summary>
    /// Picks the background by whether the scene name contains "Practice" or "Experience", tested
    /// in that order, and loads the OK sprites for the chosen language. If the name contains
    /// neither word, StatusExplanationBG keeps its previous value, which is null before the first
    /// load.
    /// </summary>
    private void LoadSprite()
    {
        StatusOKBtn.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            if (SceneManager.GetActiveScene().name.Contains("Practice"))
            {
                StatusExplanationBG = Resources.Load<Sprite>("SituationExpUI/PracticeSituation_BG");
            }
            else if (SceneManager.GetActiveScene().name.Contains("Experience"))
            {
                StatusExplanationBG = Resources.Load<Sprite>("SituationExpUI/ExperienceSituation_BG");
            }

            // Added in the order normal then over, matching the 0 and 1 indices that ArrangeUI
            // reads.
            StatusOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_kr_normal"));
            StatusOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_kr_over"));
        }
        else
        {
            if (SceneManager.GetActiveScene().name.Contains("Practice"))
            {
                StatusExplanationBG = Resources.Load<Sprite>("SituationExpUI/PracticeSituation_Eng_BG");
            }
            else if (SceneManager.GetActiveScene().name.Contains("Experience"))
            {
                StatusExplanationBG = Resources.Load<Sprite>("SituationExpUI/ExperienceSituation_Eng_BG");
            }
            StatusOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_normal"));
            StatusOKBtn.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_over"));
        }
    }

    /// <summary>
    /// Shows the text for a 1-based step, so step 1 reads StatusExplanationText[0]. The step must
    /// lie between 1 and the number of loaded entries, or the list indexer throws.
    /// </summary>
    public void ArrangeUI(int step)
    {
        Debug.Log("ArrangeUI Step = " + step);

        StatusTextObj.GetComponent<Text>().text = StatusExplanationText[step - 1];
        StatusExplanationBGObj.GetComponent<Image>().sprite = StatusExplanationBG;

        // The button's Image shows the normal sprite. The new SpriteState sets only the
        // highlighted sprite, so the button's other sprite states are left unset.
        StatusOKBtnObj.GetComponent<Image>().sprite = StatusOKBtn[0];
        Sprite OKNext = StatusOKBtn[1];
        SpriteState OKState = new SpriteState();
        OKState.highlightedSprite = OKNext;
        StatusOKBtnObj.GetComponent<Button>().spriteState = OKState;
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which stops the narration and resets the menu
    /// flag, the controller layers and the loaded text.
    /// </summary>
    public void OKBtnPressed()
    {
        gameObject.SetActive(false);
    }
}
