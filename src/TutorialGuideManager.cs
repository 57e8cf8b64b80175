/*
 * Floating tutorial guide panel placed in front of the eye camera. Enabling it flags the menu as
 * open, loads guide lines and localized sprites when no text is held, hides FollowingGuide, puts
 * both controllers on layer 5 and places the panel. Disabling it clears the flag, puts the
 * controllers back on layer 0, hides the pointer and drops the text, so the next enable reloads
 * it. ArrangeUI fills the panel for a 1-based step, ShowNextBtn swaps the Start button for Next,
 * and NextBtnClicked advances the tutorial or closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialGuideManager : MonoBehaviour
{
    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject TutorialManager;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;

    public GameObject GuideTextObj;

    public GameObject NextBtn;
    public GameObject StartBtn;

    public GameObject GuideBG;

    public GameObject FollowingGuide;

    public TextReader TR;

    /// <summary>
    /// This class only reads this field, in NextBtnClicked. It is public, so it can be set
    /// elsewhere or in the Inspector.
    /// </summary>
    public int nowStep = 1;

    /// <summary>
    /// Holds one guide line per tutorial step. LoadText fills it from TR and OnDisable clears it.
    /// </summary>
    private List<string> TutorialGuideText = new List<string>();

    /// <summary>
    /// Index 0 holds the normal sprite and index 1 the highlighted one. GuideBGSprite holds a
    /// single background.
    /// </summary>
    private List<Sprite> NextBtnSprite = new List<Sprite>();
    private List<Sprite> StartBtnSprite = new List<Sprite>();
    private List<Sprite> GuideBGSprite = new List<Sprite>();

    string defaultTextPath;
    private const float distanceFromCamera = 3f;

    private float timer;
    private bool UIArranged;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        //UI가 배치되기 전 UI이동 
        if (UIArranged == false)
        {
            // The panel is placed again each frame until 0.1 s of frame time has built up.
            // UIArranged is never reset, so later enables rely on the placement call in OnEnable.
            timer += Time.deltaTime;
            SetUpGuidePositionAndRotation();

            if (timer >= 0.1f)
            {
                UIArranged = true;
            }
        }
    }    

    void OnEnable()
    {
        AppSingleton.Instance.RealMenuOpened = true;


        //텍스트가 없으면 불러오기
        if (TutorialGuideText.Count == 0)
        {
            Debug.Log("here");
            // OnDisable clears the text, so this reload runs on every enable. The sprites are
            // reloaded with it, following the current language setting.
            LoadText();
            LoadSprite();
        }

        //가이드라인 켜있을 시 끄기
        if (FollowingGuide.activeSelf)
        {
            FollowingGuide.SetActive(false);
        }

        //컨트롤러 보이기
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);


        SetUpGuidePositionAndRotation();
    }

    void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;

        //포인터 끄기
        if (PointerCanvas)
        {
            PointerCanvas.SetActive(false);
        }

        //컨트롤러 숨기기
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);

        TutorialGuideText.Clear();


    }

    void SetUpGuidePositionAndRotation()
    {
        // Worked case: a camera at (0, 1.6, 0) looking along (0, -0.5, 0.866) gives (0, 0.1, 2.6).
        // The next line lifts that to (0, 1.6, 2.6), so the panel stays at eye height 3 units out.
        transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;

        //Y값은 변하지 않도록 고정함
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);

        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);

        // This overrides the LookAt result with a rotation built only from the y and w parts of
        // the camera quaternion, so the panel turns with the head but keeps no pitch or roll.
        transform.rotation = new Quaternion(0f, EyeCamera.transform.rotation.y, 0f, EyeCamera.transform.rotation.w);

    }

    private void LoadText()
    {
        // Builds a file-system path under Application.dataPath, which TR reads directly rather
        // than through Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        //텍스트 초기화
        TutorialGuideText.Clear();

        

        //텍스트 가져오기        
        if (PlayerPrefs.HasKey("isKorean"))
        {
            // An isKorean value of 1 picks the Korean file. Any other value, or no key at all,
            // falls back to the English file.
            if (PlayerPrefs.GetInt("isKorean") == 1)
            {
                Debug.Log("TutorialGuide LoadText Kor");
                TR.ReadFile(defaultTextPath + @"Tutorial/TutorialGuideText.txt");


                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    TutorialGuideText.Add(TR.resultListString[i]);

                    Debug.Log("TutorialGuideText " + i + " = " + TutorialGuideText[i]);
                }

            }
            else
            {
                TR.ReadFile(defaultTextPath + @"Tutorial/TutorialGuideText_En.txt");

                for (int i = 0; i < TR.resultListString.Count; i++)
                {
                    TutorialGuideText.Add(TR.resultListString[i]);

                    Debug.Log("TutorialGuideText " + i + " = " + TutorialGuideText[i]);
                }

            }
        }
        else
        {
            TR.ReadFile(defaultTextPath + @"Tutorial/TutorialGuideText_En.txt");

            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                TutorialGuideText.Add(TR.resultListString[i]);

                Debug.Log("TutorialGuideText " + i + " = " + TutorialGuideText[i]);
            }
        }
    }

    private void LoadSprite()
    {
        //스프라이트 초기화
        NextBtnSprite.Clear();
        StartBtnSprite.Clear();
        GuideBGSprite.Clear();

        if (PlayerPrefs.HasKey("isKorean"))
        {
            if (PlayerPrefs.GetInt("isKorean") == 1)
            {
                // Each button gets its normal sprite first and its hover sprite second, which is
                // the order ArrangeUI indexes by.
                NextBtnSprite.Add(Resources.Load<Sprite>("GuideUI/Ok_kr_normal"));
                NextBtnSprite.Add(Resources.Load<Sprite>("GuideUI/Ok_kr_over"));

                StartBtnSprite.Add(Resources.Load<Sprite>("Tutorial/Tuto_kr_normal"));
                StartBtnSprite.Add(Resources.Load<Sprite>("Tutorial/Tuto_kr_over"));

                GuideBGSprite.Add(Resources.Load<Sprite>("Tutorial/Tutorial_BG"));

            }
            else
            {
                NextBtnSprite.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_normal"));
                NextBtnSprite.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_over"));

                StartBtnSprite.Add(Resources.Load<Sprite>("Tutorial/Tuto_eng_normal"));
                StartBtnSprite.Add(Resources.Load<Sprite>("Tutorial/Tuto_eng_over"));

                GuideBGSprite.Add(Resources.Load<Sprite>("Tutorial/Tutorial_Eng_BG"));

            }
        }
        else
        {
            NextBtnSprite.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_normal"));
            NextBtnSprite.Add(Resources.Load<Sprite>("GuideUI/Ok_eng_over"));

            StartBtnSprite.Add(Resources.Load<Sprite>("Tutorial/Tuto_eng_normal"));
            StartBtnSprite.Add(Resources.Load<Sprite>("Tutorial/Tuto_eng_over"));

            GuideBGSprite.Add(Resources.Load<Sprite>("Tutorial/Tutorial_Eng_BG"));

        }
    }

    /// <summary>
    /// step is 1-based, so step 1 shows TutorialGuideText[0]. LoadText and LoadSprite must have run
    /// first, leaving at least step lines and two sprites per button, or the indexing throws.
    /// </summary>
    public void ArrangeUI(int step)
    {
        Debug.Log("ArrangeUI Step = " + step);

        //UI 텍스트 수정
        GuideTextObj.GetComponent<Text>().text = TutorialGuideText[step - 1];

        //UI 버튼이미지 수정
        NextBtn.GetComponent<Image>().sprite = NextBtnSprite[0];
        Sprite hoveredNext = NextBtnSprite[1];
        // Only the highlighted state is set, so the new SpriteState leaves the pressed and
        // disabled sprites empty.
        SpriteState stateNext = new SpriteState();
        stateNext.highlightedSprite = hoveredNext;

        NextBtn.GetComponent<Button>().spriteState = stateNext;


        //UI 버튼이미지 수정
        StartBtn.GetComponent<Image>().sprite = StartBtnSprite[0];
        Sprite hoveredStart = StartBtnSprite[1];
        SpriteState stateStart = new SpriteState();
        stateStart.highlightedSprite = hoveredStart;

        StartBtn.GetComponent<Button>().spriteState = stateStart;

        //UI 배경이미지 수정
        GuideBG.GetComponent<Image>().sprite = GuideBGSprite[0];

    }

    public void ShowNextBtn()
    {
       

        //시작버튼 비활성화
        if (StartBtn)
        {
            StartBtn.SetActive(false);
        }

        // Invoke looks up the method by its name string, so renaming ShowNextBtnWithDelay means
        // changing this string too.
        Invoke("ShowNextBtnWithDelay", 0.2f);
    }

    void ShowNextBtnWithDelay()
    {
        //넥스트버튼 활성화
        if (NextBtn)
        {
            NextBtn.SetActive(true);
        }
    }

    public void NextBtnClicked()
    {
        Debug.Log("nowStep = " + nowStep);

        // Step 1 raises tobeStep on TutorialManager. Steps 2 to 7 deactivate this panel, which
        // runs OnDisable. Any other step only stops the narration below.
        switch (nowStep)
        {
            case 1:
                TutorialManager.GetComponent<TutorialManager>().tobeStep += 1;
                break;
            case 2:
                gameObject.SetActive(false);
                break;
            case 3:
                gameObject.SetActive(false);
                break;
            case 4:
                gameObject.SetActive(false);
                break;
            case 5:
                gameObject.SetActive(false);
                break;
            case 6:
                gameObject.SetActive(false);
                break;
            case 7:
                gameObject.SetActive(false);
                break;
            default:
                break;
        }


        //나레이션 정지
        TutorialManager.GetComponent<TutorialManager>().StopNarration();
    }
}
