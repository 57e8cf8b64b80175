using System;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Select training data request result (JsonUtility)
    /// </summary>
    [Serializable]
    public struct VTJsonSelectTrainingDataResult
    {
        /// <summary> "SUCCESS" or an error </summary>
        public string result;

        /// <summary> The member's training records </summary>
        public STrainingRecord[] data;

        [Serializable]
        public struct STrainingRecord
        {
            public string memberId;

            public string lectureId;

            public string contentsId;

            public string accessInfo;

            public VTJsonDate logstartDt;

            public VTJsonDate logtotalDt;

            public int trainingValue;
        }
    }

} //end namespace
