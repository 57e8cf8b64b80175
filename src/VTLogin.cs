/*
 * Login panel that sends the access code, ID and password along with the configured contents ID.
 * On a successful response it hands the returned user data to LoginAPIManager and switches to the
 * confirm panel. Any other result shows the server's message, and a request failure shows an error
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

using TorvaTec.WebHTTP;
using TorvaTec.VTModule;

public class VTLogin : MonoBehaviour, IHTTPRequestEvent
{
    private enum EMemberType
    {
        MEMBER_VALUE = 0,
        ADMIN_VALUE
    }

    int m_memberDropdown = 0;

    [SerializeField]
    private string m_contentsID;

    [SerializeField]
    private InputField m_accessCodeField;

    [SerializeField]
    private InputField m_idField;

    [SerializeField]
    private InputField m_passwordField;

    [SerializeField]
    private Text m_debugText;

    VTJsonLoginResult m_outData;

    // Use this for initialization
    void Start()
    {

    }

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void InitVTLogin()
    {
        // Clears the inputs and the previous result each time the panel is shown.
        m_debugText.text = string.Empty;
        m_memberDropdown = 0;
        m_accessCodeField.text = string.Empty;
        m_idField.text = string.Empty;
        m_passwordField.text = string.Empty;
        m_outData.memberFg = string.Empty;
        m_outData.memberId = string.Empty;
        m_outData.result = string.Empty;
    }
    

    public void OnClickLoginButton()
    {
        // The request reports back to this object through the IHTTPRequestEvent callbacks below.
        VTRequestObjectManager.instance.SendMemberLoginRequest(m_contentsID, m_accessCodeField.text, m_idField.text, m_passwordField.text, this);
    }

    public void OnHTTPRequestSuccess(WebHTTPResponse response)
    {
        
        Debug.Log(response.ResultMessage);
        // The parsed result replaces the whole stored result.
        m_outData = JsonUtility.FromJson<VTJsonLoginResult>(response.DataAsString);
        Debug.Log("< Login Result > : " + m_outData.result + ", Member ID : " + m_outData.memberId + ", Member Fg : " + m_outData.memberFg + ", Lecture ID : " + m_outData.lectureId + ", Access Info : " + m_outData.accessInfo);
        if (m_outData.result == "SUCCESS")
        {
            // The user data must be stored before switching panels, because VTConfirm's init reads
            // the member flag and ID to choose and send its request.
            LoginAPIManager.instance.SetUserInfo(m_outData.memberId, m_outData.memberFg, m_outData.lectureId, m_outData.accessInfo, m_contentsID);

            LoginAPIManager.instance.ChangeToVTConfirm();
            m_debugText.text = "로그인 성공!";
        }
        else
        {
            m_debugText.text = m_outData.message;
        }
    }

    public void OnHTTPRequestFail(WebHTTPResponse response)
    {
        
        Debug.LogWarning(response.ResultMessage);
        m_debugText.text = "Login Request Error!";
    }


    
}
