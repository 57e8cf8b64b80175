/*
 * Checks the bottles placed on an area against the FHFTQ5 frame's two correct answers, in order.
 * Bottles touching the area are kept in arrival order without duplicates, each new arrival
 * triggers a check, and leaving removes a bottle. The first bottle is compared with the first
 * correct page and the second bottle with the second, and each result goes to the answer callback.
 * A correct first bottle is taken off the chapter reset, and a correct second bottle empties the
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scen5AreaObj : DefaultObj
{
    protected HighlightEvent_Evbevio highlightingObject; //강조 이미지
    List<Scen5DragObj> Bottles = new List<Scen5DragObj>();

    public override void CheckIsClear()
    {
        // Three or more bottles fall to the default case and are not judged.
        switch (Bottles.Count)
        {
            case 1:
                var NaOHFrame = GameObject.Find("FHFTQ5").GetComponent<FHFTQ5Frame>();
                if (NaOHFrame.CorrectPageNum[0] == Bottles[0].BottleNum)
                {
                    CheckObjAnswerDelegate(gameObject, true);
                    Bottles[0].DisableInitPos();
                }
                else
                {
                    CheckObjAnswerDelegate(gameObject, false);
                }
                break;
            case 2:
                var frame = GameObject.Find("FHFTQ5").GetComponent<FHFTQ5Frame>();
                if (frame.CorrectPageNum[1] == Bottles[1].BottleNum)
                {
                    CheckObjAnswerDelegate(gameObject, true);
                    Bottles.Clear();
                }
                else
                {
                    CheckObjAnswerDelegate(gameObject, false);
                }
                break;
            default:
                break;
        }
    }

    public override void Init()
    {
        base.Init();
        Highlighting(ObjectQuestData.IsHighlight);
    }

    public virtual void BottlesClear()
    {
        CheckObjAnswerDelegate = null;
        base.Init();
        // With one bottle the list is emptied. Otherwise only the last-added bottle is removed, so
        // with two bottles the first one stays.
        if (Bottles.Count == 1)
        {
            Bottles.Clear();
        }
        else
        {
            Bottles.Remove(Bottles.LastOrDefault());
        }
        Highlighting(ObjectQuestData.IsHighlight);
    }


    protected virtual void OnCollisionEnter(Collision collision)
    {
        Scen5DragObj bottle;
        if ((bottle = (collision.transform.GetComponent<Scen5DragObj>())) && !Bottles.Contains(bottle))
        {
            Bottles.Add(bottle);
            CheckIsClear();
        }
    }


    protected virtual void OnCollisionExit(Collision collision)
    {
        Scen5DragObj bottle;
        if (bottle = (collision.transform.GetComponent<Scen5DragObj>()))
        {
            Bottles.Remove(bottle);
        }
    }

    protected virtual void CheckBottlepare()
    {

    }

    public override void Highlighting(bool IsActive)
    {
        if (IsActive == false)
        {
            return;
        }
        // The highlight shows only on this area's own quest step. The component is added once and
        // reused, and on other steps an existing highlight is hidden and reset.
        if (GUIManager_PC.Instance != null && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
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
