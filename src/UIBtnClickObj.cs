/*
 * UI button quest object. Init wires the Button's onClick to CheckIsClear and applies the quest
 * row's highlight flag to a Highlighting2DUI. CheckIsClear reports success only for a CLICK row
 * whose quest number is the current one.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Highlighting2DUI))]
public class UIBtnClickObj : DefaultObj
{
    private Button button;
    private Highlighting2DUI highlighting2dUi;

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Each Init takes its onClick listener off before adding it, so one click calls CheckIsClear
    /// once however often Init runs.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Needs a Button on the same GameObject; RequireComponent only guarantees the
        // Highlighting2DUI.
        button = transform.GetComponent<Button>();

        if (transform.GetComponent<Highlighting2DUI>())
        {
            highlighting2dUi = transform.GetComponent<Highlighting2DUI>();
        }

        button.onClick.RemoveListener(CheckIsClear);
        button.onClick.AddListener(CheckIsClear);
        Highlighting(ObjectQuestData.IsHighlight);
    }

    public override void CheckIsClear()
    {
        // A row with an empty TargetObjectName, a non-CLICK action or another quest number makes
        // the click do nothing.
        if (ObjectQuestData.TargetObjectName != string.Empty &&
            ObjectQuestData.Content_Action == Content_Action.CLICK)
        {
            if (GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
            {
                CheckObjAnswerDelegate(this.gameObject, true);
            }
        }
    }

    public override void Highlighting(bool IsHighlight)
    {
        if (highlighting2dUi)
        {
            highlighting2dUi.isHighlighting = IsHighlight;
        }
    }
}
