/*
 * On start, passes its first child as the first two arguments of camera3DViewer.Init, together
 * with DistanceToCameraValue and four zeros.
 */
using UnityEngine;


public class PopUpViewObj : MonoBehaviour
{
    public float DistanceToCameraValue;
    public Camera3DViewer camera3DViewer;

    private GameObject Pivot;

    private void Start()
    {
        // Needs at least one child transform.
        Pivot = transform.GetChild(0).gameObject;

        // Without a viewer there is nothing to set up.
        if (camera3DViewer == null)
        {
            Debug.Log("Error...");
            return;
        }

        camera3DViewer.Init(Pivot, Pivot, DistanceToCameraValue, 0, 0, 0, 0);
    }
}
