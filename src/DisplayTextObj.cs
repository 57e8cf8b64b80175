/*
 * Shows this object's localized name in DisplayText, picking the Korean or English string of the
 * loaded ObjectName by the current GUIManager_PC language.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayTextObj : DefaultObj
{
    public Text DisplayText;

    public override void CheckIsClear() { }

    public override void SetObjectData()
    {
        base.SetObjectData();

        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                DisplayText.text = ObjectName.KR_Name;
                break;

            case Language.En:
                DisplayText.text = ObjectName.EN_Name;
                break;

            // Any other language leaves the text as it was.
            default:
                break;
        }
    }
}
