/*
 * Drives a 13-page material safety data sheet panel for the nitric acid practice scenes. OnEnable
 * loads the Korean or English text and page sprites, then draws the current page. The paging
 * methods step through those sprites and keep the per-page check mark button in step with
 * CheckMarkList. In scene 1, toggling check marks can lead to a grade against
 * _FHBFrame.CorrectPageNum. The result shows a popup and, on a pass, hands over to the quiz after
 * a delay. Language switches arrive through the top menu event while the panel is enabled and
 * redraw the same page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NitricAcidMSDSScript_PC : MonoBehaviour {
    /// <summary>
    /// Looks up the component once under the "[GUIManager]" object and caches it in _instance.
    /// Later calls return the cached reference until the object is destroyed.
    /// </summary>
    public static NitricAcidMSDSScript_PC Instance
    {
        get
        {
            if (!_instance)
            {
                var obj = GameObject.Find("[GUIManager]").transform.Find("NitricAcidMSDS_Scen2_PC");
                _instance = obj.GetComponent<NitricAcidMSDSScript_PC>();
            }
            return _instance;
        }
    }

    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;
    public GameObject FollowingMenu;
    public GameObject MainMenuUI;

    private const float distanceFromCamera = 1.32f;

    private string defaultTextPath;
    private PC_Reader TR; // 외부 텍스트를 읽고 넘길때 필요
    /// <summary>
    /// Fixed page total. It sets how many sprites LoadSprite loads, how many flags CheckMarkList
    /// gets and where paging wraps.
    /// </summary>
    private const int PageCount = 13;
    public GameObject Page;
    public GameObject CheckMark;
    public List<Sprite> MSDSPageImages = new List<Sprite>(); //크기를 동적으로 조정 하기 위해 사용될 수도 있기에 List사용 
    public bool AllCheckMarkRight;


    private List<string> MSDSText = new List<string>();
    public GameObject Description;
    public GameObject numText;
    public GameObject PageNum;
    public GameObject CheckMarkBtn;
    public GameObject BackBtn;
    public GameObject SubMenuPanel;
    public FHBFrame _FHBFrame;
    public MSDS_WaringMessage_PC WaringPopUp;
    protected QuizManager_PC QuizManager;
    public GameObject HideWhenShowQuiz;
    public Animator BookAction;

    private static NitricAcidMSDSScript_PC _instance;
    /// <summary>
    /// One-based page number; the matching sprite and check flag live at index currentPage - 1.
    /// </summary>
    private int currentPage = 1;
    /// <summary>
    /// Count of checked pages, rebuilt on each toggle. It is reset to 0 when it is below the number
    /// of correct pages or when a grade fails.
    /// </summary>
    protected int CheckCount;

    /// <summary>
    /// One flag per page. It is filled once, so checks survive disabling and re-enabling the panel.
    /// </summary>
    private List<bool> CheckMarkList = new List<bool>();

    /// <summary>
    /// Stays true until the first CloseButton call, so the scene 2 content call there is skipped on
    /// the first close only.
    /// </summary>
    private bool Once = true;

    /// <summary>
    /// The order matters. TR must be set before LoadText reads through it, and CheckMarkList must
    /// hold PageCount entries before ArrangeUI indexes it by page.
    /// </summary>
    protected void OnEnable()
    {
        Manager.Instance.UI_IsOpen = true;
        TopMenuGUIManager.Instance.Kr_En_Init_event += KR_EN_Init;

        // The frame and quiz references are fetched only in scene 1. Grading and the quiz handoff
        // depend on them.
        if (PracticeDefaultManager.Instance.SceneNum == 1)
        {
            _FHBFrame = GameObject.Find("FHB").GetComponent<FHBFrame>();
            QuizManager = GameObject.Find("[GUIManager]").transform.Find("Quiz_PC").GetComponent<QuizManager_PC>();
        }


        if (this.TR == null)
        {
            this.TR = PC_Reader.Instance;
        }

        if (CheckMarkList.Count <= 0)
        {
            SetUpCheckMarkListToFalse();
        }

        LoadText();
        LoadSprite();

        ArrangeUI(1);

        // MSDS페이지이면 pc는 체크마크 버튼이 활성화 되어야 함  
        ChoseUIActive();
    }

    /// <summary>
    /// Scene 1 highlights the check mark button and plays the MSDS narration. Scene 2 highlights
    /// the back button and hides the sub menu and check button, so pages cannot be checked there.
    /// Any other scene number changes nothing.
    /// </summary>
    public void ChoseUIActive()
    {

        switch (PracticeDefaultManager.Instance.SceneNum)
        {
            // CheckMarkBtn
            case 1:
                CheckMarkBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
                PracticeDefaultManager.Instance.PlayETCNarration(NarrType.MSDS);
                break;
            case 2:
                // BackBtn 
                BackBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
                SubMenuPanel.SetActive(false);
                CheckMarkBtn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Runs from the top menu language event while the panel is enabled. It reloads both text and
    /// sprites and redraws the current page, not page 1.
    /// </summary>
    public void KR_EN_Init()
    {
        LoadText();
        LoadSprite();
        // KR_EN 번역 Text, image Init함수를 Topmenu에서 참조하여 변경되었을 시에 다시 불러오기 
        ArrangeUI(currentPage);

        if (PracticeDefaultManager.Instance.SceneNum == 1)
        {
            PracticeDefaultManager.Instance.PlayETCNarration(NarrType.MSDS);
        }
    }

    /// <summary>
    /// Clears the open-UI flag and unsubscribes, so language changes made while closed are only
    /// picked up by the reload in the next OnEnable.
    /// </summary>
    private void OnDisable()
    {
        Manager.Instance.UI_IsOpen = false;
        TopMenuGUIManager.Instance.Kr_En_Init_event -= KR_EN_Init;
    }

    // 한글인지 영어인지에 따라 불러오는 Sprite가 달라 함수로 따로 만들었음
    private void LoadSprite()
    {
        MSDSPageImages.Clear();

        // Korean is used only when the "isKorean" key exists and equals 1; a missing key falls
        // back to English.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PageCount; i++)
            {
                // Loads NitricAcidInfo1 through NitricAcidInfo13, so list index i holds page i +
                // 1.
                MSDSPageImages.Add(Resources.Load<Sprite>("Scenario1/UI_Image/NitricAcidMSDSPage/NitricAcidInfo" + (i + 1)));
            }
        }
        else
        {
            for (int i = 0; i < PageCount; i++)
            {
                // English pages use the same numbering with an "_En" suffix.
                MSDSPageImages.Add(Resources.Load<Sprite>("Scenario1/UI_Image/NitricAcidMSDSPage/NitricAcidInfo" + (i + 1) + "_En"));
            }
        }
    }

    // 한글인지 영어인지에 따라 불어오는 텍스트가 다르니까 함수로 만들었음 
    private void LoadText()
    {
        // Reads from the project's Resources/Texts folder on disk through Application.dataPath,
        // not through Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        MSDSText.Clear();

        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("Practice2MSDSText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText.txt");

            // Copies every line the reader returned. The file's line count therefore decides how
            // many Item children ArrangeUI writes to.
            for (int i = 0; i < this.TR.resultListString.Count; i++)
            {
                MSDSText.Add(TR.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
        else
        {
            Debug.Log("Practice2MSDSText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText_En.txt");

            for (int i = 0; i < this.TR.resultListString.Count; i++)
            {
                MSDSText.Add(TR.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
    }

    /// <summary>
    /// Fills the description and item texts, then shows the sprite, check mark state and page label
    /// for currentPage.
    /// </summary>
    public void ArrangeUI(int step)
    {
        Debug.Log("ArrangeUI Step = " + step);

        Description.transform.Find("Description").GetComponent<Text>().text = MSDSText[0];
        // 처음을 description으로 가니까 1부터 시작

        for (int i = 1; i < MSDSText.Count; i++)
        {
            // Needs a child named "Item" + i for each text line after the first; for example, 6
            // lines need Item1 to Item5.
            Description.transform.Find("Item" + i).GetComponent<Text>().text = MSDSText[i];
        }

        Page.GetComponent<Image>().sprite = MSDSPageImages[currentPage - 1];

        // The off state sets the normal sprite and the highlighted sprite for the button. The
        // paging methods repeat this same block.
        if (CheckMarkList[currentPage - 1] == false) //  체크표시 활성화 X
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true) // 체크 마크 표시 활성화 O
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }

        // For example, page 4 reads "- 4/13 -".
        PageNum.GetComponent<Text>().text = "- " + currentPage + "/" + PageCount + " -";
    }

    /// <summary>
    /// Places this object 1.32 units along the camera's forward direction, then lowers or raises it
    /// to eye height.
    /// </summary>
    private void SetUpGuidePositionAndRotation()
    {
        this.transform.position = EyeCamera.transform.position + (EyeCamera.transform.forward * distanceFromCamera);
        this.transform.position = new Vector3(this.transform.position.x, EyeCamera.transform.position.y, this.transform.position.z); // 차이만큼의 값을 빼준다.

        this.transform.LookAt(this.transform.position + EyeCamera.transform.rotation * Vector3.forward,
            EyeCamera.transform.rotation * Vector3.up);
        // Builds the final rotation from only the camera quaternion's y and w components and
        // zeroes x and z. This replaces the rotation set by LookAt just above.
        this.transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0,
            EyeCamera.transform.rotation.w);
    }


    /// <summary>
    /// Moves forward one page and wraps from the last page to the first. For example, page 3 shows
    /// sprite index 3 and becomes page 4, while page 13 shows sprite index 0 and becomes page 1.
    /// </summary>
    public void TurnToNextPage()
    {
        if (currentPage >= 1 && currentPage < PageCount)
        {
            // Index currentPage is the next page's sprite because the sprite list is zero-based.
            Page.GetComponent<Image>().sprite = MSDSPageImages[currentPage];
            currentPage++;
        }
        else
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[0];
            currentPage = 1;
        }

        if (CheckMarkList[currentPage - 1] == false) // 체크표시 활성화 X
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true) // 체크 마크 표시 활성화 O
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }


        PageNum.GetComponent<Text>().text = "- " + currentPage + "/" + PageCount + " -";

        Manager.Instance.PlayUISound("PageFlipping");
    }


    // prev페이지는 순서가 이전 페이지를 의미하는 것으로 현재 페이지가 어느 페이지에 있는지 확인해야 함
    //    [페이지 순서] (1) => (2) => (3)
    // [Text] Prev (1) <= (2) <=(3) Next [Text]
    public void TurnToPrevPage()
    {
        // Moves back one page and wraps from the first page to the last. For example, page 2 shows
        // sprite index 0 and becomes page 1, while page 1 shows sprite index 12 and becomes page
        // 13.
        if (currentPage > 1 && currentPage <= PageCount)
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[currentPage - 2];
            currentPage--;
        }
        else
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[PageCount - 1];
            currentPage = PageCount;
        }

        if (CheckMarkList[currentPage - 1] == false) //  체크표시 활성화 X
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true) // 체크 마크 표시 활성화 O
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage + "/" + PageCount + " -";

        Manager.Instance.PlayUISound("PageFlipping");
    }

    /// <summary>
    /// Returns to page 1, refreshes the check mark and label, and plays the flip sound even when
    /// already on page 1.
    /// </summary>
    public void TurnToFirstPage()
    {
        if (currentPage != 1)
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[0];
            currentPage = 1;
        }

        if (CheckMarkList[currentPage - 1] == false) //  체크표시 활성화 X
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true) // 체크 마크 표시 활성화 O
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage + "/" + PageCount + " -";

        Manager.Instance.PlayUISound("PageFlipping");
    }

    /// <summary>
    /// In scene 2, every close after the first calls DisableContent(true) on FHFTQ2. OpenBook calls
    /// DisableContent(false) on reopen, which pairs with this call.
    /// </summary>
    public void CloseButton()
    {
        this.gameObject.SetActive(false);

        if (Once == false)
        {
            if (PracticeDefaultManager.Instance.SceneNum == 2)
            {
                GameObject.Find("FHFTQ2").GetComponent<FHFTQ2Frame>().DisableContent(true);
            }
        }

        if (Once == true)
        {
            Once = false;
        }
        if (BookAction != null)
        {
            BookAction.SetTrigger("Close");
        }
    }

    /// <summary>
    /// Appends PageCount false flags. OnEnable calls it only while the list is empty, so the count
    /// stays at 13.
    /// </summary>
    public void SetUpCheckMarkListToFalse()
    {
        for (int i = 0; i < PageCount; i++)
        {
            CheckMarkList.Add(false);
        }
    }

    /// <summary>
    /// Clears every page's flag and shows the off state on the button, whichever page is showing.
    /// </summary>
    public void ResetCheckMark()
    {
        for (int i = 0; i < CheckMarkList.Count; i++)
        {
            CheckMarkList[i] = false;
        }

        CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
        Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
        SpriteState spriteState = new SpriteState();
        spriteState.highlightedSprite = sprite;
        CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
    }

    /// <summary>
    /// Toggles the current page's flag, then counts all checked pages. Grading starts once the
    /// count reaches the number of correct pages. For example, with 3 correct pages the third check
    /// triggers GetResultOfCheckMark, and a fourth extra check also qualifies.
    /// </summary>
    public void CheckMarkOnOff()
    {
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMarkList[currentPage - 1] = true;
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }
        else
        {
            CheckMarkList[currentPage - 1] = false;
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState spriteState = new SpriteState();
            spriteState.highlightedSprite = sprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = spriteState;
        }

        PracticeDefaultManager.Instance.PlayUISound("CheckBtnOnOff");

        for (int i = 0; i < CheckMarkList.Count; i++)
        {
            if (CheckMarkList[i] == true)
            {
                CheckCount++;
            }
        }
        // Uses _FHBFrame, which OnEnable assigns only in scene 1.
        if (CheckCount >= _FHBFrame.CorrectPageNum.Count)
        {
            GetResultOfCheckMark();
        }
        else
        {
            CheckCount = 0;
        }
    }

    /// <summary>
    /// A result fails when any zero-based index in CorrectPageNum has no check; extra checked pages
    /// do not fail it. For example, with correct {2, 5, 7}, checks on 2, 5 and 9 leave 7 unchecked,
    /// which fails and clears all checks.
    /// </summary>
    protected void GetResultOfCheckMark()
    {
        Debug.Log("GetResultOfCheckMark");
        // 입력값이 다르면 초기화
        AllCheckMarkRight = true;
        List<int> rightValue = _FHBFrame.CorrectPageNum;
        for (int i = 0; i < PageCount; i++)
        {

            if (CheckMarkList[i] == false)
            {
                Debug.Log("false i = " + i);
                for (int j = 0; j < rightValue.Count; j++)
                {
                    if (rightValue[j] == i)
                    {
                        Debug.LogError("Answer was wrong");
                        AllCheckMarkRight = false;
                        ResetCheckMark();
                        CheckCount = 0;
                    }
                }
            }
        }
        if (AllCheckMarkRight == false)
        {

            // 정답보다 덜 체크함.

            PracticeDefaultManager.Instance.PlayUISound("YouLose");
            // Index 1 of the frame's warning strings is the failure message and index 0 is the
            // success message.
            WaringPopUp.Active(_FHBFrame.Msds_waring_strings[1]);

            StartCoroutine(OpenWaringMessage(AllCheckMarkRight));

        }
        else
        {
            // 정답과 나가 일치...
            PracticeDefaultManager.Instance.PlayUISound("MissionComplete");

            WaringPopUp.Active(_FHBFrame.Msds_waring_strings[0]);

            StartCoroutine(OpenWaringMessage(AllCheckMarkRight));

            // Hidden only on a pass, before the delayed handoff to the quiz.
            HideWhenShowQuiz.SetActive(false);
        }
    }

    private void Scenario2MSDSClosed()
    {
        VRSceneManager.GetComponent<PracticeScenario2Manager>().NitricAcidMSDSBookClosed();
    }


    /// <summary>
    /// Waits 3 seconds, then closes the popup. On a pass it also hides the panel and opens the
    /// quiz. It runs on this component, so deactivating the panel before the wait ends stops it.
    /// </summary>
    public IEnumerator OpenWaringMessage(bool IsPass)
    {
        yield return new WaitForSeconds(3f);
        WaringPopUp.Disabled();
        if (IsPass)
        {
            this.gameObject.SetActive(false);
            QuizManager.SetActive();

        }


    }
}
