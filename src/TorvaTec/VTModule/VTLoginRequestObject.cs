using System.Collections.Generic;

using TorvaTec.WebHTTP;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// 로그인 요청 객체
    /// 서버에 Login 요청 정보를 반영합니다.
    /// </summary>
    public class VTLoginRequestObject : VTRequestObjectAbstract
    {

        /// <summary>
        /// 로그인 요청 메소드
        /// </summary>
        /// <param name="login_id"> 아이디 </param>
        /// <param name="login_pw"> 비밀번호 </param>
        /// <param name="requestEventComponent"> 요청 처리 객체 </param>
        /// <returns></returns>
        public bool SendLoginRequest(string login_contentsID,string login_accessCode,string login_id, string login_pw, IHTTPRequestEvent requestEventComponent)
        {
            Dictionary<string, string> temppostdata = new Dictionary<string, string>();
            temppostdata.Add("contentsId", login_contentsID);
            temppostdata.Add("accessCode", login_accessCode);
            temppostdata.Add("loginId", login_id);
            temppostdata.Add("loginPwd", login_pw);

            // The password is left out of this log line.
            UnityEngine.Debug.Log(login_contentsID + ", " + login_accessCode + ", " + login_id);
            // The four fields are always sent, even when null or empty.
            return SendRequest(requestEventComponent, temppostdata);
        }

    } //end VTLoginRequestObject

} //end namespace
