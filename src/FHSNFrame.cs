/*
 * Narration-only step: Init blocks input and, if ExpGuideNarr has entries, plays the first clip
 * and waits until PracticeAnimManager reports it has stopped, then advances Manager. With no
 * entries it logs an error and the step does not advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHSNFrame : DefaultFrame
{
    public override void Init(CsvReaderContent csvReaderContent)
    {
        Manager.Instance.UI_IsOpen = true;

        if (PracticeAnimManager.Instance.ExpGuideNarr.Count != 0)
        {
            StartCoroutine(PlayNarration());
        }
        else
        {
            Debug.LogError("Count is 0");
        }
    }

    public virtual IEnumerator PlayNarration()
    {
        PracticeAnimManager.Instance.PlayNarration(PracticeAnimManager.Instance.ExpGuideNarr[0]);
        yield return new WaitUntil(() => PracticeAnimManager.Instance.IsPlayNarration() == false);

        Manager.Instance.NextStep();
    }
    protected override void ButtonImageChange()
    {
    }
}
