/*
 * Runs the top button bar: exit, fullscreen, language, sound, map and help. Start indexes child
 * Buttons by GameObject name, then Init picks the fullscreen and language buttons, disables some
 * buttons in the main menu and sets their icons. Each toggle button uses four sprites loaded once
 * from Resources paths: indices 0 and 1 are normal and highlight for one state, 2 and 3 for the
 * other. Update handles Alt+Enter and re-syncs the fullscreen icon every frame. KR_EN_Key flips
 * the language preference kept in PlayerPrefs "isKorean" and notifies listeners through
 * Kr_En_Init_event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopMenuGUIManager : MonoBehaviour
{
    /// <summary>
    /// Shown by ActiveButton.
    /// </summary>
    public FHTIPFrame AlertFrame;

    public Button SoundOnOffBtn;

    /// <summary>
    /// Both are taken from TopBtns in Init, which Start runs before the first Update reads
    /// FullScreenBtn.
    /// </summary>
    private Button FullScreenBtn;
    private Button KR_EN_Btn;
    
    /// <summary>
    /// Each path list needs at least four entries, because the icon code indexes sprites 0 to 3.
    /// </summary>
    public List<string> SoundOnOffPath;
    public List<string> FullScreenOnOffPath;
    public List<string> KR_EN_Path;

    /// <summary>
    /// Keyed by GameObject name; Dictionary.Add throws on a repeated key, so child button names
    /// must be unique and SetDictionary can run only once.
    /// </summary>
    public Dictionary<string, Button> TopBtns = new Dictionary<string, Button>();
    private List<Sprite> SoundOnOffSprites = new List<Sprite>();
    private List<Sprite> FullScreenOnOffSprites = new List<Sprite>();
    private List<Sprite> KR_EN_Sprites = new List<Sprite>();

    private bool isTopMenuOpend;
    public bool IsTopMenuOpend
    {
        get { return isTopMenuOpend; }
        // Outside the main menu the new value is also passed to SetCursorLocked; in MAIN only the
        // flag changes.
        set
        {
            isTopMenuOpend = value;
            if (LevelManager.Instance.level != Level.MAIN)
                PC_CharacterManager.Instance.SetCursorLocked(value);
        }
    }

    private static TopMenuGUIManager _instance;
    public static TopMenuGUIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                var target = GameObject.Find("TopButtonGroup");
                _instance = target.GetComponent<TopMenuGUIManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Raised by KR_EN_Key in THEORY, TUTO and TRAINING; in MAIN only the preference and
    /// GUIManager_PC.Language change.
    /// </summary>
    public delegate void Kr_En_Init();
    public event Kr_En_Init Kr_En_Init_event;

    /// <summary>
    /// Whether an Alt key is held.
    /// </summary>
    private bool IsAltKey;
    /// <summary>
    /// A latch set when Alt+Enter fires and cleared on Enter release, so holding Enter toggles
    /// fullscreen only once.
    /// </summary>
    private bool IsActiveFullscreen; //토글 방식으로 만들어줌

    private void Update()
    {
        // Alt is tracked from its down and up events, so the flag stays set across frames while
        // either Alt key is held.
        if (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt))
        {
            IsAltKey = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftAlt) || Input.GetKeyUp(KeyCode.RightAlt))
        {
            IsAltKey = false;
        }
        if (Input.GetKeyDown(KeyCode.Return) && IsAltKey && !IsActiveFullscreen)
        {
            IsActiveFullscreen = true;
            // Invoke calls the method by name after 0.1 s, so renaming FullscreenButton breaks
            // this without a compile error.
            Invoke("FullscreenButton", 0.1f);
            Debug.Log("BUTTON");
        }
        if (Input.GetKeyUp(KeyCode.Return))
        {
            IsActiveFullscreen = false;
        }

        // Runs every frame, so the icon follows fullscreen changes made by any means, not only by
        // this bar.
        Init_FullScreenUpdate();
    }

    public void Start()
    {
        SetDictionary();
        Init();
    }

    public void SetDictionary()
    {
        var _children = transform.GetComponentsInChildren<Button>();
        for (int i = 0; i < _children.Length; i++)
        {
            TopBtns.Add(_children[i].gameObject.name, _children[i]);
        }
    }

    public void Init()
    {
        // These keys must exist among the child button names, or the indexer throws; "Option
        // Button" serves as the language button.
        FullScreenBtn = TopBtns["Full Button"];
        KR_EN_Btn = TopBtns["Option Button"];
        switch (LevelManager.Instance.level)
        {
            // The main menu disables and untags Home, LoadMap and Help and gives Exit the CLOSE
            // alert; other levels keep the buttons as authored.
            case Level.MAIN:
                TopBtns["Home Button"].interactable = false;
                TopBtns["Home Button"].tag = "Untagged";
                TopBtns["LoadMap Button"].interactable = false;
                TopBtns["LoadMap Button"].tag = "Untagged";
                TopBtns["Exit Button"].GetComponent<AlertButton>().SetAlertButton(TopButtonFunc.CLOSE);
                TopBtns["Help Button"].interactable = false;
                TopBtns["Help Button"].tag = "Untagged";
                break;

            case Level.THEORY:
                break;
            case Level.TUTO:
                break;
            case Level.TRAINING:
                break;
        }
        Init_FullScreeenButton();
        Init_KR_EN_Button();
    }

    public void Init_FullScreeenButton()
    {
        // An empty sprite list means "not loaded yet", so Resources.Load runs only on the first
        // call.
        if (FullScreenOnOffSprites.Count == 0)
        {
            for (int i = 0; i < FullScreenOnOffPath.Count; i++)
            {
                FullScreenOnOffSprites.Add(Resources.Load<Sprite>(FullScreenOnOffPath[i]));
            }
        }
        // Fullscreen shows sprites 0 and 1 (normal and highlight); windowed shows 2 and 3.
        if (Screen.fullScreen)
        {
            FullScreenBtn.image.sprite = FullScreenOnOffSprites[0];
            var high = FullScreenOnOffSprites[1];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            FullScreenBtn.spriteState = sp;
        }
        else
        {
            FullScreenBtn.image.sprite = FullScreenOnOffSprites[2];
            var high = FullScreenOnOffSprites[3];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            FullScreenBtn.spriteState = sp;
        }
    }
    /// <summary>
    /// Same logic as Init_FullScreeenButton; Update calls this one every frame.
    /// </summary>
    public void Init_FullScreenUpdate()
    {
        if (FullScreenOnOffSprites.Count == 0)
        {
            for (int i = 0; i < FullScreenOnOffPath.Count; i++)
            {
                FullScreenOnOffSprites.Add(Resources.Load<Sprite>(FullScreenOnOffPath[i]));
            }
        }
        if (Screen.fullScreen)
        {
            FullScreenBtn.image.sprite = FullScreenOnOffSprites[0];
            var high = FullScreenOnOffSprites[1];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            FullScreenBtn.spriteState = sp;
        }
        else
        {
            FullScreenBtn.image.sprite = FullScreenOnOffSprites[2];
            var high = FullScreenOnOffSprites[3];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            FullScreenBtn.spriteState = sp;
        }
    }
    public void Init_KR_EN_Button()
    {
        if (KR_EN_Sprites.Count == 0)
        {
            for (int i = 0; i < KR_EN_Path.Count; i++)
            {
                KR_EN_Sprites.Add(Resources.Load<Sprite>(KR_EN_Path[i]));
            }
        }
        // With no "isKorean" key neither branch runs, and the button keeps its authored sprite.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            KR_EN_Btn.image.sprite = KR_EN_Sprites[0];
            var high = KR_EN_Sprites[1];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            KR_EN_Btn.spriteState = sp;
        }
        else if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 0)
        {
            KR_EN_Btn.image.sprite = KR_EN_Sprites[2];
            var high = KR_EN_Sprites[3];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            KR_EN_Btn.spriteState = sp;
        }
    }

    public void CloseBtn()
    {
        // Application.Quit has no effect when running in the Unity editor.
        Application.Quit();
    }
    public void ActiveButton()
    {
        AlertFrame.SetActive(true);
    }
    public void SoundOnOffButton()
    {
        if (SoundOnOffSprites.Count == 0)
        {
            for (int i = 0; i < SoundOnOffPath.Count; i++)
            {
                SoundOnOffSprites.Add(Resources.Load<Sprite>(SoundOnOffPath[i]));
            }
        }
        // Only a volume of exactly 0 counts as muted: 0 becomes 1, and any other value, such as
        // 0.5, becomes 0.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            SoundOnOffBtn.image.sprite = SoundOnOffSprites[0];
            var high = SoundOnOffSprites[1];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            SoundOnOffBtn.spriteState = sp;
        }
        else
        {
            AudioListener.volume = 0;
            SoundOnOffBtn.image.sprite = SoundOnOffSprites[2];
            var high = SoundOnOffSprites[3];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            SoundOnOffBtn.spriteState = sp;
        }
    }
    public void KR_EN_Key()
    {
        if (KR_EN_Sprites.Count == 0)
        {
            for (int i = 0; i < KR_EN_Path.Count; i++)
            {
                KR_EN_Sprites.Add(Resources.Load<Sprite>(KR_EN_Path[i]));
            }
        }
        
        // MAIN flips the preference and sets GUIManager_PC.Language. THEORY flips it, refreshes
        // the study room and raises the event. TUTO and TRAINING don't touch the preference here;
        // they call Init_Language and raise the event.
        switch (LevelManager.Instance.level)
        {
            case Level.MAIN:
                // A missing key counts as English, so the first press switches to Korean.
                if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
                {
                    PlayerPrefs.SetInt("isKorean", 0);
                    GUIManager_PC.Instance.Language = Language.En;
                }
                else
                {
                    PlayerPrefs.SetInt("isKorean", 1);
                    GUIManager_PC.Instance.Language = Language.Kor;
                }
                break;
            case Level.THEORY:
                if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
                {
                    PlayerPrefs.SetInt("isKorean", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("isKorean", 1);
                }
                StudyRoomSceneManager_PC.Instance.ChangeLanguage();
                if (Kr_En_Init_event != null)
                {
                    Kr_En_Init_event();
                }
                break;
            case Level.TUTO:
                GUIManager_PC.Instance.Init_Language();
                if (Kr_En_Init_event != null)
                {
                    Kr_En_Init_event();
                }
                break;
            case Level.TRAINING:
                GUIManager_PC.Instance.Init_Language();
                if (Kr_En_Init_event != null)
                {
                    Kr_En_Init_event();
                }
                break;
        }
        // The icon is read back from the preference after the level branch, so it matches whatever
        // value that branch left.
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            KR_EN_Btn.image.sprite = KR_EN_Sprites[0];
            var high = KR_EN_Sprites[1];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            KR_EN_Btn.spriteState = sp;
        }
        else if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 0)
        {
            KR_EN_Btn.image.sprite = KR_EN_Sprites[2];
            var high = KR_EN_Sprites[3];
            var sp = new SpriteState()
            {
                highlightedSprite = high
            };
            KR_EN_Btn.spriteState = sp;
        }
    }
    public void LoadMapButton()
    {
        // Setting the flag first lets the setter handle the cursor before the main menu opens and
        // the time scale is checked.
        IsTopMenuOpend = true;
        MainMenuManager_PC.Instance.SetMainMenu(LevelManager.Instance.level);
        Manager.Instance.CheckTimeScale();
    }
    public void FullscreenButton()
    {
        if (Screen.fullScreen)
        {
            Screen.fullScreen = false;
        }
        else
        {
            Screen.fullScreen = true;
            // When switching on, the current width and height are reapplied with fullscreen true.
            Screen.SetResolution(Screen.width, Screen.height, true);
        }
        // The icon is refreshed right away, even though Update would also correct it on the next
        // frame.
        Init_FullScreeenButton();
    }
    public void HelpButton()
    {
        // TopInfomationManager.OnCloseButton clears this flag again when the help panel closes.
        IsTopMenuOpend = true;
        TopInfomationManager.Instance.SetActive(true);
        Manager.Instance.CheckTimeScale();
    }
}
