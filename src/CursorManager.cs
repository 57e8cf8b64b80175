/*
 * Shows or hides the on-screen cursor image and two spinning pause rings, swaps the hardware
 * cursor texture, and recolors the rings for three lock states. Start subscribes SetActive to
 * Manager.Instance.UIOpenEvent, so opening a UI hides the cursor image and stops the rings, and
 * closing it shows the image and restarts them. IsCusorChange tracks whether the custom texture is
 * set, so SetCursorImage and DefaultCursorImage call Cursor.SetCursor only on a real change. Every
 * scene load resets to the system cursor.
 */
using DigitalRuby.LightningBolt;
using UnityEngine;
using UnityEngine.UI;

public class CursorManager : MonoBehaviour
{
    [SerializeField]
    Transform CursorImage;
    public Image pauseRing1; //등속시계
    public Image pauseRing2; //등속시계
    public Sprite DefaultGazer;
    public Sprite GreenGazer;
    public Sprite RedGazer;


    [SerializeField]
    Texture2D Cursortexture;

    /// <summary>
    /// Cached after the first lookup; the getter finds the component on the "[GameManager]" object
    /// the first time Instance is read.
    /// </summary>
    private static CursorManager _instance;
    public static CursorManager Instance
    {
        get
        {
            if (_instance == null)
            {
                var target = GameObject.Find("[GameManager]");
                _instance = target.GetComponent<CursorManager>();
            }
            return _instance;
        }
    }

    
    /// <summary>
    /// True while Cursortexture is the active hardware cursor; both cursor methods read and flip
    /// it, so repeated calls do nothing.
    /// </summary>
    protected bool IsCusorChange;
    private bool IsActive;

    // Use this for initialization
    void Start()
    {
        // In TRAINING or TUTO levels the serialized image is replaced by the first child of
        // "FirstPersonUI"; in other levels the inspector value stays.
        if (LevelManager.Instance.IsTraining())
            CursorImage = GameObject.Find("FirstPersonUI").transform.GetChild(0) ? GameObject.Find("FirstPersonUI").transform.GetChild(0) : null;
        // 게임 매니저가 이벤트를 제공하므로 추가해준다.
        Manager.Instance.UIOpenEvent += SetActive;
    }

    /// <summary>
    /// The parameter means "a UI is open": true hides the cursor image and leaves the rings still,
    /// false shows it and starts both rings turning without end.
    /// </summary>
    public void SetActive(bool IsActive)
    {
        // Returning here skips the tween code as well, so the rings keep whatever rotation state
        // they already had.
        if (CursorImage == null)
        {
            Debug.LogError("CursorImage is Null");
            return;
        }

        CursorImage.gameObject.SetActive(!IsActive);
        // The rings' endless tweens stop here and start again below, so they never stack.
        LeanTween.cancel(pauseRing1.gameObject);
        LeanTween.cancel(pauseRing2.gameObject);
        if (!IsActive)
        {
            // The two rings turn opposite ways at different periods (12 s and 22 s per turn).
            LeanTween.rotateAroundLocal(pauseRing1.gameObject, Vector3.forward, 360, 12.0f).setRepeat(-1);
            LeanTween.rotateAroundLocal(pauseRing2.gameObject, Vector3.forward, -360, 22.0f).setRepeat(-1);
        }
    }

    public virtual void SetCursorImage()
    {
        if (!IsCusorChange)
        {
            // 커서에 이미지를 지정한다.
            Cursor.SetCursor(Cursortexture, Vector2.zero, CursorMode.Auto);
            IsCusorChange = true;
        }
    }

    public virtual void DefaultCursorImage()
    {
        if (IsCusorChange)
        {
            // 다시 기본 커서로 바꾼다.
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            IsCusorChange = false;
        }
    }
    public void LockOn()
    {
        // Only ring 1 is checked because all three Lock methods always set both rings to the same
        // sprite together.
        if (pauseRing1.sprite != GreenGazer)
        {
            pauseRing1.sprite = GreenGazer;
            pauseRing2.sprite = GreenGazer;
        }
    }
    public void LockNo()
    {
        if (pauseRing1.sprite != RedGazer)
        {
            pauseRing1.sprite = RedGazer;
            pauseRing2.sprite = RedGazer;
        }
    }

    public void LockOff()
    {
        if (pauseRing1.sprite != DefaultGazer)
        {
            pauseRing1.sprite = DefaultGazer;
            pauseRing2.sprite = DefaultGazer;
        }
    }
    /// <summary>
    /// Unity calls this after each scene load, so a custom cursor set in one scene doesn't carry
    /// into the next.
    /// </summary>
    protected void OnLevelWasLoaded(int level)
    {
        DefaultCursorImage();
    }
}
