using TorvaTec.WebHTTP;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// 서버 시간 조회 요청 객체
    /// </summary>
    public class VTServerTimeRequestObject : VTRequestObjectAbstract
    {
        /// <summary>
        /// 서버 시간 요청 메소드
        /// </summary>
        /// <param name="requestEventComponent"></param>
        /// <returns></returns>
        public bool SendServerTimeRequest(IHTTPRequestEvent requestEventComponent)
        {
            // Sends no form data, so this object must be set to GET; as POST it would fail
            // validation.
            return SendRequest(requestEventComponent);
        }
    }//end VTServerTimeRequestObject

} //end namespace
