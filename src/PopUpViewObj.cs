using UnityEngine;


public class PopUpViewObj : MonoBehaviour
{
    public float DistanceToCameraValue;
    public Camera3DViewer camera3DViewer;

    private GameObject Pivot;

    private void Start()
    {
        // The first child is the pivot, so the prefab needs at least one child. It is passed as
        // both the pivot and the look target.
        Pivot = transform.GetChild(0).gameObject;

        // This only logs. The Init call below still runs with a null viewer.
        if (camera3DViewer == null)
            Debug.Log("Error...");

        camera3DViewer.Init(Pivot, Pivot, DistanceToCameraValue, 0, 0, 0, 0);
    }
}
