/// <summary>
/// Narrations played outside the step order (PracticeDefaultManager.PlayETCNarration).
/// </summary>
public enum NarrType
{
    MSDS
}
