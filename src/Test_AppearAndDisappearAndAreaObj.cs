/*
 * Holds two quest object types. AppearObj checks itself as soon as its quest data loads, if an
 * answer callback is registered. If its action is appear or disappear for the current quest
 * number, it shows or hides itself and reports a correct answer; otherwise it only logs. AreaQbj
 * reacts when an object tagged Player enters it on its own quest step. It then sets IsClear,
 * reports a correct answer if its action is approach, and deactivates itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AppearObj : DefaultObj
{

    public override void Init()
    {
        base.Init();
    }

    public override void CheckIsClear()
    {

        if (ObjectQuestData.TargetObjectName != string.Empty && ObjectQuestData.Content_Action == Content_Action.APPEAR
            && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            // base.SetActive skips this class's logging override.
            base.SetActive(true);
            CheckObjAnswerDelegate(this.gameObject, true);
        }
        else if (ObjectQuestData.TargetObjectName != string.Empty && ObjectQuestData.Content_Action == Content_Action.DISAPPEAR
               && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            base.SetActive(false);
            CheckObjAnswerDelegate(this.gameObject, true);
        }
        else
        {
            Debug.Log("******" + "올바른 스탭에 선택하시지 않았습니다.");
        }
    }

    public override void SetActive(bool IsActive)
    {
        base.SetActive(IsActive);

        Debug.Log("&&&&&SetActive");

    }

    public override void SetObjectData()
    {
        base.SetObjectData();

        // Without a registered callback the check is skipped, because CheckIsClear calls the
        // delegate directly.
        if (CheckObjAnswerDelegate != null)
        {
            CheckIsClear();
        }
        else
        {
            Debug.Log("이것은 할당되지 않은 오브젝트의 CheckIsClear입니다.");
        }

        Debug.Log("*****AppearObj");
    }

    public override void RegisterObjAnswer(CheckObjAnswer checkObjAnswer)
    {
        base.RegisterObjAnswer(checkObjAnswer);
    }
}
public class AreaQbj : DefaultObj
{

    public override void CheckIsClear()
    {

        if (ObjectQuestData.TargetObjectName != string.Empty && ObjectQuestData.Content_Action == Content_Action.APPROACH
            && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            CheckObjAnswerDelegate(this.gameObject, true);
        }
    }

    public override void SetObjectData()
    {
        base.SetObjectData();
        Debug.Log("*****AreaObject");
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        // Before the area's own step the Player passes through and the area stays for that step.
        if (other.gameObject.tag == "Player" && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            Debug.Log("***** Player가 Area 안에 들어 갔음.");
            IsClear = true;
            CheckIsClear();
            gameObject.SetActive(false);
        }
    }
}
