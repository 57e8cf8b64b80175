/*
 * Returns any dragged label that falls into this trigger to its start position.
 */
using UnityEngine;

public class Scen2BottomCensor_PC : MonoBehaviour
{

    DragObj Obj;

    void OnTriggerEnter(Collider other)
    {
        if (Obj = other.GetComponent<DragObj>())
        {
            Obj.OnDefaultPos();
        }
    }
}
