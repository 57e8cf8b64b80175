using System;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// Insert training data request result (JsonUtility)
    /// </summary>
    [Serializable]
    public struct VTJsonInsertTrainingDataResult
    {
        /// <summary> "SUCCESS" or an error </summary>
        public string result;
    }

} //end namespace
