/*
 * Runs a three-page book panel. Enabling it marks the UI as open on Manager, subscribes KR_EN_Init
 * to the language-change event, loads the page sprites and text for the current language, and
 * shows page one. It also hides HideWhenBookOpne and the content of a lone FHQFrame, and disabling
 * undoes each of these steps. The page buttons move a one-based currentPage that wraps at both
 * ends and update the page label, the optional numText and a page-flip sound through
 * PracticeDefaultManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRC_Study;

public class Scen5BookManager : MonoBehaviour {
    string defaultTextPath;

    List<Sprite> BookPageImages = new List<Sprite>();
    List<string> MSDSText = new List<string>();
    /// <summary>
    /// Must match the number of page sprites loaded, because navigation indexes BookPageImages up
    /// to PageCount - 1.
    /// </summary>
    const int PageCount = 3;

    //페이지 넘기기 위해 받아옴
    public GameObject Page;
    public GameObject Description; // 자식 밑에 숨긴 DescriptionText 오브젝트 가져옴

    public GameObject numText;
    public GameObject PageNum;
    public GameObject Framegroup;
    /// <summary>
    /// A one-based page number that CloseBookOfIndex resets to 1.
    /// </summary>
    int currentPage = 1;
    public GameObject HideWhenBookOpne;

    void OnEnable()
    {
        Manager.Instance.UI_IsOpen = true;
        TopMenuGUIManager.Instance.Kr_En_Init_event += KR_EN_Init;
        LoadText();
        LoadSprite();
        ArrangeUI();


        FHQFrame[] result = Framegroup.GetComponentsInChildren<FHQFrame>();
        // Acts only when exactly one FHQFrame is found under Framegroup; finding none or several
        // leaves the frames untouched.
        if(result.Length == 1)
        {
            result[0].ContentIsActive(false);
        }
        HideWhenBookOpne.SetActive(false);
    }
    public void KR_EN_Init()
    {
        LoadText();
        LoadSprite();
        ArrangeUI();
    }
    void OnDisable()
    {
        Manager.Instance.UI_IsOpen = false;
        // Guarded so that disabling still works when the TopMenuGUIManager instance is gone.
        if (TopMenuGUIManager.Instance != null)
        {
            TopMenuGUIManager.Instance.Kr_En_Init_event -= KR_EN_Init;
        }
        FHQFrame[] result = Framegroup.GetComponentsInChildren<FHQFrame>();
        if (result.Length == 1)
        {
            result[0].ContentIsActive(true);
        }
        HideWhenBookOpne.SetActive(true);
    }

    void LoadSprite()
    {
        BookPageImages.Clear();
        // Only a stored isKorean value of 1 picks the Korean pages; otherwise, including when the
        // key is missing, the _En sprites load.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            for (int i = 0; i < PageCount; i++)
            {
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

    void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        // Clearing first makes a language switch replace the lines rather than append them.
        MSDSText.Clear();
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            Debug.Log("Practice5Book LoadText Kor");
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                MSDSText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }
        }
        else
        {
            Debug.Log("Practice5Book LoadText Kor");
            PC_Reader.Instance.ReadFile(defaultTextPath + "Scenario1/Practice/Practice1MSDSText_En.txt");
            for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
            {
                MSDSText.Add(PC_Reader.Instance.resultListString[i]);
                Debug.Log("MSDSText " + i + " = " + MSDSText[i]);
            }

        }
    }

    public void ArrangeUI()
    {
        // Always shows the first page sprite, while the label uses currentPage, which is 1 after
        // CloseBookOfIndex.
        Page.GetComponent<Image>().sprite = BookPageImages[0];
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
    }

    public void TurnToNextPage()
    {
        // Wraps forward: page 1 shows BookPageImages[1] and becomes page 2, and page 3 returns to
        // page 1.
        if (currentPage >= 1 && currentPage < PageCount)
        {
            Page.GetComponent<Image>().sprite = BookPageImages[currentPage];
            currentPage++;
        }
        else
        {
            Page.GetComponent<Image>().sprite = BookPageImages[0];
            currentPage = 1;
        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        PracticeDefaultManager.Instance.PlayUISound("PageFlipping");
        if (numText)
        {
            // numText shows the zero-based index, for example 0 on page 1.
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }

    public void TurnToPrevPage()
    {

        // Wraps backward: page 2 shows BookPageImages[0] and becomes page 1, and page 1 jumps to
        // page 3.
        if (currentPage > 1 && currentPage <= PageCount)
        {
            Page.GetComponent<Image>().sprite = BookPageImages[currentPage - 2];
            currentPage--;
        }
        else
        {
            Page.GetComponent<Image>().sprite = BookPageImages[PageCount - 1];
            currentPage = PageCount;
        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        PracticeDefaultManager.Instance.PlayUISound("PageFlipping");
        if (numText)
        {
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }
    public void TurnToFirstPage()
    {
        // The sprite changes only when the book is not already on page 1, but the label and the
        // sound update either way.
        if (currentPage != 1)
        {
            Page.GetComponent<Image>().sprite = BookPageImages[ 0];
            currentPage = 1;

        }
        PageNum.GetComponent<Text>().text = "- " + currentPage.ToString() + "/" + PageCount.ToString() + " -";
        PracticeDefaultManager.Instance.PlayUISound("PageFlipping");
        if (numText)
        {
            numText.GetComponent<Text>().text = (currentPage - 1).ToString();
        }
    }

    public void CloseBookOfIndex()
    {
        // Resets to page 1 before deactivating, and deactivating runs OnDisable.
        currentPage = 1;
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the layer on obj and on every descendant, depth-first; a null obj is ignored.
    /// </summary>
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }
        obj.layer = newLayer;
        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
