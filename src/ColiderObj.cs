/*
 * Keeps IsColider true from a trigger enter until the next trigger exit, and logs both events.
 */
using UnityEngine;

public class ColiderObj : MonoBehaviour
{
    public bool IsColider;

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter");
        IsColider = true;
    }

    private void OnTriggerExit(Collider other)
    {
        Debug.Log("OnTriggerExit");
        IsColider = false;
    }
}
