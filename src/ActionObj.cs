/*
 * Plays a door-opening animation when this object is clicked on its own quest step, and reports
 * the answer only after the animation has finished. Its label shows the Korean or English name.
 * The label is refreshed on each language change and once more half a second after quest data
 * loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ActionObj : ClickedObj
{

    public Animator animator;
    public Text text;
    public override void CheckIsClear()
    {

        if (ObjectQuestData.TargetObjectName != string.Empty && ObjectQuestData.Content_Action == Content_Action.USECLICK
            && GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
        {
            animator.SetTrigger("DoorOpen");
            StartCoroutine(DelayActive());
        }

    }

    public virtual IEnumerator DelayActive()
    {
        // normalizedTime reaches 1.0 after the DoorOpen clip has played through one full length.
        yield return new WaitUntil(() => animator.GetCurrentAnimatorStateInfo(0).IsName("DoorOpen") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f);

        Debug.Log("문을 여시오!");

        CheckObjAnswerDelegate(this.gameObject, true);

    }

    public override void RegisterObjAnswer(CheckObjAnswer checkObjAnswer)
    {
        base.RegisterObjAnswer(checkObjAnswer);
    }

    public override void Init()
    {
        base.Init();
        Highlighting(ObjectQuestData.IsHighlight);
    }

    protected override void Start()
    {
        base.Start();
        TopMenuGUIManager.Instance.Kr_En_Init_event += Instance_Kr_En_Init_event;
    }

    protected virtual void Instance_Kr_En_Init_event()
    {
        text.text = GUIManager_PC.Instance.Language == Language.Kor ? ObjectName.KR_Name : ObjectName.EN_Name;
    }

    public override void SetObjectData()
    {
        base.SetObjectData();
        // Invoke finds the handler by its name string, so renaming that method silently stops this
        // delayed refresh.
        Invoke("Instance_Kr_En_Init_event", 0.5f);
    }
}
