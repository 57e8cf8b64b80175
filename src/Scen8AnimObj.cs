/*
 * Area object that sets its Animator's StartAni flag on start. It reports a correct answer when
 * its quest row is an APPROACH action for the current quest number.
 */
using UnityEngine;

public class Scen8AnimObj : AreaQbj
{
    public Animator MainAnimator;
    
    private bool AnimationStarted;
    public float AnimationTimer;
    

    protected override void Start()
    {
        base.Start();

        MainAnimator.SetBool("StartAni", true);

        AnimationStarted = true;
        AnimationTimer = 0.0f;
    }

    public override void CheckIsClear()
    {
        if (ObjectQuestData.TargetObjectName != string.Empty &&
            ObjectQuestData.Content_Action == Content_Action.APPROACH)
        {
            if (GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
            {
                // Needs a listener attached through RegisterObjAnswer, or invoking the delegate
                // throws.
                CheckObjAnswerDelegate(this.gameObject, true);
            }
        }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }
}
