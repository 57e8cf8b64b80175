/*
 * Switches the light off when a collider enters this trigger and on when one exits.
 */
using UnityEngine;

public class SwitchCollision : MonoBehaviour
{
    public Light light;

    void OnTriggerEnter(Collider other)
    {
        light.enabled = false;
    }

    void OnTriggerExit(Collider other)
    {
        light.enabled = true;
    }
}
