using System.Collections.Generic;

using TorvaTec.WebHTTP;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Training data records select request object
    /// </summary>
    public class VTSelectTrainingDataRequestObject : VTRequestObjectAbstract
    {
        /// <summary>
        /// Asks for the training data records of a member.
        /// </summary>
        /// <param name="member_id"> Member ID </param>
        /// <param name="requestEventComponent"> Request handler </param>
        /// <returns></returns>
        public bool SendSelectTrainingDataRequest(string member_id, IHTTPRequestEvent requestEventComponent)
        {
            Dictionary<string, string> temppostdata = new Dictionary<string, string>();
            temppostdata.Add("memberId", member_id);

            return SendRequest(requestEventComponent, temppostdata);
        }

    } //end VTSelectTrainingDataRequestObject

} //end namespace
