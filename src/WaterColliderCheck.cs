using UnityEngine;

/// <summary>
/// On scenario 8's water collider under the tap: leftHandDone and rightHandDone turn true when a
/// collider of the left or right hand enters it, and stay true. A hand is known by the scene
/// manager's hand objects (PracticeScenario8Manager on "VRSceneManager": the controllers, hands,
/// arms and their models) that the collider is part of.
/// </summary>
public class WaterColliderCheck : MonoBehaviour
{
    public bool leftHandDone;
    public bool rightHandDone;

    private void OnTriggerEnter(Collider other)
    {
        Transform hand = other.transform;

        PracticeScenario8Manager manager = FindObjectOfType(typeof(PracticeScenario8Manager)) as PracticeScenario8Manager;
        if (manager != null)
        {
            if (IsPartOf(hand, manager.LeftController, manager.LeftHand, manager.LeftArm, manager.LeftShortHandModel, manager.LeftLongArmModel))
            {
                leftHandDone = true;
                return;
            }
            if (IsPartOf(hand, manager.RightController, manager.RightHand, manager.RightArm, manager.RightShortHandModel, manager.RightLongArmModel))
            {
                rightHandDone = true;
            }
        }
    }

    private bool IsPartOf(Transform target, params GameObject[] parts)
    {
        for (Transform t = target; t != null; t = t.parent)
        {
            foreach (GameObject part in parts)
            {
                if (part != null && t == part.transform)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
