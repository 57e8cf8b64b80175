/*
 * Acts as a bottle that checks which hazard label is dropped on it. When a dragged label enters
 * its trigger, the label's current picture index becomes the selection. That selection is compared
 * with the FHFTQ2 frame's first correct page number, and the result goes to the answer callback as
 * true or false. ChangeBottleLabel shows an attached label using a material and texture chosen by
 * page index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scen2BottleActionObj : DefaultObj
{
    protected bool IsEnter;
    protected int SelectedNum = -1;
    public int AnswerNum = -1;
    List<Texture> labelTexture = new List<Texture>();

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    public override void Init()
    {
        base.Init();
        LoadSprite();
    }
    public virtual void SettingAnswer()
    {
        // The answer is re-read from the scene frame on each check, so the FHFTQ2 object must
        // exist whenever a label arrives.
        AnswerNum = GameObject.Find("FHFTQ2").GetComponent<FHFTQ2Frame>().CorrectPageNum[0];
    }

    protected virtual void LoadSprite()
    {
        // Clearing first keeps the list at five textures, indices 0 to 4, even when Init runs more
        // than once.
        labelTexture.Clear();
        labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_01_WS"));
        labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_02_WS"));
        labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_03_WS"));
        labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_04_WS"));
        labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_05_WS"));
    }

    //데이터뷰 이미자 체크.
    void OnTriggerEnter(Collider other)
    {
        DragObj Drag;
        // Anything without a DragObj is ignored. A label counts on entry alone, with no release
        // needed.
        if (Drag = other.GetComponent<Collider>().GetComponent<DragObj>())
        {
            SelectedNum = Drag.ImageChangeNum;
            IsEnter = true;
            CheckIsClear();
        }
    }

    void OnTriggerExit(Collider other)
    {
        IsEnter = false;
    }

    public override void CheckIsClear()
    {
        SettingAnswer();


        if (SelectedNum == AnswerNum)
        {
            CheckObjAnswerDelegate(this.gameObject, true);
        }
        else
        {
            CheckObjAnswerDelegate(this.gameObject, false);
        }
    }

    public void ChangeBottleLabel(int labelPage)
    {
        Debug.Log("ChangeBottleLabel");

        string imageName = GetLabelImageByNumber(labelPage);


        transform.Find("AttachedLabel").gameObject.SetActive(true);
        // Material numbers start at 1 while pages start at 0, so page 2 loads PalcycF_03 and
        // texture index 2. labelPage must stay within 0 to 4 for the texture list.
        Material attatchedLabelMaterial = Resources.Load<Material>("Scenario2/Material/PalcycF_0" + (labelPage + 1));
        transform.Find("AttachedLabel").GetComponent<MeshRenderer>().material = attatchedLabelMaterial;
        transform.Find("AttachedLabel").GetComponent<MeshRenderer>().material.mainTexture = labelTexture[labelPage];
    }

    string GetLabelImageByNumber(int pageNum)
    {
        string imageName = string.Empty;

        // Pages 0 to 8 map to names; any other number returns an empty string.
        switch (pageNum)
        {
            case 0:
                imageName = "GHSLabel_01";
                break;
            case 1:
                imageName = "GHSLabel_02";
                break;
            case 2:
                imageName = "GHS_ExclamationMark";
                break;
            case 3:
                imageName = "GHS_ExplodingBomb";
                break;
            case 4:
                imageName = "GHS_Flame";
                break;
            case 5:
                imageName = "GHS_FlameOverCircle";
                break;
            case 6:
                imageName = "GHS_GasCylinder";
                break;
            case 7:
                imageName = "GHS_HealthHazard";
                break;
            case 8:
                imageName = "GHS_SkullAndCrossbones";
                break;
        }

        return imageName;
    }
}
