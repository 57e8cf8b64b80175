/*
 * Quest frame with no text or image setup: on a first entry Init only releases UI_IsOpen and
 * rebuilds the targets, and FHQFrame.CheckAnswer checks the answers.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHQNFrame : FHQFrame
{

    public override void Init(CsvReaderContent csvReaderContent)
    {
        if (GUIManager_PC.Instance.IsLanguageInitBool == false)
        {
            Manager.Instance.UI_IsOpen = false;
            OnClearSeletedQuestObj();
            FHQInit();
        }
    }

    public override void CheckAnswer(GameObject Obj, bool IsClear)
    {
        base.CheckAnswer(Obj, IsClear);
    }  
}
