/*
 * Shows a warning panel: Active turns its GameObject on and fills the Text with the Korean or
 * English string of the passed object, turning literal backslash-n pairs into line breaks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MSDS_WaringMessage_PC : MonoBehaviour
{
    public Text text;
    public void SetText(MSDS_Waring_String _text)
    {
        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                text.text = _text.KR.Replace("\\n", "\n");
                break;
            case Language.En:
                text.text = _text.EN.Replace("\\n", "\n");
                break;
            default:
                break;
        }
    }

    public void Active(MSDS_Waring_String _text)
    {
        gameObject.SetActive(true);
        SetText(_text);
    }
    public void Disabled() { gameObject.SetActive(false); }
}
