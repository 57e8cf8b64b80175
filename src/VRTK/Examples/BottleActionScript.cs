/*
 * Shows a chosen GHS label on the chemical bottle by enabling its AttachedLabel child and giving
 * it a material and one of five label textures loaded from Resources. The label page comes from
 * the GHS label object, either pushed directly through ChangeBottleLabel or picked up in Update
 * when that label reports itself attached. BottleLabelChanged stops Update from reapplying the
 * label every frame, until InitializeStatus hides the label and clears the flag. Grab callbacks
 * track holding state and hide the bottle's tooltip.
 */
namespace VRTK.Examples
{
    using System.Collections.Generic;
    using UnityEngine;

    public class BottleActionScript : VRTK_InteractableObject
    {

        public bool GrabbedAndReleased = false;
        public bool GrabbingNow = false;
        public GameObject GHSLabel = null;
        public bool BottleLabelChanged = false;
        public GameObject Tooltips = null;
        public int AttachedLabelPage = 1;
        /// <summary>
        /// Holds five textures in page order, so page n uses index n - 1; it is filled in OnEnable
        /// and refilled in ChangeBottleLabel.
        /// </summary>
        private List<Texture> labelTexture = new List<Texture>();

        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }

        protected void Start()
        {

        }

        protected override void OnEnable()
        {
            labelTexture.Clear();
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_01_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_02_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_03_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_04_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_05_WS"));
            Debug.Log("labelTexture count = " + labelTexture.Count);
        }

        protected override void Update()
        {
            base.Update();
            // Polls the label object each frame; once the label is attached this fires a single
            // time, because ChangeBottleLabel sets BottleLabelChanged.
            if(GHSLabel.GetComponent<GHSLabelActionScript>().LabelAttachedToBottle && !BottleLabelChanged)
            {
                Debug.Log("Received Signal");
                ChangeBottleLabel(GHSLabel.GetComponent<GHSLabelActionScript>().SelectedLabelPage);
            }
        }

        public override void Grabbed(VRTK_InteractGrab currentGrabbingObject)
        {
            base.Grabbed(currentGrabbingObject);
            GrabbingNow = true;
            Tooltips.transform.Find("ChemicalBottleTooltip").gameObject.SetActive(false);
        }

        public override void Ungrabbed(VRTK_InteractGrab previousGrabbingObject)
        {
            base.Ungrabbed(previousGrabbingObject);
            GrabbingNow = false;
            // GrabbedAndReleased stays true after the first release; nothing in this class clears
            // it.
            GrabbedAndReleased = true;
        }

        /// <summary>
        /// labelPage must be 1 to 5, because it indexes the five-entry texture list at labelPage -
        /// 1. It also picks the material by being appended after a zero, e.g. page 3 loads
        /// Scenario2/Material/PalcycF_03 and gets texture index 2.
        /// </summary>
        public void ChangeBottleLabel(int labelPage)
        {
            Debug.Log("ChangeBottleLabel");
            AttachedLabelPage = labelPage;

            // The list is rebuilt before indexing, so the texture lookup does not depend on
            // OnEnable having run.
            labelTexture.Clear();
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_01_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_02_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_03_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_04_WS"));
            labelTexture.Add(Resources.Load<Texture>("Scenario2/GHS_Page/SN2_GHS_Label_05_WS"));
            Debug.Log("AttachedLabelPage = " + AttachedLabelPage + "/Count = " + labelTexture.Count);
            string labelImageNumber = GetLabelImageByNumber(labelPage);
            transform.Find("AttachedLabel").gameObject.SetActive(true);
            transform.Find("AttachedLabel").GetComponent<MeshRenderer>().material = Resources.Load<Material>("Scenario2/Material/PalcycF_0" + labelPage.ToString());
            // The material is assigned first and its texture then replaced, so the page's texture
            // shows on the freshly loaded material.
            transform.Find("AttachedLabel").GetComponent<MeshRenderer>().material.mainTexture = labelTexture[(labelPage - 1)];
            BottleLabelChanged = true;
        }

        /// <summary>
        /// Maps 1 to 9 to image names and returns an empty string for any other number.
        /// </summary>
        private string GetLabelImageByNumber(int pageNum)
        {
            string labelImage = string.Empty;

            switch (pageNum)
            {
                case 1:
                    labelImage = "GHSLabel_01";
                    break;
                case 2:
                    labelImage = "GHSLabel_02";
                    break;
                case 3:
                    labelImage = "GHS_ExclamationMark";
                    break;
                case 4:
                    labelImage = "GHS_ExplodingBomb";
                    break;
                case 5:
                    labelImage = "GHS_Flame";
                    break;
                case 6:
                    labelImage = "GHS_FlameOverCircle";
                    break;
                case 7:
                    labelImage = "GHS_GasCylinder";
                    break;
                case 8:
                    labelImage = "GHS_HealthHazard";
                    break;
                case 9:
                    labelImage = "GHS_SkullAndCrossbones";
                    break;
            }

            return labelImage;
        }

        /// <summary>
        /// Toggles only the Effect_06 child; the highlight is switched off and the color set to
        /// white whatever onOff is.
        /// </summary>
        public void Effect3DTurnOnOff(bool onOff)
        {
            transform.Find("AttachedLabel").transform.Find("Effect_06").gameObject.SetActive(onOff);
            transform.Find("AttachedLabel").GetComponent<HighlightingObject>().isHighlighting = false;
            transform.Find("AttachedLabel").GetComponent<Renderer>().material.color = Color.white;
        }

        /// <summary>
        /// Clearing BottleLabelChanged re-arms the check in Update, so the label reappears as soon
        /// as the label object is again marked attached.
        /// </summary>
        public void InitializeStatus()
        {
            transform.Find("AttachedLabel").gameObject.SetActive(false);
            BottleLabelChanged = false;
        }
    }
}
