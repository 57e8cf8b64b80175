using UnityEngine;
using System.Collections.Generic;



namespace TorvaTec.WebHTTP
{
    /// <summary>
    /// Web HTTP request info.
    /// </summary>
    public class WebHTTPRequest
    {
        /// <summary>
        /// Requst info class.
        /// </summary>
        /// <param name="url"> Request url </param>
        /// <param name="requestMethod"> Request Method</param>
        /// <param name="requestName"> Request identification name</param>
        /// <param name="timeOut"> Time out seconds</param>
        /// <param name="requestEventComponent"> Success and fail result handler</param>
        /// <param name="postData"> Dictionary of post variables</param>
        public WebHTTPRequest(string url, HTTPRequestMethod requestMethod, string requestName, float timeOut, IHTTPRequestEvent requestEventComponent, Dictionary<string, string> postData = null)
        {
            m_URL = url;
            m_requestMethod = requestMethod;
            m_requestName = requestName;
            m_timeOut = timeOut;
            // Both callbacks are bound here, so requestEventComponent must not be null.
            m_requestSuccessDelegate = new HTTPResultDelegate(requestEventComponent.OnHTTPRequestSuccess);
            m_requestFailDelegate = new HTTPResultDelegate(requestEventComponent.OnHTTPRequestFail);
            m_postData = postData;
        }

        /// <summary>
        /// WWW HTTP Request.
        /// </summary>
        public bool SendRequest()
        {
            if (!isRequestInfoValid())
            {
                return false;
            }
        
            // Requires a WebHTTPRequestManager in the scene.
            return  WebHTTPRequestManager.instance.SendHTTPRequest(this);
        }


        #region ▣ [ - PRIVATE ] ==================================
        /// <summary>
        /// Request info validation
        /// </summary>
        private bool isRequestInfoValid()
        {
            // GET needs no form data, but POST must have a dictionary, even an empty one.
            if (m_requestMethod == HTTPRequestMethod.Post && m_postData == null)
            {
                Debug.LogError("< HTTP Request > : Post data is null.");
                return false;
            }

            return true;
        }
        #endregion

        #region ▣ [ To this class, can access from instance ] ==================================

        /// <summary>
        /// requested web url
        /// </summary>
        private string m_URL = string.Empty;
        public string URL
        {
            get { return m_URL; }
            set { m_URL = value; }
        }


        /// <summary>
        /// What request method will this request be ? (POST or GET)
        /// </summary>
        private HTTPRequestMethod m_requestMethod;
        public HTTPRequestMethod RequestMethod
        {
            get { return m_requestMethod; }
            set { m_requestMethod = value; }
        }


        /// <summary>
        /// request identification name
        /// </summary>
        private string m_requestName = string.Empty;
        public string RequestName
        {
            get { return m_requestName; }
            set { m_requestName = value; }
        }


        /// <summary>
        /// Time Limit for Request (in Seconds)
        /// </summary>
        private float m_timeOut;
        public float TimeOut
        {
            get { return m_timeOut; }
            set { m_timeOut = value; }
        }


        /// <summary>
        /// request success delegate to result
        /// </summary>
        private HTTPResultDelegate m_requestSuccessDelegate;
        public HTTPResultDelegate RequestSuccessDelegate
        {
            get { return m_requestSuccessDelegate; }
        }


        /// <summary>
        /// request fail delegate to result
        /// </summary>
        private HTTPResultDelegate m_requestFailDelegate;
        public HTTPResultDelegate RequestFailDelegate
        {
            get { return m_requestFailDelegate; }
        }


        /// <summary>
        /// post data
        /// </summary>
        private Dictionary<string, string> m_postData;
        public Dictionary<string, string> PostData
        {
            get { return m_postData; }
            set { m_postData = value; }
        }

        #endregion


    } // end WebHTTPRequest class

} //end namespace
