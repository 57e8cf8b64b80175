/*
 * A grabbable chemical bottle identified by a group number and a bottle number. While it is held,
 * its tooltip is hidden and an info panel shows the sprite for that bottle. Releasing the bottle
 * hides the panel. InitializeStatus puts the bottle back at the world pose recorded in Start and
 * shows its tooltip again.
 */
namespace VRTK.Examples
{
    using UnityEngine;

    public class Scenario5BottleActionScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased;
        public bool GrabbingNow;
        /// <summary>
        /// Both numbers are joined with an underscore to pick the tooltip and the info sprite. For
        /// example, group 2 and bottle 3 give "BottleTooltip2_3" and "ChemicalMaterialInfo2_3".
        /// </summary>
        public int BottleGroupNum;
        public int BottleNum;
        public GameObject VRSceneManager;
        public GameObject Tooltips;
        public GameObject ChemicalInfoUI;
        public GameObject ChemicalInfoImageObj;

        private Vector3 originalPosition;
        private Quaternion originalRotation;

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
            // The world pose is recorded once, when the object first starts, and InitializeStatus
            // returns the bottle to it.
            originalPosition = this.transform.position;
            originalRotation = this.transform.rotation;
        }

        protected override void Update()
        {
            base.Update();
        }

        public override void Grabbed(VRTK_InteractGrab currentGrabbingObject)
        {
            base.Grabbed(currentGrabbingObject);
            GrabbingNow = true;
            if (Tooltips)
                this.Tooltips.transform.Find("BottleTooltip" + BottleGroupNum + "_" + BottleNum).gameObject.SetActive(false);
            ShowChemicalInfo();
        }

        public override void Ungrabbed(VRTK_InteractGrab previousGrabbingObject)
        {
            base.Ungrabbed(previousGrabbingObject);
            GrabbingNow = false;
            GrabbedAndReleased = true;

            HideChemicalInfo();
        }

        private void ShowChemicalInfo()
        {
            if (ChemicalInfoUI)
            {
                // ChemicalInfoImageObj is used only when ChemicalInfoUI is set. Both must be
                // assigned together.
                ChemicalInfoUI.SetActive(true);
                ChemicalInfoImageObj.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Scenario5/ChemicalMaterialInfo/ChemicalMaterialInfo" + BottleGroupNum + "_" + BottleNum);
            }
        }

        private void HideChemicalInfo()
        {
            // Checking activeSelf first avoids a redundant SetActive call when the panel is
            // already hidden.
            if (ChemicalInfoUI && ChemicalInfoUI.activeSelf)
            {
                ChemicalInfoUI.SetActive(false);
            }
        }

        public void Effect3DTurnOnOff(bool onOff)
        {
        }

        public void InitializeStatus()
        {
            this.transform.position = originalPosition;
            this.transform.rotation = originalRotation;
            if (Tooltips)
                this.Tooltips.transform.Find("BottleTooltip" + BottleGroupNum + "_" + BottleNum).gameObject.SetActive(true);
        }
    }
}
