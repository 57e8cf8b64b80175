/*
 * Tracks whether a grabbable bottle is held now and whether it has been released at least once, so
 * the scenario manager can tell when it was picked up and put down. Grabbing it also hides its
 * tooltip.
 */
namespace VRTK.Examples
{
    using UnityEngine;

    public class Scenario1BottleScript : VRTK_InteractableObject
    {
        public bool GrabbedAndReleased = false;
        public bool GrabbingNow = false;
        public GameObject ToolTips;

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

        protected override void Update()
        {
            
            base.Update();
        }

        public override void Grabbed(VRTK_InteractGrab currentGrabbingObject)
        {
            base.Grabbed(currentGrabbingObject);
            GrabbingNow = true;
            Debug.Log("Grabbed");
            // Requires a child named NitricAcidBottleTooltip under ToolTips.
            ToolTips.transform.Find("NitricAcidBottleTooltip").gameObject.SetActive(false);
        }

        public override void Ungrabbed(VRTK_InteractGrab previousGrabbingObject)
        {
            base.Ungrabbed(previousGrabbingObject);
            Debug.Log("Ungrabbed");
            GrabbingNow = false;
            // GrabbedAndReleased is never cleared here, so it stays true after the first release.
            GrabbedAndReleased = true;
        }
    }
}
