using UnityEngine;

public class FollowingGuideScript : MonoBehaviour {
    public GameObject EyeCamera;
    private float distanceFromCamera = 4.32f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        SetUpMainMenuPositionAndRotation();
	}




    /// <summary>
    /// MenuPanel을 보이는 방향대로 셋팅 하는 기능. 
    /// </summary>
    void SetUpMainMenuPositionAndRotation()
    {

        // Faces the same way as the camera rather than toward it, taking the camera's up so the
        // panel rolls with the view.
        transform.LookAt(transform.position + EyeCamera.transform.rotation * Vector3.forward, EyeCamera.transform.rotation * Vector3.up);

        Vector3 frontPosOfEyeCamera = EyeCamera.transform.position + EyeCamera.transform.forward * distanceFromCamera;

        // X eases 10% of the gap per frame, Z snaps to the target and Y is never changed, so the
        // panel keeps its starting height.
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, frontPosOfEyeCamera.x, 0.1f), transform.position.y, frontPosOfEyeCamera.z);

        


    }



}
