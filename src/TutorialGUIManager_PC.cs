/*
 * A GUIManager_PC for the tutorial whose FrameCheck runs the base check, then logs a message.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialGUIManager_PC : GUIManager_PC
{
    [TextArea]
    public string Notes = "안에 있는 Frame을 꼭 액티브 상태로 한 다음 실행할 것";

    public override void FrameCheck()
    {
        base.FrameCheck();
        Debug.Log("TutorialGuideManager_FrameCheck");
    }
}
