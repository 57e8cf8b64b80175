/*
 * Acts as a grabbable GHS label card whose use action steps through five pages and shows the
 * matching sprite from the scenario manager on its canvas. The current page in SelectedLabelPage
 * is what the bottle reads when the card's 2ndCollider child reports attachment through
 * LabelAttachedToBottle. InitializeStatus resets the attachment, the effect and that child's
 * flags, but keeps the current page.
 */
namespace VRTK.Examples
{
    using UnityEngine;
    using UnityEngine.UI;

    public class GHSLabelActionScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased = false;
        public bool GrabbingNow = false;
        public GameObject VRSceneManager = null;
        public GameObject ChemicalBottle = null;
        public bool LabelAttachedToBottle = false;
        public GameObject Tooltips = null;
        /// <summary>
        /// Ranges over 1 to 5; the bottle uses it as an index into five textures, and this class
        /// uses it as an index into the manager's sprite array.
        /// </summary>
        public int SelectedLabelPage = 1;


        

        /// <summary>
        /// Each use advances the page and wraps 5 back to 1, e.g. 4 becomes 5 and 5 becomes 1. It
        /// then updates the image and plays the page-flip sound through the manager.
        /// </summary>
        public override void StartUsing(VRTK_InteractUse usingObject)
        {
            base.StartUsing(usingObject);

            if (SelectedLabelPage == 5)
                SelectedLabelPage = 1;
            else
                SelectedLabelPage++;

            FlipGHSLabelPage(SelectedLabelPage);

            VRSceneManager.GetComponent<PracticeScenario2Manager>().PlayUISound("PageFlipping");
            Debug.Log("StartUsing " + SelectedLabelPage);
        }

        public override void StopUsing(VRTK_InteractUse usingObject)
        {
            base.StopUsing(usingObject);
        }

        private void FlipGHSLabelPage(int pageNum)
        {
            string labelImageNumber = GetLabelImageByNumber(pageNum);
            // The manager's GHSLabelImageSprite must hold at least five sprites, one per page at
            // index pageNum - 1.
            transform.Find("Canvas").transform.Find("LabelImage").GetComponent<Image>().sprite = VRSceneManager.GetComponent<PracticeScenario2Manager>().GHSLabelImageSprite[pageNum - 1];
        }

        /// <summary>
        /// Returns an empty string outside 1 to 5.
        /// </summary>
        private string GetLabelImageByNumber(int pageNum)
        {
            string labelImage = string.Empty;

            switch (pageNum)
            {
                case 1:
                    labelImage = "SN2_GHS_Label_01";
                    break;
                case 2:
                    labelImage = "SN2_GHS_Label_02";
                    break;
                case 3:
                    labelImage = "SN2_GHS_Label_03";
                    break;
                case 4:
                    labelImage = "SN2_GHS_Label_04";
                    break;
                case 5:
                    labelImage = "SN2_GHS_Label_05";
                    break;
            }

            return labelImage;
        }

        /// <summary>
        /// Covers 1 to 9, more than the five pages the use action reaches; other numbers give an
        /// empty string.
        /// </summary>
        private string GetLabelNameByNumber(int pageNum)
        {
            string labelImage = string.Empty;

            switch (pageNum)
            {
                case 1:
                    labelImage = "Corrosion";
                    break;
                case 2:
                    labelImage = "Environment";
                    break;
                case 3:
                    labelImage = "Exclamation Mark";
                    break;
                case 4:
                    labelImage = "Exploding Bomb";
                    break;
                case 5:
                    labelImage = "Flame";
                    break;
                case 6:
                    labelImage = "Flame Over Circle";
                    break;
                case 7:
                    labelImage = "Gas Cylinder";
                    break;
                case 8:
                    labelImage = "Health Hazard";
                    break;
                case 9:
                    labelImage = "Skull And Crossbones";
                    break;
            }

            return labelImage;
        }


        protected void Start()
        {

        }

        protected override void Update()
        {
            base.Update();
        }

        public override void Grabbed(VRTK_InteractGrab currentGrabbingObject)
        {
            base.Grabbed(currentGrabbingObject);
            GrabbingNow = true;
            // Grabbing hides the label's tooltip; it is not shown again here.
            Tooltips.transform.Find("GHSLabelTooltip").gameObject.SetActive(false);
        }

        public override void Ungrabbed(VRTK_InteractGrab previousGrabbingObject)
        {
            base.Ungrabbed(previousGrabbingObject);
            GrabbingNow = false;
            GrabbedAndReleased = true;
        }

        public void Effect3DTurnOnOff(bool onOff)
        {
            transform.Find("Effect_06").gameObject.SetActive(onOff);
        }

        /// <summary>
        /// Clearing LabelAttachedToBottle also keeps the bottle's Update from reapplying a label
        /// after the bottle's own status is reset.
        /// </summary>
        public void InitializeStatus()
        {
            LabelAttachedToBottle = false;
            Effect3DTurnOnOff(false);
            transform.Find("2ndCollider").GetComponent<GHSLabel2ndColliderScript>().InitializeStatus();
        }
    }
}
