/*
 * Builds the POST fields for one training-record upload from the ids, the session's start and end
 * times and one count per interaction object. It logs them, then hands them to the base class's
 * SendRequest.
 */
using System.Collections.Generic;

using TorvaTec.WebHTTP;
using UnityEngine;

namespace TorvaTec.VTModule
{
    public class VTInsertTrainingDataRequestObject : VTRequestObjectAbstract
    {
        /// <summary>
        /// 훈련 데이터 기록 삽입 요청 메소드
        /// </summary>
        /// <param name="trainingData"> 훈련 데이터 </param>
        /// <param name="requestEventComponent"> 요청 처리 객체 </param>
        /// <returns></returns>
        public bool SendInsertTrainingDataRequest(string lecture_id, string contents_id, string access_info, string member_id, SVirtualTrainingData trainingData, IHTTPRequestEvent requestEventComponent)
        {
            // Dictionary.Add throws on a repeated key, so each field name must be added once.
            Dictionary<string, string> temppostdata = new Dictionary<string, string>();
            temppostdata.Add("lectureId", lecture_id);
            temppostdata.Add("contentsId", contents_id);
            temppostdata.Add("accessInfo", access_info);
            temppostdata.Add("memberId", member_id);
            temppostdata.Add("logstartDt" , trainingData.startTime.ToString());
            temppostdata.Add("logtotalDt", trainingData.endTime.ToString());
            temppostdata.Add("training_value", "0");

            Debug.Log("lectureId : " + lecture_id + ", contentsId : " + contents_id + ", accessInfo : " + access_info + ", memberId : " + member_id);
            Debug.Log("logstartDt : " + trainingData.startTime.ToString() + ", logtotalDt : " + trainingData.endTime.ToString());

            Debug.Log("LoginAPIManager.instance.MaxInteraction ::: ");
            // The number of fields comes from LoginAPIManager.instance.MaxInteraction, so
            // trainingData.objCnt needs at least that many entries or indexing throws. Names are
            // numbered from 1: with MaxInteraction 2, the fields built from itos(1) and itos(2)
            // carry objCnt[0] and objCnt[1].
            for (int i = 0; i < LoginAPIManager.instance.MaxInteraction; i++)
            {
                temppostdata.Add("obj" + LoginAPIManager.instance.itos(i + 1) + "Cnt", trainingData.objCnt[i].ToString());
                Debug.Log("obj" + LoginAPIManager.instance.itos(i + 1) + "Cnt : " + trainingData.objCnt[i].ToString());
            }

            // Returns false if SendRequest refuses, for example when a request with the same name
            // is still in flight.
            return SendRequest(requestEventComponent, temppostdata);
        }
    }
}
