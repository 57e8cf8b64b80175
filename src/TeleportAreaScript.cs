using UnityEngine;

public class TeleportAreaScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable (){
		// Needs a HighlightingObject on the same object, or this throws.
		GetComponent<HighlightingObject> ().isHighlighting = true;
	}

	void OnDisable (){
		GetComponent<HighlightingObject> ().isHighlighting = false;
	}
}
