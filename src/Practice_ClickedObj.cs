using UnityEngine;

/// <summary>
/// Clicked practice object with no clear check of its own.
/// </summary>
public class Practice_ClickedObj : DefaultObj {
	
    public override void CheckIsClear()
    {
        
    }

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
