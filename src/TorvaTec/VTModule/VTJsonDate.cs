using System;

namespace TorvaTec.VTModule
{
    /// <summary>
    /// A date as the server writes it: { "time" : epoch milliseconds }.
    /// </summary>
    [Serializable]
    public struct VTJsonDate
    {
        public long time;
    }

} //end namespace
