/*
 * Tutorial version of the clickable item, where a click records it as the held item. On its own
 * quest step with a click action, it reports the answer first. It then opens the 3D view only once
 * the viewer exists and reports itself active. Any other click opens the view at once.
 */
using UnityEngine;
using System.Collections;

public class Tuto_ClickedObj : ClickedObj
{

    public override void CheckIsClear()
    {
        Manager.Instance.HaveItem = this;

        if (ObjectQuestData.TargetObjectName != string.Empty && ObjectQuestData.Content_Action == Content_Action.USECLICK
            && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            CheckObjAnswerDelegate(this.gameObject, true);
            StartCoroutine(DelayActive3DView());

            return;
        }

        Active3DView();
    }

    public override void Active3DView()
    {
        base.Active3DView();
    }

    public IEnumerator DelayActive3DView()
    {
        yield return new WaitUntil(() => obj3Dviewer != null && obj3Dviewer.IsActiveSelf());

        base.Active3DView();
    }



    public override void Init()
    {
        base.Init();
        Highlighting(ObjectQuestData.IsHighlight);
    }

}
