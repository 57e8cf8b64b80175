/*
 * Measures a training session with server time and sends its statistics. InitVTTrainingData, run
 * when content starts, resets the data and asks for the server time; the first successful time
 * response becomes the start time. EndTraining asks for the time again. That response becomes the
 * end time, triggers the insert request with the per-object interaction counts, and resets the
 * counts and the start flag. A successful insert, like init, requests the member's stored training
 * records, which are only written to the log. Every response comes back through one callback pair
 * and is routed by its request name.
 */
using UnityEngine;
using UnityEngine.UI;

using TorvaTec.WebHTTP;
using TorvaTec.VTModule;
using System;

// 교육 시간 측정 및 교육 통계 데이터 송신을 위한 데이터 클래스
public class VTTrainingData : MonoBehaviour, IHTTPRequestEvent
{
    private SVirtualTrainingData m_trainingData;    // 교육 정보를 위한 기본 데이터 구조

    bool m_isTrainingStartTimeSet;                  // 교육 시간 측정 시작 여부를 판단하기 위한 변수

    /// <summary>
    /// Interaction counts per object index, filled by AddObjInteraction and copied into the
    /// training data when it is sent.
    /// </summary>
    int[] objCountArr;

    private VTJsonTimeResult m_timeOutData;         // 서버 시간 Get Request 결과 데이터
    private VTJsonInsertTrainingDataResult m_insertOutData;     // 교육 통계 데이터 송신 Request 결과 데이터
    private VTJsonSelectTrainingDataResult m_selectOutData;     // 교육 통계 데이터 Get Request 결과 데이터


