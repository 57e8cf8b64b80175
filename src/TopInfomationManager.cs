/*
 * A help panel that shows an information image in Korean or English. OnEnable subscribes Init to
 * TopMenuGUIManager's language event and loads the image at once; OnDisable unsubscribes, so only
 * a visible panel reacts to language changes. HelpButton in TopMenuGUIManager opens it, and
 * OnCloseButton clears the top-menu flag, resumes time, relocks the cursor and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopInfomationManager : MonoBehaviour 
{
    private static TopInfomationManager _instance;
    public static TopInfomationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // transform.Find also reaches inactive children, so Instance can be resolved while
                // the panel is hidden.
                var target = GameObject.Find("FrameGroup").transform.Find("InfomationPanel").gameObject;
                _instance = target.GetComponent<TopInfomationManager>();
            }
            return _instance;
        }
    }

    public Image image;

    protected void OnEnable()
    {
        TopMenuGUIManager.Instance.Kr_En_Init_event += Init;
        Init();
    }
    protected void OnDisable()
    {
        TopMenuGUIManager.Instance.Kr_En_Init_event -= Init;
    }

    /// <summary>
    /// 이미지 로드, 언어 변경시 이미지 변경
    /// </summary>
    protected virtual void Init()
    {
        LoadSprite();
    }
    /// <summary>
    /// The image is Korean only when "isKorean" exists and equals 1; a missing key gives the
    /// English sprite.
    /// </summary>
    protected virtual void LoadSprite()
    {
        //한글
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
            image.sprite = Resources.Load<Sprite>("Tutorial_PC/PC_Info");
        else
            image.sprite = Resources.Load<Sprite>("Tutorial_PC/PC_Info_En");
    }

    /// <summary>
    /// 내부 닫기버튼에서 사용
    /// </summary>
    public virtual void OnCloseButton()
    {
        // The setter runs first and, outside the main menu, passes false to SetCursorLocked before
        // the parameterless SetCursorLocked call below.
        TopMenuGUIManager.Instance.IsTopMenuOpend = false;
        Manager.Instance.StartTime();
        PC_CharacterManager.Instance.SetCursorLocked();
        SetActive(false);
    }
    /// <summary>
    /// 외부에서 꺼졌는지 확인하고 싶을 때 사용
    /// </summary>
    /// <param name="IsActive"></param>
    public virtual void SetActive(bool IsActive)
    {
        this.gameObject.SetActive(IsActive);
    }
}
