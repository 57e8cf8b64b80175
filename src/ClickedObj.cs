/*
 * Handles a clickable item that opens a 3D inspection view of itself. A click records the item as
 * the one the player holds. It reports a correct answer when the action is a click and the
 * manager's step count equals the object's quest number. In either case it then tries to open the
 * viewer. Opening hides the object, hands the viewer its quest data and name, and subscribes
 * SetActive to the viewer's close event. SetActive shows the object again and drops that
 * subscription.
 */
using UnityEngine;

[RequireComponent(typeof(HighlighterController))]
public class ClickedObj : DefaultObj
{

    //3D 모니터를 켜주는 스크립트.
    protected Obj3DViewer obj3Dviewer;
    protected HighlightEvent_Evbevio highlightingObject;


    public override void CheckIsClear()
    {
        //Player에 들고 있는 아이템갱신.
        Manager.Instance.HaveItem = this;

        if (ObjectQuestData.TargetObjectName != string.Empty &&
            ObjectQuestData.Content_Action == Content_Action.USECLICK && (Manager.Instance.stepCount) == ObjectQuestData.Number)
        {
            CheckObjAnswerDelegate(this.gameObject, true);
            Active3DView();
        }
        else
        {
            Active3DView();
        }
    }

    public virtual void Active3DView()
    {
        if (obj3Dviewer != null)
        {
            gameObject.SetActive(false);
            obj3Dviewer.CloseBtnEvent += SetActive;
            obj3Dviewer.SetActive_3D_Object(ObjectQuestData, ObjectName);

        }
        else
        {
            Debug.LogError("****3D View가 널임.");
        }


    }

    public override void SetObjectData()
    {
        base.SetObjectData();

        if (obj3Dviewer == null)
        {
            // The lookup by scene name runs only while no viewer is set, and the named object has
            // to be present and active when data loads.
            obj3Dviewer = GameObject.Find("[OBJ3DVIEWER]").GetComponent<Obj3DViewer>();
        }
    }

    public override void SetActive(bool IsActive)
    {
        base.SetActive(IsActive);

        if (obj3Dviewer)
        {
            obj3Dviewer.CloseBtnEvent -= SetActive;
        }
    }

    public override void Highlighting(bool IsActive)
    {
        if (IsActive == false)
        {
            return;
        }
        if (GUIManager_PC.Instance != null && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            // The highlight component is added on first need and reused afterwards. On other
            // steps, an existing highlight is only hidden and reset.
            if (highlightingObject == null)
            {
                highlightingObject = gameObject.AddComponent<HighlightEvent_Evbevio>();

                highlightingObject.WantRedYellow = false;

                highlightingObject.Init();
                highlightingObject.Show();
            }
            else
            {
                highlightingObject.Show();
            }
        }
        else if (GUIManager_PC.Instance != null && highlightingObject != null && GUIManager_PC.Instance != null && GUIManager_PC.Instance.QuestNumber != ObjectQuestData.Number)
        {
            highlightingObject.HideAni();
            highlightingObject.ResetAni();
        }
    }

}
