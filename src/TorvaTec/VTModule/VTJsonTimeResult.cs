using System;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Server time request result (JsonUtility)
    /// </summary>
    [Serializable]
    public struct VTJsonTimeResult
    {
        /// <summary> "SUCCESS" or an error </summary>
        public string result;

        /// <summary> Server time, data.time in epoch milliseconds </summary>
        public VTJsonDate data;
    }

} //end namespace
