/*
 * A three-page VR guide book that shows one localized image per page, with one tick box per page
 * that remembers its state. Enabling the object flags the menu as open, moves both controllers to
 * layer 5, hides the other menus, reloads the text and sprites for the current language, draws the
 * current page and places the book in front of the eye camera. Disabling reverses the flag, the
 * layers and the menu visibility. The public page-turn and tick methods each change currentPage or
 * CheckMarkList, then redraw the page image, the counter label and the check-mark sprite together
 * so they stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scenario5BookScript : MonoBehaviour
{
    /// <summary>
    /// Gives the position and heading used to place the book each time it is enabled.
    /// </summary>
    public GameObject EyeCamera;
    public GameObject PointerCanvas;
    public GameObject ControllerLeft;
    public GameObject ControllerRight;
    public GameObject HideWhenMenuOpened;
    public GameObject VRSceneManager;
    public GameObject FollowingMenu;
    public GameObject MainMenuUI;

    /// <summary>
    /// Distance in world units, along the camera's forward direction, at which the book is placed.
    /// </summary>
    private const float distanceFromCamera = 1.32f;

    string defaultTextPath;
    public TextReader TR;
    /// <summary>
    /// Sizes the sprite list and CheckMarkList and bounds the page turns, so pages 1 to 3 map to
    /// list indexes 0 to 2.
    /// </summary>
    private const int PageCount = 3;
    public GameObject Page;
    private List<Sprite> BookPageImages = new List<Sprite>();
    private List<string> MSDSText = new List<string>();
    /// <summary>
    /// One-based page number: every list access subtracts 1, so page 1 reads index 0.
    /// </summary>
    private int currentPage = 1;

    public GameObject CheckMark;
    /// <summary>
    /// Holds one entry per page. It is filled once and kept across disable and enable, so ticks
    /// survive closing and reopening the book.
    /// </summary>
    private List<bool> CheckMarkList = new List<bool>();
    /// <summary>
    /// Only GetResultOfCheckMark writes this.
    /// </summary>
    public bool AllCheckMarkRight = false;

    public GameObject Description;
    public GameObject numText;
    public GameObject PageNum;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The loads must come before ArrangeUI, because ArrangeUI indexes BookPageImages and
    /// CheckMarkList by currentPage.
    /// </summary>
    private void OnEnable()
    {
        AppSingleton.Instance.RealMenuOpened = true;
        // Layer 5 is Unity's built-in UI layer. OnDisable puts the controllers back on layer 0,
        // the Default layer.
        Utility.SetLayerOnAll(ControllerLeft, 5);
        Utility.SetLayerOnAll(ControllerRight, 5);

        if (HideWhenMenuOpened)
        {
            this.HideWhenMenuOpened.SetActive(false);
        }

        if (FollowingMenu)
        {
            this.FollowingMenu.SetActive(false);
        }

        if (MainMenuUI)
        {
            this.MainMenuUI.SetActive(false);
        }

        // This guard prevents repeated enables from appending another PageCount entries each time,
        // which would make the list grow to 6, 9 and so on.
        if(CheckMarkList.Count <=0)
        {
            SetUpCheckMarkListToFalse();
        }

        LoadText();
        // The sprites are cleared and reloaded on every enable, so a language change made while
        // the book was closed takes effect the next time it opens.
        LoadSprite();
        ArrangeUI(1);
        // The book is placed again on each enable, so it appears wherever the user is looking at
        // that moment.
        SetUpGuidePositionAndRotation();
    }

    private void OnDisable()
    {
        AppSingleton.Instance.RealMenuOpened = false;
        Utility.SetLayerOnAll(ControllerLeft, 0);
        Utility.SetLayerOnAll(ControllerRight, 0);
        // PointerCanvas is only turned off here. Nothing in this class turns it on.
        if (PointerCanvas)
            PointerCanvas.SetActive(false);

        if (FollowingMenu)
        {
            this.FollowingMenu.SetActive(true);
        }

        if (HideWhenMenuOpened)
        {
            this.HideWhenMenuOpened.SetActive(true);
        }
    }


    #region Book UI related
    private void LoadSprite()
    {
        BookPageImages.Clear();
        // Korean is used only when the key exists and equals 1. A missing key or any other value
        // selects the "_En" sprites.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PageCount; i++)
            {
                // The Korean paths are Scenario5Book_1 to Scenario5Book_3. Resources.Load returns
                // null for a missing asset, and the page would then show no sprite.
                BookPageImages.Add(Resources.Load<Sprite>("Scenario5/BookPage/Scenario5Book_" + (i + 1).ToString()));
            }
        }
        else
        {
            for (int i = 0; i < PageCount; i++)
            {
                BookPageImages.Add(Resources.Load<Sprite>("Scenario5/BookPage/Scenario5Book_" + (i + 1).ToString() + "_En"));
            }
        }
    }

    private void LoadText()
    {
        // The text is read as a plain file under the project's data folder through TR, not through
        // Resources.Load.
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        // The list is cleared first because TR's result lines are appended on every enable.
        MSDSText.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("Practice5Book LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                MSDSText.Add(TR.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
        else
        {
            Debug.Log("Practice5Book LoadText Kor");
            TR.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText_En.txt");
            for (int i = 0; i < TR.resultListString.Count; i++)
            {
                MSDSText.Add(TR.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
    }

    /// <summary>
    /// This redraws the state that currentPage already holds. It does not change the page.
    /// </summary>
    public void ArrangeUI(int step)
    {
        Debug.Log("ArrangeUI Step = " + step);

        // Shows the page the counter shows; CloseBookOfIndex resets it to 1, but closing by any
        // other path leaves it unchanged.
        Page.GetComponent<Image>().sprite = BookPageImages[currentPage - 1];
        // For example, on page 2 the label reads "- 2/3 -".
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        ShowCheckMarkOfPage();
        switch (step)
        {
            case 1:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The check mark is shared by all pages, so it shows the tick stored for the current page.
    /// </summary>
    private void ShowCheckMarkOfPage()
    {
        string state = CheckMarkList[currentPage - 1] ? "On" : "Off";
        // The sprite names are built from the state, for example "CheckMarkUI/Btn_CheckOn_normal",
        // with a matching "_over" sprite used for hover.
        CheckMark.transform.Find("MenuBtn").GetComponent<Image>().sprite = Resources.Load<Sprite>("CheckMarkUI/Btn_Check" + state + "_normal");
        // A fresh SpriteState supplies only the highlighted sprite. The other transition sprites
        // stay unset.
        SpriteState st = new SpriteState();
        st.highlightedSprite = Resources.Load<Sprite>("CheckMarkUI/Btn_Check" + state + "_over");
        CheckMark.transform.Find("MenuBtn").GetComponent<Button>().spriteState = st;
    }

    #endregion

    /// <summary>
    /// The book is moved to a point in front of the camera at eye height, facing the same way as
    /// the camera.
    /// </summary>
    private void SetUpGuidePositionAndRotation()
    {
        this.transform.position = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;
        // Replacing y with the camera's height keeps the book level with the eyes even when the
        // user looks up or down.
        this.transform.position = new Vector3(this.transform.position.x, EyeCamera.transform.position.y, this.transform.position.z);
        this.transform.LookAt(this.transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);
        // This replaces the LookAt result with a quaternion built from only the camera rotation's
        // y and w parts, leaving x and z at zero.
        this.transform.rotation = new Quaternion(0, EyeCamera.transform.rotation.y, 0, EyeCamera.transform.rotation.w);
    }

    /// <summary>
    /// This moves one page forward and wraps from the last page back to the first. For example, on
    /// page 2 it shows BookPageImages[2] and sets currentPage to 3; on page 3 it shows index 0 and
    /// sets currentPage to 1.
    /// </summary>
    public void TurnToNextPage()
    {
        if (currentPage >= 1 && currentPage < PageCount)
        {
            Page.GetComponent<Image>().sprite = BookPageImages[currentPage];
            currentPage = currentPage + 1;
        }
        else
        {
            Page.GetComponent<Image>().sprite = BookPageImages[0];
            currentPage = 1;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        ShowCheckMarkOfPage();
        VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("PageFlipping");

        if (numText)
        {
            // numText shows the zero-based index, so page 3 displays "2".
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }

    /// <summary>
    /// For example, on page 3 it shows BookPageImages[1] and sets currentPage to 2. On page 1 it
    /// shows index PageCount - 1 and sets currentPage to 3.
    /// </summary>
    public void TurnToPrevPage()
    {
        // From page 1 it wraps to the last page.
        if (currentPage > 1 && currentPage <= PageCount)
        {
            Page.GetComponent<Image>().sprite = BookPageImages[currentPage - 2];
            currentPage = currentPage - 1;
        }
        else
        {
            Page.GetComponent<Image>().sprite = BookPageImages[PageCount - 1];
            currentPage = PageCount;
        }

        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        ShowCheckMarkOfPage();
        VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("PageFlipping");
        if (numText)
        {
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }

    /// <summary>
    /// This redraws the page and plays the flip sound even when the book is already on page 1.
    /// </summary>
    public void TurnToFirstPage()
    {
        if (currentPage != 1)
        {
            Page.GetComponent<Image>().sprite = BookPageImages[0];
            currentPage = 1;
        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        ShowCheckMarkOfPage();
        VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("PageFlipping");
        if (numText)
        {
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }

    /// <summary>
    /// Resetting currentPage here means the next opening starts on page 1. Deactivating the object
    /// also runs OnDisable, which restores the layers and menus.
    /// </summary>
    public void CloseBookOfIndex(int ScenarioNum)
    {
        AppSingleton.Instance.RealMenuOpened = false;
        currentPage = 1;

        this.transform.gameObject.SetActive(false);
    }


    private void SetUpCheckMarkListToFalse()
    {
        for(int i = 0; i<PageCount; i++)
        {
            CheckMarkList.Add(false);
        }
    }

    /// <summary>
    /// This flips the tick for the current page only, then redraws the shared check mark to match.
    /// </summary>
    public void CheckMarkOnOff()
    {
        if (CheckMarkList[currentPage - 1] == false)
        {
            CheckMarkList[currentPage - 1] = true;
        }
        else if (CheckMarkList[currentPage - 1] == true)
        {
            CheckMarkList[currentPage - 1] = false;
        }
        ShowCheckMarkOfPage();

        VRSceneManager.GetComponent<PracticeScenario5Manager>().PlayUISound("CheckBtnOnOff");
    }

    /// <summary>
    /// The result is true unless some page whose zero-based index appears in the manager's
    /// RightCheckMarkList is left unticked. For example, with RightCheckMarkList {0, 2} and ticks
    /// {true, false, false}, index 2 is unticked and listed, so the result is false. A tick on an
    /// unlisted page does not affect the result.
    /// </summary>
    private void GetResultOfCheckMark()
    {
        Debug.Log("GetResultOfCheckMark");
        AllCheckMarkRight = true;

        for (int i = 0; i < PageCount; i++)
        {
            if (CheckMarkList[i] == false)
            {
                for (int j = 0; j < VRSceneManager.GetComponent<PracticeScenario1Manager>().RightCheckMarkList.Length; j++)
                {
                    if (VRSceneManager.GetComponent<PracticeScenario1Manager>().RightCheckMarkList[j] == i)
                    {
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

        // The manager is told the book has closed only after its AllCheckMarkRight has been
        // updated.
        VRSceneManager.GetComponent<PracticeScenario1Manager>().NitricAcidMSDSBookClosed();
    }

    private void Scenario2MSDSClosed()
    {
        VRSceneManager.GetComponent<PracticeScenario2Manager>().NitricAcidMSDSBookClosed();
    }
}
