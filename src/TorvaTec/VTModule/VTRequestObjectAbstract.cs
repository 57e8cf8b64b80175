using System.Collections.Generic;

using TorvaTec.WebHTTP;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// 요청 객체 기반 추상 클래스
    /// </summary>
    public abstract class VTRequestObjectAbstract : UnityEngine.MonoBehaviour
    {
        #region ▣ [ Editor Input Member ] ==================================

        /// <summary>
        /// Request 메소드
        /// </summary>
        [UnityEngine.SerializeField]
        protected HTTPRequestMethod m_requestMethod;

        /// <summary>
        /// Coroutine Time out 시간(초)
        /// </summary>
        [UnityEngine.SerializeField]
        protected float m_timeOut;

        #endregion

        #region ▣ [ Protected Member ] ==================================


        /// <summary>
        /// Request URL 주소
        /// </summary>
        [UnityEngine.SerializeField]
        protected string m_URL = string.Empty;

        /// <summary>
        /// Request 명
        /// </summary>
        [UnityEngine.SerializeField]
        protected string m_requestName = string.Empty;

        #endregion

        #region ▣ [ Protected Method ] ==================================

        /// <summary>
        /// URL, Method, Name, Time Out 으로 조립된 HTTP Request 객체를 생성합니다.
        /// </summary>
        /// <param name="requestEventComponent">HTTP Request 이벤트 처리 담당 객체</param>
        /// <param name="postData">POST 데이터</param>
        /// <returns></returns>
        protected bool SendRequest(IHTTPRequestEvent requestEventComponent, Dictionary<string, string> postData = null)
        {
            // A new request object per call; whether it is sent is decided downstream by
            // validation and by a duplicate name check.
            WebHTTPRequest temprequest = new WebHTTPRequest(m_URL, m_requestMethod, m_requestName, m_timeOut, requestEventComponent, postData);
            // False when POST data is missing or a request with the same name is still pending.
            return temprequest.SendRequest();
        }

        #endregion

    } //end VTRequestObjectAbstract

} //end namespace
