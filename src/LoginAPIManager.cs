/*
 * Coordinates the login flow across scenes. It switches between the login and confirm panels and
 * keeps the user data returned by the login response. On StartContent it resets training
 * statistics and loads the home menu scene. VTLogin, VTConfirm and VTTrainingData reach it through
 * the static instance property, reading the stored IDs and forwarding interaction counts and the
 * training end.
 */
using UnityEngine;
using UnityEngine.UI;

using TorvaTec.WebHTTP;
using TorvaTec.VTModule;

public sealed class LoginAPIManager : MonoBehaviour
{

    [SerializeField]
    private VTLogin m_login;

    [SerializeField]
    private VTConfirm m_confirm;   

    [SerializeField]
    private VTTrainingData m_trainingData;

    [SerializeField]
    private int maxInteraction;

    private static LoginAPIManager m_instance;

    /// <summary>
    /// Looked up once with FindObjectOfType and then cached. Unity's null check also triggers a new
    /// lookup after the cached object is destroyed.
    /// </summary>
    public static LoginAPIManager instance { get { if (!m_instance) { m_instance = FindObjectOfType(typeof(LoginAPIManager)) as LoginAPIManager; } return m_instance; } }

    private string m_memberId = string.Empty;

    private string m_memberFg = string.Empty;

    private string m_lectureId = string.Empty;

    private string m_accessInfo = string.Empty;

    private string m_contentsId = string.Empty;

    public GameObject m_Camera;

    public int MaxInteraction { get { return maxInteraction; } }

    public string MemberId { get { return m_memberId; } }

    public string MemberFg { get { return m_memberFg; } }

    public string LectureId { get { return m_lectureId; } }

    public string AccessInfo { get { return m_accessInfo; } }

    public string ContentsId { get { return m_contentsId; } }


    // Use this for initialization
    void Start()
    {
        ChangeToVTLogin();
    }

    public void Awake()
    {
        // Kept across scene loads so the stored user data survives the switch to the home menu.
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeToVTLogin()
    {
        m_login.InitVTLogin();
        m_login.gameObject.SetActive(true);

        m_confirm.gameObject.SetActive(false);
    }

    public void ChangeToVTConfirm()
    {
        m_confirm.InitVTConfirm();
        m_login.gameObject.SetActive(false);


        m_confirm.gameObject.SetActive(true);
    }

    public void StartContent()
    {
        m_login.gameObject.SetActive(false);
        // Training data is reset before the scene change, and the reset also requests the start
        // time from the server.
        m_confirm.gameObject.SetActive(false);
        // 통계 데이터를 위한 변수 초기화
        m_trainingData.InitVTTrainingData();


        m_Camera.SetActive(false);
        UnityEngine.SceneManagement.SceneManager.LoadScene("HomeMenu_PC");

    }

    public void SetUserInfo(string id, string fg, string lid, string aid, string cid)
    {
        // Called by VTLogin after a successful login; VTConfirm and VTTrainingData later read
        // these values.
        m_memberId = id;
        m_memberFg = fg;
        m_lectureId = lid;
        m_accessInfo = aid;
        m_contentsId = cid;
    }

    public void ActiveObject(int index)
    {
        m_trainingData.AddObjInteraction(index);
    }

    public void EndTraining()
    {
        m_trainingData.EndTraining();
    }

    public string itos(int a)
    {
        string result = string.Empty;
        // Prefixes two zeros below 10 and one zero otherwise: 7 gives "007", 42 gives "042".
        if (a<10)
        {
            result = "00" + a.ToString();
        }
        else
        {
            result = "0" + a.ToString();
        }

        return result;
    }
}
