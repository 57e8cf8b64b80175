/*
 * Extends ClickedObj with a tooltip object: entering the 3D view hides ToolTipObj, and SetActive
 * shows it again after the base behaviour, whatever IsActive is; the other overrides only call the
 * base.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(HighlighterController))]
[RequireComponent(typeof(CompoundObjectController))]
public class PracticeClickedObj : ClickedObj
{

    // GameObject Setting
    public GameObject ToolTipObj;


    protected override void OnEnable()
    {
        base.OnEnable();
    }

    #region Process Funtion
    public override void Init()
    {
        base.Init();

    }

    public override void Active3DView()
    {
        base.Active3DView();
        ToolTipObj.SetActive(false);
    }

    public override void SetObjectData()
    {
        base.SetObjectData();

    }
    #endregion

    public override void SetActive(bool IsActive)
    {
        base.SetActive(IsActive);
        ToolTipObj.SetActive(true);
    }

}
