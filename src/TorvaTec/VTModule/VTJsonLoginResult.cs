using System;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Login request result (JsonUtility)
    /// </summary>
    [Serializable]
    public struct VTJsonLoginResult
    {
        /// <summary> "SUCCESS" or an error </summary>
        public string result;

        public string message;

        public string memberId;

        public string memberFg;

        public string lectureId;

        public string accessInfo;
    }

} //end namespace
