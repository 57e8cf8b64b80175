using UnityEngine;
using System.Collections;
/// <summary>
/// Cabinet door that toggles open and closed, gated by the practice step counter instead of the
/// quest number.
/// </summary>
public class DoorActionObj : ActionObj
{
    bool IsOpen = false;
    public override void CheckIsClear()
    {
        if (ObjectQuestData.TargetObjectName != string.Empty && ObjectQuestData.Content_Action == Content_Action.USECLICK)
        {
            // Only steps 1 and 5 allow the door to be used; other clicks are ignored.
            if (PracticeDefaultManager.Instance.stepCount == 1 || PracticeDefaultManager.Instance.stepCount == 5)
            {
                if (IsOpen == false)
                {
                    animator.SetBool("Open", true);
                    animator.SetBool("Close", false);
                }
                else
                {
                    animator.SetBool("Open", false);
                    animator.SetBool("Close", true);
                }
                // A click during the animation restarts the wait, so the state flips and the answer
                // is sent once.
                StopAllCoroutines();
                StartCoroutine(DelayActive());
            }

        }
    }

    public override IEnumerator DelayActive()
    {
        // Opening waits for the "CabinetDoorOpen2" clip to finish; closing just waits a fixed 1
        // second.
        if (IsOpen == false)
        {
            yield return new WaitUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsName("CabinetDoorOpen2") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f);
        }
        else
        {
            yield return new WaitForSeconds(1.0f);
        }
        // State flips only after the wait, so a second click during the animation still sees the
        // old state and sets the same animation again.
        IsOpen = !IsOpen;

        if (CheckObjAnswerDelegate != null)
        {
            CheckObjAnswerDelegate(this.gameObject, true);
        }
        else
        {
            Debug.LogWarning("이벤트가 등록이 되어 있지 않습니다.");
        }


    }

    /// <summary>
    /// Replaces the base data load; the name loop keeps the last CSV row matching this GameObject's
    /// name.
    /// </summary>
    public override void SetObjectData()
    {
        IsGetQuestData = true;
        GUIManager_PC.Instance.GetQuestData(ref ObjectQuestData, gameObject.name);

        Debug.Log("*****ObjectName : " + ObjectQuestData.TargetObjectName);

        for (int i = 0; i < GUIManager_PC.Instance.CsvObejctDatas.Count; ++i)
        {
            if (GUIManager_PC.Instance.CsvObejctDatas[i].TargetObjectName == gameObject.name)
            {
                ObjectName = new ObjectName(GUIManager_PC.Instance.CsvObejctDatas[i].KR_name,
                    GUIManager_PC.Instance.CsvObejctDatas[i].EN_name);
            }
        }
    }

    protected override void Start()
    {
        // Base Start is skipped; data is loaded when the GUI manager raises its object event,
        // which the base OnEnable subscribes to.
    }
}