    // Use this for initialization
    void Start()
    {
        // 상호작용 카운트 변수 크기 지정
        m_trainingData.objCnt = new int[LoginAPIManager.instance.MaxInteraction];
        // Both arrays have MaxInteraction entries, so valid interaction indices run from 0 to
        // MaxInteraction - 1.
        objCountArr = new int[LoginAPIManager.instance.MaxInteraction];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // 로그인 되었을 때 초기화
    public void InitVTTrainingData()
    {
        m_trainingData.startTime = 0;
        m_trainingData.endTime = 0;
        m_trainingData.trainingValue = 0;

        m_isTrainingStartTimeSet = false;

        // The start time is recorded only when this response arrives; the select request is sent
        // without waiting for it.
        GetServerTime();

        SelectTrainingData();
    }

    // 교육이 종료되었을 때 호출
    public void EndTraining()
    {
        Debug.Log("Training End");
        GetServerTime();
    }





    // Request 성공 처리
    public void OnHTTPRequestSuccess(WebHTTPResponse response)
    {
        // Responses with any other request name are ignored.
        if (response.RequestName == "InsertTrainingData")
        {
            OnInsertTrainingDataRequestSuccess(response);
        }
        else if (response.RequestName == "SelectTrainingData")
        {
            OnSelectTrainingDataRequestSuccess(response);
        }
        else if (response.RequestName == "GetServerTime")
        {
            OnGetServerTimeRequestSuccess(response);
        }
    }

    // Request 실패 처리
    public void OnHTTPRequestFail(WebHTTPResponse response)
    {
        // Failures are routed by the same names, and each failure handler only logs.
        if (response.RequestName == "InsertTrainingData")
        {
            OnInsertTrainingDataRequestFail(response);
        }
        else if (response.RequestName == "SelectTrainingData")
        {
            OnSelectTrainingDataRequestFail(response);
        }
        else if (response.RequestName == "GetServerTime")
        {
            OnGetServerTimeRequestFail(response);
        }
    }

    // Request 요청
    public void GetServerTime()
    {
        VTRequestObjectManager.instance.SendServerTimeRequest(this);
    }

    private void OnGetServerTimeRequestSuccess(WebHTTPResponse response)
    {
        Debug.Log(response.ResultMessage);

        m_timeOutData = JsonUtility.FromJson<VTJsonTimeResult>(response.DataAsString);
        Debug.Log("< Time Result : " + m_timeOutData.result + ", Data : " + m_timeOutData.data);

        if (m_timeOutData.result == "SUCCESS")
        {
            System.DateTime m_dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            
            // The flag decides the role of each successful time response: false means start, true
            // means end. A failed time request leaves the flag unchanged, so the next success
            // fills the same role.
            if (!m_isTrainingStartTimeSet)
            {
                m_trainingData.startTime = m_timeOutData.data.time;

                m_isTrainingStartTimeSet = true;
            }
            else
            {
                m_trainingData.endTime = m_timeOutData.data.time;

                InsertTrainingData();
                // InsertTrainingData has already copied the counts into the sent data before this
                // loop zeroes them. The counts for this session are therefore sent, and the next
                // session starts from zero.
                for (int i = 0; i < objCountArr.Length; i++)
                {
                    objCountArr[i] = 0;
                }
                m_isTrainingStartTimeSet = false;
            }
        }
    }

    private void OnGetServerTimeRequestFail(WebHTTPResponse response)
    {
        Debug.LogWarning(response.ResultMessage);
    }

    //-------------------------------------------------------------------------


    public void InsertTrainingData()
    {
        // The training value is always sent as 50.
        m_trainingData.trainingValue = 50;

        // Copies element by element into the array sized in Start, so both arrays must keep
        // MaxInteraction entries.
        for (int i = 0; i < LoginAPIManager.instance.MaxInteraction; i++)
        {
            m_trainingData.objCnt[i] = objCountArr[i];
        }

        VTRequestObjectManager.instance.
            SendInsertTrainingDataRequest
            (
            LoginAPIManager.instance.LectureId,

            LoginAPIManager.instance.ContentsId,

            LoginAPIManager.instance.AccessInfo,

            LoginAPIManager.instance.MemberId,

            m_trainingData,

            this);
    }

    private void OnInsertTrainingDataRequestSuccess(WebHTTPResponse response)
    {
        
        Debug.Log(response.ResultMessage);

        m_insertOutData = JsonUtility.FromJson<VTJsonInsertTrainingDataResult>(response.DataAsString);
        Debug.Log("< Insert Training Data Result : " + m_insertOutData.result);

        // Reloads the stored records after every insert response, whatever its result.
        SelectTrainingData();
        
        // Select 호출
    }

    private void OnInsertTrainingDataRequestFail(WebHTTPResponse response)
    {
        
        Debug.LogWarning(response.DataAsString);
    }
    //-------------------------------------------------------------------------

    public void SelectTrainingData()
    {
        Debug.Log(LoginAPIManager.instance.MemberId);
        VTRequestObjectManager.instance.SendSelectTrainingDataRequest(LoginAPIManager.instance.MemberId, this);
    }

    private void OnSelectTrainingDataRequestSuccess(WebHTTPResponse response)
    {
        
        Debug.Log(response.ResultMessage);

        m_selectOutData = JsonUtility.FromJson<VTJsonSelectTrainingDataResult>(response.DataAsString);
        Debug.Log("< Select Training Data Result : " + m_selectOutData.result);
        Debug.Log("m_selectOutData : " + m_selectOutData.data.Length);

        if (m_selectOutData.result == "SUCCESS")
        {
            if (m_selectOutData.data.Length > 0)
            {
                // 받아온 교육 데이터 중 정보 표시 (예시)
                for (int i = 0; i < m_selectOutData.data.Length; i++)
                {
                    System.DateTime m_dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    // Stored times are read as milliseconds since 1970 UTC. For example, a total
                    // of 91000 against a start of 1000 logs 90 sec, and the start is shown in
                    // local time.
                    Debug.Log(
                        "< Select Training Data [ " + i + " ] >\n"
                            + " member_id : " + m_selectOutData.data[i].memberId + "\n"
                            + " lecture_id : " + m_selectOutData.data[i].lectureId + "\n"
                            + " contents_id : " + m_selectOutData.data[i].contentsId + "\n"
                            + " access_info : " + m_selectOutData.data[i].accessInfo + "\n"
                            + " training_start_time : " + m_dateTime.AddMilliseconds(m_selectOutData.data[i].logstartDt.time).ToLocalTime() + "\n"
                            + " training_time : " + (m_selectOutData.data[i].logtotalDt.time - m_selectOutData.data[i].logstartDt.time) / 1000 + "sec\n"
                            + " training_value : " + m_selectOutData.data[i].trainingValue);

                    
                }
            }
        }
    }

    private void OnSelectTrainingDataRequestFail(WebHTTPResponse response)
    {
        
        Debug.LogWarning(response.ResultMessage);
    }






    void initUIText()
    {
        
    }



    public void AddObjInteraction(int index)
    {
        // The index must lie in 0 to MaxInteraction - 1. Counts accumulate until the end time
        // arrives and resets them.
        objCountArr[index]++;
    }

}
