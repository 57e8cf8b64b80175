using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the quest targets of a PC scene and the scene's main animator. FHQFrame looks targets up
/// here by name and activates them, so the list keeps inactive objects too: the scene sets it, and
/// when it is left empty it is filled in Awake with every DefaultObj under this object, inactive
/// ones included.
/// </summary>
public class QuestTargetManager : Singleton<QuestTargetManager>
{
    public GameObject[] TargetObjectList;

    /// <summary>
    /// The scene's main animation (FHAFrame starts it with "StartAni").
    /// </summary>
    public Animator PlayAnimator;

    protected virtual void Awake()
    {
        if (TargetObjectList == null || TargetObjectList.Length == 0)
        {
            List<GameObject> targets = new List<GameObject>();
            foreach (DefaultObj obj in GetComponentsInChildren<DefaultObj>(true))
            {
                targets.Add(obj.gameObject);
            }
            TargetObjectList = targets.ToArray();
        }
    }

    /// <summary>
    /// True while the current state of PlayAnimator has not played through once (normalizedTime
    /// below 1); false without an animator.
    /// </summary>
    public bool AnimatorIsPlaying()
    {
        if (PlayAnimator == null)
        {
            return false;
        }
        return PlayAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
    }
}
