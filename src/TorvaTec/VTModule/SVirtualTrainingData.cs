namespace TorvaTec.VTModule
{
    /// <summary>
    /// One training session's data, sent by the insert training data request.
    /// </summary>
    public struct SVirtualTrainingData
    {
        /// <summary> Start time, server epoch milliseconds </summary>
        public long startTime;

        /// <summary> End time, server epoch milliseconds </summary>
        public long endTime;

        public int trainingValue;

        /// <summary> Interaction count per object, index 0 sent as obj001Cnt </summary>
        public int[] objCnt;
    }

} //end namespace
