/*
 * Slides its RectTransform from a bottom point up to a top point as the LoadingManager's
 * loadingProcess goes from 0 to 5. If the screen height changes after Start, it shows the full
 * loading image, marks loading as complete and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidableMask : MonoBehaviour
{
    public LoadingManager loadManager;
    public GameObject FullLoadImage;
    private RectTransform rectTransform;
    
    private Vector3 farLeft;
    private Vector3 farRight;
    private Vector3 Top;
    private Vector3 Bottom;
    private float valueTimer = 0f;
    private Vector3 startLocalPosition;
    private float yStartResolution;
    private float ratioY = 1f;
    private float diffY;
    
    float timer = 0f;
    float currentProcess = 0f;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        
        Top = rectTransform.position;
        // Top is the starting world position, and Bottom lies one rect height below it.
        Bottom = rectTransform.position - new Vector3(0f, rectTransform.rect.height);

        Debug.Log("Top = " + Top.ToString() + "/Bottom = " + Bottom.ToString());
    }

    public void RecalTopBottom()
    {
        Top = new Vector3((Screen.width / 2), (Screen.height / 2), 0f);
        // Alternative endpoints centred on the screen, with Bottom 220 units below Top.
        Bottom = new Vector3((Screen.width / 2), (Screen.height / 2)-220f, 0f);

        Debug.Log("Top = " + Top.ToString() + "/Bottom = " + Bottom.ToString());
    }

    // Start is called before the first frame update
    void Start()
    {
        startLocalPosition = transform.localPosition;
        yStartResolution = Screen.height;
    }

    void HandleSliderChanged(float value)
    {
       rectTransform.position = Vector2.Lerp(farLeft, farRight, value);
    }

    // Update is called once per frame
    void Update()
    {
        if (Screen.height != yStartResolution)
        {
            FullLoadImage.SetActive(true);
           loadManager.loadingProcess = 5.0f;
           yStartResolution = Screen.height;
           gameObject.SetActive(false);
        }

        Debug.Log("loadingProcess = " + loadManager.loadingProcess);
        // Vector2.Lerp clamps its factor, so a loadingProcess of 2.5 places the mask halfway, and
        // any value above 5 keeps it at Top.
        valueTimer = loadManager.loadingProcess / 5.0f;
            // Lerping as Vector2 sets the world z to 0. The next line then pins the local x to 0,
            // so only the vertical position follows loading.
            rectTransform.position = Vector2.Lerp(Bottom, Top, valueTimer);

            // 고정된 x 위치값 추가
            rectTransform.localPosition = new Vector3(0.0f, rectTransform.localPosition.y, 0.0f);
    }
}
