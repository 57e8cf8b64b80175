/// <summary>
/// Text and narration language; PlayerPrefs "isKorean" 1 means Kor, anything else En.
/// </summary>
public enum Language
{
    Kor,
    En
}
