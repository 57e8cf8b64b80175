/*
 * Confirmation panel shown after login. It requests the logged-in user's profile from the server,
 * greets the user by name and shows the last login time. Its view button hands control to
 * LoginAPIManager.StartContent. Responses arrive through the IHTTPRequestEvent callbacks, which
 * overwrite the stored result and refresh the texts.
 */
using UnityEngine;
using UnityEngine.UI;

using TorvaTec.WebHTTP;
using TorvaTec.VTModule;

public class VTConfirm : MonoBehaviour, IHTTPRequestEvent
{
    [SerializeField]
    private Text m_greetingText;

    [SerializeField]
    private Text m_debugText;

    VTJsonMemberResult m_outData;

    // Use this for initialization
    void Start()
    {

    }

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void InitVTConfirm()
    {
        m_debugText.text = "연동 중입니다...";

        // These placeholders stay visible until a successful response replaces them.
        m_outData.memberInfo.memberNm = "???";
        m_outData.memberInfo.memberPhone = "???";
        m_outData.memberInfo.memberEmail = "???";
        m_outData.memberInfo.statusNm = "???";
        m_outData.memberInfo.memberFgNm = "???";
        m_outData.memberInfo.lastLogin = "???";
        m_outData.message = "???";
        m_outData.result = string.Empty;


        // Member flags "Q" and "I" both request the member view. Any other flag, including an
        // empty one, requests the admin view with the same member ID.
        if (LoginAPIManager.instance.MemberFg == "Q")
        {
            m_debugText.text = "Request Member View...";
            VTRequestObjectManager.instance.SendMemberInfoViewRequest(LoginAPIManager.instance.MemberId, this);
        }
        else if (LoginAPIManager.instance.MemberFg == "I")
        {
            m_debugText.text = "Request Member View...";
            VTRequestObjectManager.instance.SendMemberInfoViewRequest(LoginAPIManager.instance.MemberId, this);
        }
        else
        {
            m_debugText.text = "Request Admin View...";
            VTRequestObjectManager.instance.SendAdminInfoViewRequest(LoginAPIManager.instance.MemberId, this);
        }

        // Runs right after the request is sent, so the greeting shows the placeholder name until
        // the response arrives.
        updateViewInfo();
    }



    public void OnClickViewButton()
    {
        // Hides both panels, resets training data and loads the home menu scene.
        LoginAPIManager.instance.StartContent();
    }

    public void OnHTTPRequestSuccess(WebHTTPResponse response)
    {
        
        Debug.Log(response.ResultMessage);
        m_outData = JsonUtility.FromJson<VTJsonMemberResult>(response.DataAsString);
        Debug.Log("< View Result : " + m_outData.result + ", Member Name : " + m_outData.memberInfo.memberNm + ", MemberFgName : " + m_outData.memberInfo.memberFgNm + ", Member Status : " + m_outData.memberInfo.statusNm + ", Member Last Login : " + m_outData.memberInfo.lastLogin);

        if (m_outData.result == "SUCCESS")
        {
            // On a result other than "SUCCESS" the greeting keeps its previous text, and the
            // server's message is shown instead.
            updateViewInfo();

            m_debugText.text = "마지막 접속일 : " + m_outData.memberInfo.lastLogin;
        }
        else
        {
            m_debugText.text = m_outData.message;
        }
    }

    public void OnHTTPRequestFail(WebHTTPResponse response)
    {
        
        Debug.LogWarning(response.ResultMessage);
        m_debugText.text = "View Request Error!";
    }

    private void updateViewInfo()
    {
        m_greetingText.text = m_outData.memberInfo.memberNm + "님, 환영합니다!";
    }

}
