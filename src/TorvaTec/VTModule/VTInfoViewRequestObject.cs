using System.Collections.Generic;

using TorvaTec.WebHTTP;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Member or admin info view request object; the URL and name set on it tell which.
    /// </summary>
    public class VTInfoViewRequestObject : VTRequestObjectAbstract
    {
        /// <summary>
        /// Info view request method
        /// </summary>
        /// <param name="member_id"> Member ID </param>
        /// <param name="requestEventComponent"> Request handler </param>
        /// <returns></returns>
        public bool SendInfoViewRequest(string member_id, IHTTPRequestEvent requestEventComponent)
        {
            Dictionary<string, string> temppostdata = new Dictionary<string, string>();
            temppostdata.Add("memberId", member_id);

            return SendRequest(requestEventComponent, temppostdata);
        }

    } //end VTInfoViewRequestObject

} //end namespace
