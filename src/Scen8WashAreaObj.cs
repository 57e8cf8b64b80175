/*
 * Area object that highlights itself through a HighlightEvent_Evbevio component, added on first
 * use, while its quest row is the current quest. It hides that highlight when the quest differs,
 * or when a Player-tagged collider enters, which also sets IsClear and calls CheckIsClear.
 */
using UnityEngine;
using Fluvio.Runtime;

public class Scen8WashAreaObj : AreaQbj
{
    protected HighlightEvent_Evbevio highlightingObject;

    public override void Init()
    {
        base.Init();
        Highlighting(ObjectQuestData.IsHighlight);
    }

    public override void Highlighting(bool IsActive)
    {
        // A false flag returns at once, so Highlighting(false) from the base OnDisable hides
        // nothing here.
        if (!IsActive) return;

        if (GUIManager_PC.Instance != null)
        {
            if (GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)

            {
                // The component is added and initialised only once; later calls just show it
                // again.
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
        }
        if (GUIManager_PC.Instance != null && highlightingObject != null)
            if (GUIManager_PC.Instance != null)
            {
                // Applies on every call with a true flag, including after the component was shown
                // for an earlier quest.
                if (GUIManager_PC.Instance.QuestNumber != ObjectQuestData.Number)
                {
                    highlightingObject.HideAni();
                    highlightingObject.ResetAni();
                }
            }
    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            Debug.Log("***** Player가 Area 안에 들어 갔음.");
            IsClear = true;
            CheckIsClear();
            if (highlightingObject != null)
            {
                highlightingObject.HideAni();
                highlightingObject.ResetAni();
            }
        }
    }
}
