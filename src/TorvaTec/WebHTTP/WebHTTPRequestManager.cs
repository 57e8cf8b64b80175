using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TorvaTec.WebHTTP
{
    public sealed class WebHTTPRequestManager : MonoBehaviour 
    {
        /// <summary>
        /// 싱글톤 인스턴스
        /// </summary>
        private static WebHTTPRequestManager m_instance = null;

        /// <summary>
        /// Singleton Access
        /// </summary>
        public static WebHTTPRequestManager instance
        {
            get
            {
                /* 생성되지 않았음 */
                if (m_instance == null)
                {
                    /* 클래스 인스턴스 검색 반환 */
                    m_instance = FindObjectOfType(typeof(WebHTTPRequestManager)) as WebHTTPRequestManager;
                }

                /* return, 클래스 인스턴스 반환 */
                return m_instance;
            }
        }


        /// <summary>
        /// Names of in-flight requests; a name is removed on success, failure or timeout.
        /// </summary>
        private List<string> m_requestList;


        /// 초기 프로퍼티 값 설정
        void Start()
        {
        }

        public void Awake()
        {
            // Created in Awake, so a request sent from another object's Start finds the list.
            m_requestList = new List<string>();
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// HTTP Request를 요청합니다.
        /// </summary>
        /// <param name="request"></param>
        public bool SendHTTPRequest(WebHTTPRequest request)
        {
            // Request names work as locks: a second request with a pending name is rejected.
            if (!isRequestValid(request.RequestName))
            {
                return false;
            }


            if (request.RequestMethod == HTTPRequestMethod.Get)
            {
                HTTP_GET(request);
            }
            else
            {
                HTTP_POST(request);
            }

            return true;
        }


        /// <summary>
        /// 요청중인 request 입니다.
        /// </summary>
        public bool IsRequestExist(string requestName)
        {
            return m_requestList.Contains(requestName);
        }



        /// <summary>
        /// 요청중인 request 가 비어있는지 확인합니다.
        /// </summary>
        public bool IsRequestListEmpty()
        {
            if (m_requestList.Count > 0)
            {
                return false;
            }

            return true;
        }




        /// <summary>
        /// 요청중인 리퀘스트 이름들을 검색합니다.
        /// </summary>
        public string[] GetCurrentRequestsName()
        {
            if (m_requestList != null && m_requestList.Count > 0)
            {
                return m_requestList.ToArray();
            }

            // Returns null rather than an empty array when nothing is pending.
            return null;
        }




        #region PRIVATE PART =================================================

        /// <summary>
        /// HTTP GET Request
        /// </summary>
        private void HTTP_GET(WebHTTPRequest request)
        {
            Debug.Log("< HTTP Request GET >");

            WWW web = new WWW(request.URL);
            StartCoroutine(WaitHTTPRequest(web, request));
        }

        /// <summary>
        /// HTTP POST Request
        /// </summary>
        private void HTTP_POST(WebHTTPRequest request)
        {
            Debug.Log("< HTTP Request POST >");

            WWWForm tempform = new WWWForm();

            foreach (var item in request.PostData)
            {
                tempform.AddField(item.Key, item.Value);
            }

            WWW web = new WWW(request.URL, tempform);
            StartCoroutine(WaitHTTPRequest(web, request));
        }

        /// <summary>
        /// WWW result wait
        /// </summary>
        IEnumerator WaitHTTPRequest(WWW web, WebHTTPRequest request)
        {
            Debug.Log("< HTTP Request Manager > : [ " + request.RequestName + " ] URL = " + web.url);
            // Added when the coroutine starts, which happens inside StartCoroutine, so a second
            // request with the same name is refused before the call returns.
            m_requestList.Add(request.RequestName);

            // A timeout of zero waits without limit.
            if (request.TimeOut == 0)
            {
                /* wait */
                while (!web.isDone)
                {
                    yield return null;
                }
            }
            else
            {
                /* wait */
                float tempTime = 0;
                while ((!web.isDone) && (tempTime < request.TimeOut))
                {
                    // Counts scaled frame time, so a slowed or paused timeScale stretches the
                    // timeout.
                    tempTime += Time.deltaTime;
                    yield return null;
                }
            }



            /* time out */
            if (!web.isDone)
            {
                // Stops the download once the caller has read the failure.
                m_requestList.Remove(request.RequestName);
                string message = "< HTTP Request Result > Request - Time Out! : [ " + request.RequestName + " ] URL = " + web.url + "\n[ Time Out Second ] : " + request.TimeOut;

                WebHTTPResponse response = new WebHTTPResponse(web.url, request.RequestName, request.TimeOut, web, message);
                request.RequestFailDelegate(response);
                web.Dispose();

                yield break;
            }

            /* error */
            if (web.error != null)
            {
                m_requestList.Remove(request.RequestName);
                string message = "< HTTP Request Result > Request - Web Load Error : [ " + request.RequestName + " ] URL = " + web.url + "\n[ Error Message ] : " + web.error;

                WebHTTPResponse response = new WebHTTPResponse(web.url, request.RequestName, request.TimeOut, web, message);
                request.RequestFailDelegate(response);
                web.Dispose();

                yield break;
            }

            /* success */
            m_requestList.Remove(request.RequestName);
            string resultMessage = "< HTTP Request Result > Request - Success : [ " + request.RequestName + " ] URL = " + web.url + "\n[ Web Data ] : " + web.text;

            WebHTTPResponse result = new WebHTTPResponse(web.url, request.RequestName, request.TimeOut, web, resultMessage);
            request.RequestSuccessDelegate(result);


        }


        /// <summary>
        /// 리퀘스트 요청 가능 여부 확인
        /// </summary>
        /// <param name="requestName"> 요청명 </param>
        /// <returns></returns>
        private bool isRequestValid(string requestName)
        {
            if (m_requestList.Contains(requestName))
            {
                Debug.LogError("< HTTP Request Manager > : [ " + requestName + " ] is already processing.");
                return false;
            }

            return true;
        }
        #endregion



    }// end WebHTTPRequestManager class

    /// <summary>
    /// 요청에대한 결과 클래스
    /// </summary>
    public class WebHTTPResponse
    {
        public WebHTTPResponse(string url, string requestName, float timeOut, WWW data, string resultMessage)
        {
            m_URL = url;
            m_requestName = requestName;
            m_timeOut = timeOut;
            m_wwwData = data;
            m_resultMessage = resultMessage;
        }

        /// <summary>
        /// requested web url
        /// </summary>
        private string m_URL = string.Empty;
        public string URL
        {
            get { return m_URL; }
        }


        /// <summary>
        /// request identification name
        /// </summary>
        private string m_requestName = string.Empty;
        public string RequestName
        {
            get { return m_requestName; }
        }


        /// <summary>
        /// Time Limit for Request (in Seconds)
        /// </summary>
        private float m_timeOut;
        public float TimeOut
        {
            get { return m_timeOut; }
        }


        /// <summary>
        /// 요청 결과 메세지
        /// </summary>
        private string m_resultMessage = string.Empty;
        public string ResultMessage
        {
            get { return m_resultMessage; }
        }

        /// <summary>
        /// 웹 요청시 반환된 데이터
        /// </summary>
        private WWW m_wwwData;

        public string DataAsString
        {
            // Reads the WWW text on each access, with no caching.
            get { return m_wwwData.text; }
        }


    } //end WebHTTPResponse

}
