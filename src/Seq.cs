/// <summary>
/// Steps of practice scenario 1 that have their own narration. Sn is step number n - 1 (the step
/// count starts at 0); step 2 has no narration.
/// </summary>
public enum Seq
{
    S1_Amb_Online = 0,
    S2_Amb_Observe = 1,
    S4_Quiz = 3,
    S5_MSDS_Show = 4,
    S6_Show_MSDSDetail = 5
}
