/*
 * Drives an incident-response panel for scenes named Practice_Scenario4 to Practice_Scenario8,
 * branching on the active scene name and on the isKorean PlayerPrefs key. Enabling it marks the
 * menu open in AppSingleton, moves both controllers to layer 5 and hides other UI. It then loads
 * the scene's text lines, background sprite and narration clip for the current language, fills the
 * panel, places it in front of the eye camera and starts narration through that scene's manager.
 * Disabling undoes the layer and visibility changes and stops narration. GetUserAnswer closes the
 * panel through the scene manager and then deactivates it, which runs the disable path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Scenario4Response : MonoBehaviour
{
    /// <summary>
    /// Distance in units along the eye camera's forward direction at which
    /// SetUpGuidePositionAndRotation places the panel.
    /// </summary>
    private const float distanceFromCamera = 1.32f;

    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    public GameObject FollowingGuideUI;
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;

    private string defaultTextPath;
    /// <summary>
    /// LoadText calls ReadFile on this reader and then copies its resultListString.
    /// </summary>
    public TextReader TR;
    public GameObject ResponseTextObj;
    public GameObject AnswerContainer;
    public GameObject QuizBG;
    /// <summary>
    /// Step last shown by ArrangeUI. GetUserAnswer acts only at step 1, and TryAgainToQuiz rebuilds
    /// whatever step is stored here.
    /// </summary>
    public int QuizIndex = 0;

    public GameObject SteamVRLoadLevel;

    /// <summary>
    /// These lists are rebuilt on every enable. Each loader clears its list first, so re-enabling
    /// does not append duplicates.
    /// </summary>
    List<string> ResponseText = new List<string>();
    List<Sprite> ResponseBGSprite = new List<Sprite>();
    List<AudioClip> ResponseNarr = new List<AudioClip>();

    //1 : no wrong answer, 0 : wrong answer
    private bool[] RightAnswers = { true, false, true, false };
    private bool[] Answers = new bool[4];
    /// <summary>
    /// Each starts at 1, and GetUserAnswer proceeds only when the current scene's value is 1.
    /// </summary>
    private int AnswerForScenario5 = 1;
    private int AnswerForScenario4 = 1;
    private int AnswerForScenario6 = 1;
    private int AnswerForScenario7 = 1;
    private int AnswerForScenario8 = 1;

    // Use this for initialization
    void Start ()
    {
		
	}

    private void OnEnable()
    {
        AppSingleton.Instance.RealMenuOpened = true;
        // Layer 5 is Unity's built-in UI layer. OnDisable puts both controllers back on layer 0,
        // Default.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);

        if (HideWhenMenuOpened)
            HideWhenMenuOpened.SetActive(false);
        if (FollowingGuideUI)
            FollowingGuideUI.SetActive(false);

        // The order matters. ArrangeUI reads ResponseBGSprite[0] and ResponseText, and
        // PlayNarration reads ResponseNarr[0], so all three loads must run first.
        LoadText();
        LoadSprite();
        LoadAudio();
        ArrangeUI(1);
        SetUpGuidePositionAndRotation();
        PlayNarration();
    }

    private void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;

        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);

        if (PointerCanvas)
            PointerCanvas.SetActive(false);
        if (HideWhenMenuOpened)
            HideWhenMenuOpened.SetActive(true);
        
        // Looks up the scene manager by scene name in the same way PlayNarration does.
        StopNarration();
    }


    //narration in different scene
    private void LoadAudio()
    {
        ResponseNarr.Clear();
        // A missing isKorean key counts as English, the same as any value other than 1.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // Any scene outside these five leaves ResponseNarr empty.
            if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Guide/SC5_Response"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Guide/SC4_Response"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Guide/SC6_Response"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Guide/SC7_Response"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_Response"));
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario5/Guide/SC5_Response_En"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario4/Guide/SC4_Response_En"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario6/Guide/SC6_Response_En"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario7/Guide/SC7_Response_En"));
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
                ResponseNarr.Add(Resources.Load<AudioClip>("Narration/Scenario8/Guide/SC8_Response_En"));

        }
    }

    private void PlayNarration()
    {
        // Indexes ResponseNarr[0], so LoadAudio must have run in the same scene. The five scene
        // names match LoadAudio's, so the list holds one entry whenever a branch here is taken.
        if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
            VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayNarration(ResponseNarr[0]);
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
            VRSceneManager.GetComponent<PracticeScenario4Manager>().PlayNarration(ResponseNarr[0]);
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
            VRSceneManager.GetComponent<PracticeScenario6Manager>().PlayNarration(ResponseNarr[0]);
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
            VRSceneManager.GetComponent<PracticeScenario7Manager>().PlayNarration(ResponseNarr[0]);
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
            VRSceneManager.GetComponent<PracticeScenario8Manager>().PlayNarration(ResponseNarr[0]);
    }

    private void StopNarration()
    {
        if (SceneManager.GetActiveScene().name == "Practice_Scenario5")
            VRSceneManager.GetComponent<PracticeScenario5Manager>().StopNarration();
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
            VRSceneManager.GetComponent<PracticeScenario4Manager>().StopNarration();
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
            VRSceneManager.GetComponent<PracticeScenario6Manager>().StopNarration();
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
            VRSceneManager.GetComponent<PracticeScenario7Manager>().StopNarration();
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
            VRSceneManager.GetComponent<PracticeScenario8Manager>().StopNarration();
    }

    private void LoadText()
    {
        // Built from Application.dataPath, so the text files are read from disk by path through TR
        // rather than through Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        ResponseText.Clear();

        // Practice_Scenario5 has no branch here. In that scene ResponseText stays empty and the
        // panel text is blank.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                Debug.Log("ResponseText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4Response.txt");
                
                // Copies every line TR produced, keeping file order. ArrangeUI later joins these
                // lines.
                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                Debug.Log("ResponseText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6Response.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                Debug.Log("ResponseText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario7/Practice/Practice7Response.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                Debug.Log("ResponseText LoadText Kor");
                TR.ReadFile(defaultTextPath + "Scenario8/Practice/Practice8Response.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
            {
                Debug.Log("ResponseText LoadText Eng");
                TR.ReadFile(defaultTextPath + "Scenario4/Practice/Practice4Response_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
            {
                Debug.Log("ResponseText LoadText Eng");
                TR.ReadFile(defaultTextPath + "Scenario6/Practice/Practice6Response_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
            {
                Debug.Log("ResponseText LoadText Eng");
                TR.ReadFile(defaultTextPath + "Scenario7/Practice/Practice7Response_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
            else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
            {
                Debug.Log("ResponseText LoadText Eng");
                TR.ReadFile(defaultTextPath + "Scenario8/Practice/Practice8Response_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    ResponseText.Add(TR.resultListString[i]);
                    Debug.Log("ResponseText " + i + " = " + ResponseText[i]);
                }
            }
        }      
    }

    private void LoadSprite()
    {
        ResponseBGSprite.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            // One sprite is loaded per language, and ArrangeUI always uses index 0.
            ResponseBGSprite.Add(Resources.Load<Sprite>("IncidentResponseUI/IncidentResponse_BG"));
        }
        else
        {
            ResponseBGSprite.Add(Resources.Load<Sprite>("IncidentResponseUI/IncidentResponse_Eng_BG"));
        }
    }

    public void ArrangeUI(int step)
    {
        // Stored even for steps other than 1 and 2. Those steps leave the text empty and the
        // button label unchanged.
        QuizIndex = step;
        QuizBG.GetComponent<Image>().sprite = ResponseBGSprite[0];

        // The text is cleared first, then each line is appended after a newline. Lines ["A","B"]
        // give "\nA\nB", which starts with a blank line.
        ResponseTextObj.GetComponent<Text>().text = string.Empty;
        if (step == 1)
        {
            for (int i = 0; i < ResponseText.Count; i++)
            {
                ResponseTextObj.GetComponent<Text>().text = ResponseTextObj.GetComponent<Text>().text + "\n" + ResponseText[i];
            }

            // The button label follows the same isKorean rule as the text and sprite. The path
            // Answer1/MenuBtn/Text must exist under AnswerContainer, or Find returns null before
            // GetComponent.
            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
                AnswerContainer.transform.Find("Answer1").Find("MenuBtn").Find("Text").GetComponent<Text>().text = "확인";
            else
                AnswerContainer.transform.Find("Answer1").Find("MenuBtn").Find("Text").GetComponent<Text>().text = "OK";

        }
        else if (step == 2)
        {
            for (int i = 0; i < ResponseText.Count; i++)
            {
                ResponseTextObj.GetComponent<Text>().text = ResponseTextObj.GetComponent<Text>().text + "\n" + ResponseText[i];
            }

            if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
                AnswerContainer.transform.Find("Answer1").Find("MenuBtn").Find("Text").GetComponent<Text>().text = "확인";
            else
                AnswerContainer.transform.Find("Answer1").Find("MenuBtn").Find("Text").GetComponent<Text>().text = "OK";
        }

    }

    private void SetUpGuidePositionAndRotation()
    {
        //Set Position
        transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        // Sets the height to the camera's, so when the user looks up or down the panel stays at
        // eye level. The horizontal distance then shrinks as pitch grows; for example, at 60
        // degrees down it is 1.32 × cos 60° = 0.66.
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);

        //Set Rotation
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        // Keeps only the y and w parts of the camera quaternion and zeroes x and z, so the panel
        // follows the camera's heading while staying upright. For a camera turned only about Y,
        // this equals the camera's own rotation.
        transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }

    public void GetUserAnswer(int ansNum)
    {
        // Only the confirm action at step 1 is handled. Practice_Scenario5 has no branch, so
        // nothing happens in that scene.
        if (SceneManager.GetActiveScene().name == "Practice_Scenario4")
        {
            if (QuizIndex == 1 && AnswerForScenario4 == 1)
            {
                VRSceneManager.GetComponent<PracticeScenario4Manager>().PlayUISound("StepUp");
                VRSceneManager.GetComponent<PracticeScenario4Manager>().ClosingResponse();
                // Deactivating runs OnDisable after ClosingResponse. OnDisable restores the
                // controller layers, shows the hidden UI again and stops narration.
                transform.gameObject.SetActive(false);
            }
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario6")
        {
            if (QuizIndex == 1 && AnswerForScenario6 == 1)
            {
                VRSceneManager.GetComponent<PracticeScenario6Manager>().PlayUISound("StepUp");
                VRSceneManager.GetComponent<PracticeScenario6Manager>().ClosingResponse();
                transform.gameObject.SetActive(false);
            }
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario7")
        {
            if (QuizIndex == 1 && AnswerForScenario7 == 1)
            {
                VRSceneManager.GetComponent<PracticeScenario7Manager>().PlayUISound("StepUp");
                VRSceneManager.GetComponent<PracticeScenario7Manager>().ClosingResponse();
                transform.gameObject.SetActive(false);
            }
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario8")
        {
            if (QuizIndex == 1 && AnswerForScenario8 == 1)
            {
                VRSceneManager.GetComponent<PracticeScenario8Manager>().PlayUISound("StepUp");
                VRSceneManager.GetComponent<PracticeScenario8Manager>().ClosingResponse();
                transform.gameObject.SetActive(false);
            }
        }
    }

    void TryAgainToQuiz()
    {
        // Restores the menu panels and hides the result message before the step is rebuilt.
        transform.Find("Menu").transform.Find("BackgroundPanel").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("BotMenu").gameObject.SetActive(true);
        transform.Find("Menu").transform.Find("ResultMsg").gameObject.SetActive(false);

        if (QuizIndex == 1)
        {
            Debug.Log("TryAgainQuiz index 1");
            ArrangeUI(1);
            // Step 1 replays the narration already loaded by the last enable. Step 2 only redraws
            // the panel.
            PlayNarration();
        }
        else if (QuizIndex == 2)
        {
            ArrangeUI(2);
        }
    }

    //To HomeMenu button
    void GoToHomeMenu()
    {
        // Hands the scene change to the LevelSwitch on SteamVRLoadLevel.
        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToHomeMenu();
    }

    void GoToStudyRoom()
    {
        // Stops narration and writes the scenario selection to AppSingleton (StudyScenarioNum 0,
        // KindOfScenario 2) before the level switch.
        StopNarration();
        AppSingleton.Instance.StudyScenarioNum = 0;
        AppSingleton.Instance.KindOfScenario = 2;

        SteamVRLoadLevel.GetComponent<LevelSwitch>().GoToStudyRoom();
    }

    IEnumerator LoadHomeMenuScene()
    {
        // BeginFade(1) starts a fade and returns its duration. The coroutine waits that long
        // before loading HomeMenu, so it must be started with StartCoroutine.
        float fadeTime = VRSceneManager.transform.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        UnityEngine.SceneManagement.SceneManager.LoadScene("HomeMenu");
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
