using UnityEngine;

/// <summary>
/// Turns the tooltip to the camera's rotation rather than toward the camera position, so it stays
/// flat to the view and is not mirrored.
/// </summary>
public class StudyTooltipLook : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (transform.position + Camera.main.transform.rotation * Vector3.forward, Camera.main.transform.rotation * Vector3.up);
	}
}
