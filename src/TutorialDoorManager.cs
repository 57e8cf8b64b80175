using UnityEngine;

/// <summary>
/// Needs an Animator with a "DoorOpen" trigger on the same object.
/// </summary>
public class TutorialDoorManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenTheDoor(){
		Debug.Log ("Door Manager Open the Door");
		this.GetComponent<Animator>().SetTrigger ("DoorOpen");
	}
}
