using UnityEngine;

using TorvaTec.WebHTTP;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// 서버 요청 객체들을 관리하는 싱글톤 클래스
    /// </summary>
    public sealed class VTRequestObjectManager : MonoBehaviour
    {
        #region ▣ [ Singleton ] ===================================

        /// <summary>
        /// HTTP request manager 인스턴스
        /// </summary>
        private static VTRequestObjectManager m_instance = null;

        /// <summary>
        /// Singleton Class Instance, 싱글톤 클래스 인스턴스
        /// </summary>
        public static VTRequestObjectManager instance
        {
            // Finds the scene instance on first access and caches it; this is null if none exists.
            get
            {
                /* 생성되지 않았음 */
                if (m_instance == null)
                {
                    /* 클래스 인스턴스 검색 반환 */
                    m_instance = FindObjectOfType(typeof(VTRequestObjectManager)) as VTRequestObjectManager;
                }

                /* return, 클래스 인스턴스 반환 */
                return m_instance;
            }
        }

        /// <summary>
        /// Kept across scene loads so the request objects assigned in the inspector stay available.
        /// </summary>
        public void Awake() { DontDestroyOnLoad(gameObject); }

        #endregion

        #region ▣ [ Member Method ] ===============================

        /// <summary>
        /// 회원 로그인 요청 객체로 HTTP Request 요청을 보냅니다.
        /// </summary>
        /// <param name="login_id"> 로그인 아이디</param>
        /// <param name="login_pw"> 로그인 비밀번호</param>
        /// <param name="requestEventComponent"> HTTP Request 이벤트 처리를 담당할 객체 </param>
        /// <returns></returns>
        public bool SendMemberLoginRequest(string login_contentsID, string login_accessCode, string login_id, string login_pw, IHTTPRequestEvent requestEventComponent)
        {
            // Member login goes through m_memberLoginRequest only; m_adminLoginRequest has no send
            // method here.
            return m_memberLoginRequest.SendLoginRequest(login_contentsID, login_accessCode, login_id, login_pw, requestEventComponent);
        }

        /// <summary>
        /// 회원 조회 요청 객체로 HTTP Request 요청을 보냅니다.
        /// </summary>
        /// <param name="member_id"></param>
        /// <param name="requestEventComponent"></param>
        /// <returns></returns>
        public bool SendMemberInfoViewRequest(string member_id,IHTTPRequestEvent requestEventComponent)
        {
            // Member and admin lookups share a type and differ only in the URL and name set on
            // each object.
            return m_memberInfoViewRequest.SendInfoViewRequest(member_id, requestEventComponent);
        }

        /// <summary>
        /// 관리자 조회 요청 객체로 HTTP Request 요청을 보냅니다.
        /// </summary>
        /// <param name="member_id"></param>
        /// <param name="requestEventComponent"></param>
        public bool SendAdminInfoViewRequest(string member_id , IHTTPRequestEvent requestEventComponent)
        {
            return m_adminInfoViewRequest.SendInfoViewRequest(member_id, requestEventComponent);
        }

        /// <summary>
        /// 서버 시간 요청 객체로 HTTP Request 요청을 보냅니다.
        /// </summary>
        /// <param name="requestEventComponent"> HTTP Request 이벤트 처리를 담당할 객체 </param>
        /// <returns></returns>
        public bool SendServerTimeRequest(IHTTPRequestEvent requestEventComponent)
        {
            return m_serverTimeRequest.SendServerTimeRequest(requestEventComponent);
        }

        /// <summary>
        /// 훈련 데이터 기록 삽입 요청 객체로 HTTP Request 요청을 보냅니다.
        /// </summary>
        public bool SendInsertTrainingDataRequest(string lecture_id, string contents_id, string access_info, string member_id, SVirtualTrainingData trainingData, IHTTPRequestEvent requestEventComponent)
        {
            return m_insertTrainingDataRequest.SendInsertTrainingDataRequest(lecture_id, contents_id, access_info, member_id, trainingData, requestEventComponent);
        }

        /// <summary>
        /// 훈련 데이터 기록 조회 요청 객체로 HTTP Request 요청을 보냅니다.
        /// </summary>
        public bool SendSelectTrainingDataRequest(string member_id, IHTTPRequestEvent requestEventComponent)
        {
            // Each call returns false if the same request object's name is already in flight.
            return m_selectTrainingDataRequest.SendSelectTrainingDataRequest(member_id, requestEventComponent);
        }

        #endregion

        #region ▣ [ Editor Input Member ] ==================================

        /// <summary>
        /// 회원 로그인 요청 객체
        /// </summary>
        [SerializeField]
        private VTLoginRequestObject m_memberLoginRequest;

        /// <summary>
        /// 관리자 로그인 요청 객체
        /// </summary>
        [SerializeField]
        private VTLoginRequestObject m_adminLoginRequest;

        /// <summary>
        /// 회원 조회 요청 객체
        /// </summary>
        [SerializeField]
        private VTInfoViewRequestObject m_memberInfoViewRequest;

        /// <summary>
        /// 관리자 조회 요청 객체
        /// </summary>
        [SerializeField]
        private VTInfoViewRequestObject m_adminInfoViewRequest;

        /// <summary>
        /// 서버 시간 요청 객체
        /// </summary>
        [SerializeField]
        private VTServerTimeRequestObject m_serverTimeRequest;

        /// <summary>
        /// 훈련 데이터 기록 삽입 요청 객체
        /// </summary>
        [SerializeField]
        private VTInsertTrainingDataRequestObject m_insertTrainingDataRequest;

        /// <summary>
        /// 훈련 데이터 기록 조회 요청 객체
        /// </summary>
        [SerializeField]
        private VTSelectTrainingDataRequestObject m_selectTrainingDataRequest;

        #endregion

    }//end VTRequestObjectManager

}//end namespace
