/*
 * Runs a world-space, paged safety-data book for nitric acid inside the two practice scenes.
 * Opening it moves controllers to the UI layer, hides other menus, loads the page sprites,
 * description text and narration in the saved language, resets the per-page check marks and places
 * the panel in front of the eye camera. Page-turn methods keep the 1-based currentPage, the page
 * sprite, the page counter and the check-mark button sprite in step. Closing, whether by hand or
 * on a fourth checked page, reports to whichever scenario manager the active scene name selects,
 * and then deactivates the object, which runs OnDisable to restore layers and menus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NitricAcidMSDSScript : MonoBehaviour
{
    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft, ControllerRight;
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;
    public GameObject FollowingMenu;
    public GameObject MainMenuUI;
    const float distanceFromCamera = 1.32f;
    string defaultTextPath;
    /// <summary>
    /// Supplies the lines for MSDSText: LoadText calls ReadFile and copies resultListString.
    /// </summary>
    public TextReader TR;

    /// <summary>
    /// The page count sizes CheckMarkList and the sprite list.
    /// </summary>
    const int PageCount = 13;

    public GameObject Page;
    public GameObject CheckMark;

    /// <summary>
    /// Result of the last grading in GetResultOfCheckMark, which also copies it to the scenario
    /// manager.
    /// </summary>
    public bool AllCheckMarkRight;

    public GameObject Description;

    /// <summary>
    /// One sprite per page, zero-based, so page n uses index n - 1.
    /// </summary>
    List<Sprite> MSDSPageImages = new List<Sprite>();
    List<string> MSDSText = new List<string>();
    /// <summary>
    /// Holds narration clips only in Practice_Scenario1; in any other scene LoadAudio leaves it
    /// empty.
    /// </summary>
    List<AudioClip> MSDSExpClip = new List<AudioClip>();

    /// <summary>
    /// 1-based page number, from 1 to PageCount; CloseBookOfIndex sets it back to 1.
    /// </summary>
    int currentPage = 1;

    /// <summary>
    /// One flag per page, indexed by currentPage - 1. It is filled once and then only reset, so it
    /// always holds PageCount entries.
    /// </summary>
    List<bool> CheckMarkList = new List<bool>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnEnable()
    {
        // Controllers move to layer 5, the UI layer, while the book is open; OnDisable moves them
        // back to 0.
        AppSingleton.Instance.RealMenuOpened = true;
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);
        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(false);
        }
        if (FollowingMenu)
        {
            FollowingMenu.SetActive(false);
        }
        if (MainMenuUI)
        {
            MainMenuUI.SetActive(false);
        }
        // Entries are added only on the first enable; the loop below clears existing entries so
        // each opening starts with no marks, and the four-mark auto-close counts from zero.
        if (CheckMarkList.Count <= 0)
        {
            SetUpCheckMarkListToFalse();
        }
        // Content must be loaded before ArrangeUI, which reads MSDSText and MSDSPageImages.
        LoadText();
        LoadSprite();
        LoadAudio();

        for (int i = 0; i < PageCount; i++)
        {
            CheckMarkList[i] = false;
        }
        ArrangeUI(1);
        SetUpGuidePositionAndRotation();
        // Highlights and narration depend on the scene: Scenario1 highlights both the check and
        // back buttons and starts narration, while Scenario2 highlights only the back button.
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            CheckMarkBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
            BackBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
            PlayNarration();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            BackBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
        }
    }
    private void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;
        // Layer 0 is Unity's Default layer, which returns the controllers to normal interaction.
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);
        if (PointerCanvas)
        {
            PointerCanvas.SetActive(false);
        }
        if (FollowingMenu)
        {
            FollowingMenu.SetActive(true);
        }
        if (HideWhenMenuOpened)
        {
            HideWhenMenuOpened.SetActive(true);
        }
        // Narration is stopped only in the scene where OnEnable started it.
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            StopNarration();
        }
    }
    /// <summary>
    /// Clears the clip list, then fills it only in Practice_Scenario1: nine entries of the same
    /// guide clip, in the Korean or English version. PlayNarration uses only index 0.
    /// </summary>
    void LoadAudio()
    {
        MSDSExpClip.Clear();
        if(SceneManager.GetActiveScene().name != "Practice_Scenario1")
        {
            return;
        }
        // Korean is chosen only when the key exists and equals 1; anything else loads the "_En"
        // assets.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < 9; i++)
            {
                MSDSExpClip.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_MSDSGuide"));
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                MSDSExpClip.Add(Resources.Load<AudioClip>("Narration/Scenario1/Guide/SC1_MSDSGuide_En"));
            }
        }
    }

    void LoadSprite()
    {
        MSDSPageImages.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PageCount; i++)
            {
                // File suffixes are 1-based: i = 0 loads NitricAcidInfo1, up to NitricAcidInfo13.
                MSDSPageImages.Add(Resources.Load<Sprite>("Scenario1/UI_Image/NitricAcidMSDSPage/NitricAcidInfo" + (i + 1).ToString()));
            }
        }
        else
        {
            for(int i=0; i < PageCount; i++)
            {
                MSDSPageImages.Add(Resources.Load<Sprite>("Scenario1/UI_Image/NitricAcidMSDSPage/NitricAcidInfo" + (i + 1).ToString() + "_En"));
            }
        }
    }

    void LoadText()
    {
        // The path is built from Application.dataPath, so the text is read through TextReader as a
        // file on disk and not through Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";

        MSDSText.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("Practice2MSDSText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText.txt");
            // Each line TextReader returns becomes one MSDSText entry; ArrangeUI uses entry 0 as
            // the description and the rest as numbered items.
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                MSDSText.Add(TR.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
        else
        {
            Debug.Log("Practice2MSDSText LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                MSDSText.Add(TR.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
    }

    /// <summary>
    /// Writes MSDSText into the Description panel: entry 0 into the "Description" child and entry i
    /// into the child "Item" + i. A five-line file fills Description and Item1 to Item4. The step
    /// argument is only logged; the page sprite is always the first page, and the check button and
    /// counter follow currentPage.
    /// </summary>
    public void ArrangeUI(int step)
    {
        Debug.Log("ArrangeUI Step = " + step);
        Description.transform.Find("Description").GetComponent<Text>().text = MSDSText[0];
        for (int i = 1; i < MSDSText.Count; i++)
        {
            Description.transform.Find("Item" + i.ToString()).GetComponent<Text>().text = MSDSText[i];
        }
        Page.GetComponent<Image>().sprite = MSDSPageImages[0];
        // The check button shows the On or Off sprite for the current page and sets the matching
        // hover sprite through a new SpriteState. The page-turn methods and CheckMarkOnOff repeat
        // this block.
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        // Counter format is "- page/total -", for example "- 1/13 -".
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
    }
    public GameObject numText;
    public GameObject PageNum;
    public GameObject CheckMarkBtn;
    public GameObject BackBtn;

    void PlayNarration()
    {
        if(SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayNarration(MSDSExpClip[0]);
        }
    }
    void StopNarration()
    {
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().StopNarration();
        }
    }
    /// <summary>
    /// Places the panel 1.32 units along the eye camera's forward direction at eye height, so it
    /// does not drop when the user looks down. The final rotation keeps only the y and w parts of
    /// the camera's rotation, so the panel follows the camera's heading but not its pitch or roll.
    /// </summary>
    void SetUpGuidePositionAndRotation()
    {
        transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        transform.position = new Vector3(transform.position.x, EyeCamera.transform.position.y, transform.position.z);
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward,
            EyeCamera.transform.rotation * Vector3.up);
        transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }

    public void TurnToNextPage()
    {
        // Because pages are 1-based, index currentPage is already the next page's sprite. Example:
        // page 3 shows index 3, the fourth image, and becomes page 4. From page 13 the book wraps
        // to page 1.
        if (currentPage >= 1 && currentPage < PageCount)
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[currentPage];
            currentPage++;
        }
        else
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[0];
            currentPage = 1;
        }
        // Refreshes the check button for the page just reached.
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("PageFlipping");
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().PlayUISound("PageFlipping");
        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        if (numText)
        {
            // numText shows the zero-based page index, so page 1 displays 0.
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }
    public void TurnToPrevPage()
    {
        // Page n goes back to sprite index n - 2; for example, page 5 shows index 3 and becomes
        // page 4. Page 1 wraps to page 13 and index 12.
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
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("PageFlipping");
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().PlayUISound("PageFlipping");
        }
        if (numText)
        {
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }
    public void TurnToFirstPage()
    {
        // The sprite changes only when not already on page 1, but the check button, counter and
        // flip sound below still update every time.
        if (currentPage != 1)
        {
            Page.GetComponent<Image>().sprite = MSDSPageImages[0];
            currentPage = 1;
        }
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        else if (CheckMarkList[currentPage - 1] == true)
        {
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("PageFlipping");
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().PlayUISound("PageFlipping");
        }
        if (numText)
        {
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }

    /// <summary>
    /// ScenarioNum is not read. Results go to the scenario manager before the object is
    /// deactivated, and SetActive(false) then runs OnDisable. Resetting currentPage makes the next
    /// opening start on page 1.
    /// </summary>
    public void CloseBookOfIndex(int ScenarioNum)
    {
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            GetResultOfCheckMark();
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            Scenario2MSDSClosed();
        }
        AppSingleton.Instance.RealMenuOpened = false;
        currentPage = 1;
        gameObject.SetActive(false);
    }

    void SetUpCheckMarkListToFalse()
    {
        for (int i = 0; i < PageCount; i++)
        {
            CheckMarkList.Add(false);
        }
    }

    /// <summary>
    /// Toggles the mark for the current page, updates the button sprites and plays a click, then
    /// counts the checked pages. On the fourth checked page the book closes at once, which grades
    /// the marks in Practice_Scenario1.
    /// </summary>
    public void CheckMarkOnOff()
    {
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMarkList[currentPage - 1] = true;
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOn_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        else
        {
            CheckMarkList[currentPage - 1] = false;
            CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_normal");
            Sprite tmpSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_CheckOff_over");
            SpriteState tmpSpriteState = new SpriteState();
            tmpSpriteState.highlightedSprite = tmpSprite;
            CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = tmpSpriteState;
        }
        if (SceneManager.GetActiveScene().name == "Practice_Scenario1")
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().PlayUISound("CheckBtnOnOff");
        }
        else if (SceneManager.GetActiveScene().name == "Practice_Scenario2")
        {
            VRSceneManager.GetComponent<PracticeScenario2Manager>().PlayUISound("CheckBtnOnOff");
        }
        Debug.Log("Checkmark count = " + CheckMarkList.Count);
        int checkCount = 0;
        for(int i = 0; i < PageCount; i++)
        {
            if (CheckMarkList[i])
            {
                checkCount++;
            }
        }
        if(checkCount >= 4)
        {
            CloseBookOfIndex(1);
        }
    }

    /// <summary>
    /// Grading only penalizes missed answers. For every unchecked zero-based page index found in
    /// the manager's RightCheckMarkList, the result becomes false, and extra checked pages never
    /// do. Example: answers {2, 5} with pages at indices 2 and 7 checked give false, because index
    /// 5 is unchecked.
    /// </summary>
    void GetResultOfCheckMark()
    {
        Debug.Log("GetResultOfCheckMark");
        AllCheckMarkRight = true;
        for (int i = 0; i < PageCount; i++)
        {
            if (CheckMarkList[i] == false)
            {
                Debug.Log("false i = " + i);
                for (int j = 0; j < VRSceneManager.GetComponent<PracticeScenario1Manager>().RightCheckMarkList.Length; j++)
                {
                    Debug.Log("answer = " + VRSceneManager.GetComponent<PracticeScenario1Manager>().RightCheckMarkList[j]);
                    if (VRSceneManager.GetComponent<PracticeScenario1Manager>().RightCheckMarkList[j] == i)
                    {
                        Debug.Log("Answer was wrong");
                        AllCheckMarkRight = false;
                    }
                }
            }
        }
        if (AllCheckMarkRight == false)
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().AllCheckMarkRight = false;
        }
        else
        {
            VRSceneManager.GetComponent<PracticeScenario1Manager>().AllCheckMarkRight = true;
        }
        Debug.Log("AllCheckMarkRight = " + AllCheckMarkRight);
        // The manager is notified after AllCheckMarkRight is stored, so it can read the result
        // when it handles the close.
        VRSceneManager.GetComponent<PracticeScenario1Manager>().NitricAcidMSDSBookClosed();
    }
    void Scenario2MSDSClosed()
    {
        VRSceneManager.GetComponent<PracticeScenario2Manager>().NitricAcidMSDSBookClosed();
    }
}
