using System;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Member or admin info view request result (JsonUtility)
    /// </summary>
    [Serializable]
    public struct VTJsonMemberResult
    {
        /// <summary> "SUCCESS" or an error </summary>
        public string result;

        public string message;

        public SMemberInfo memberInfo;

        [Serializable]
        public struct SMemberInfo
        {
            public string memberNm;

            public string memberPhone;

            public string memberEmail;

            public string statusNm;

            public string memberFgNm;

            public string lastLogin;
        }
    }

} //end namespace
