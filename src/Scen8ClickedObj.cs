/*
 * Clickable object whose Init applies the quest row's highlight flag. Its CheckIsClear switches
 * the view: it enables WashObject and Watercamera, stops the highlight animation, deactivates the
 * main camera's GameObject and reports success. SetObjectData repeats the base lookup of the quest
 * row and localized name without calling the base method.
 */
using UnityEngine;
using HighlightingSystem;
using Fluvio.Runtime;

public class Scen8ClickedObj : ClickedObj
{
    public GameObject WashObject;
    public GameObject Watercamera;

    public override void Init()
    {
        base.Init();
        // Runs after base.Init has loaded ObjectQuestData, so IsHighlight comes from the current
        // row.
        Highlighting(ObjectQuestData.IsHighlight);
    }
    public override void CheckIsClear()
    {
        WashObject.SetActive(true);
        highlightingObject.HideAni();
        highlightingObject.ResetAni();
        Watercamera.SetActive(true);
        Camera.main.gameObject.SetActive(false);
        // Runs after the camera switch, so listeners see the Watercamera view already active.
        CheckObjAnswerDelegate(this.gameObject, true);
    }

    //아이템 데이터 받아오는 함수
    public override void SetObjectData()
    {
        IsGetQuestData = true;
        GUIManager_PC.Instance.GetQuestData(ref ObjectQuestData, this.gameObject.name);
        Debug.Log("*****ObjectName : " + ObjectQuestData.TargetObjectName);

        for (int i = 0; i < GUIManager_PC.Instance.CsvObejctDatas.Count; i++)
        {
            if (GUIManager_PC.Instance.CsvObejctDatas[i].TargetObjectName == this.gameObject.name)
            {
                this.ObjectName = new ObjectName(GUIManager_PC.Instance.CsvObejctDatas[i].KR_name, GUIManager_PC.Instance.CsvObejctDatas[i].EN_name);
            }
        }
    }
}
