/*
 * A grabbable, usable VRTK object that notifies GroundPlacementController. Using it calls
 * ReleaseSelfClicked. While it is held, it is registered through SetResetObject unless isCPO is
 * set. Update also applies a Y rotation scaled by rotSpd and frame time.
 */
using UnityEngine;
using VRTK;

public class CubeController : VRTK_InteractableObject {
    private float rotSpd;

    void Start()
    {

    }

    public override void StartUsing(VRTK_InteractUse currentUsingObject)
    {
        base.StartUsing(currentUsingObject);

        Singleton<GroundPlacementController>.Instance.ReleaseSelfClicked();
        Debug.Log("Use");
    }

    public override void StopUsing(VRTK_InteractUse previousUsingObject)
    {
        base.StopUsing(previousUsingObject);

        Debug.Log("UnUse");
    }

    protected override void Update()
    {
        base.Update();

        if (IsGrabbed() && !Singleton<GroundPlacementController>.Instance.isCPO)
            Singleton<GroundPlacementController>.Instance.SetResetObject(this.gameObject);

        transform.Rotate(new Vector3(0, rotSpd * Time.deltaTime, 0));
    }
}
