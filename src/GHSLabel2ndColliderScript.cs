/*
 * Watches for three named colliders entering this trigger during step 5 of the scenario manager.
 * Once it has seen all three, it marks the parent label as attached and has the chemical bottle
 * show the label's selected page.
 */
using UnityEngine;

public class GHSLabel2ndColliderScript : MonoBehaviour {
    public GameObject VRSceneManager = null;
    public GameObject ChemicalBottle = null;
    public bool BottleTouched = false;
    public bool BCollide1 = false;
    public bool BCollide2 = false;
    public bool BCollide3 = false;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hits only count while the manager's nowStep is 5. The three flags build up across separate
    /// enter events, so the label is applied on the event that brings the last missing one, in any
    /// order.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (VRSceneManager.GetComponent<PracticeScenario2Manager>().nowStep == 5)
        {
            if (other.gameObject.transform.name == "1BCollider")
                BCollide1 = true;
            if (other.gameObject.transform.name == "2BCollider")
                BCollide2 = true;
            if (other.gameObject.transform.name == "3BCollider")
                BCollide3 = true;

            if (BCollide1 && BCollide2 && BCollide3)
            {
                Debug.Log("All Collider Trigger!!");
                transform.parent.GetComponent<VRTK.Examples.GHSLabelActionScript>().LabelAttachedToBottle = true;
                ChemicalBottle.GetComponent<VRTK.Examples.BottleActionScript>().ChangeBottleLabel(transform.parent.GetComponent<VRTK.Examples.GHSLabelActionScript>().SelectedLabelPage);
                BottleTouched = true;
            }
        }
    }

    /// <summary>
    /// Leaving clears the attached state but keeps the three flags. Until InitializeStatus runs,
    /// any later enter during step 5 reapplies the label at once.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.transform.name == "2ndCollider")
        {
            transform.parent.GetComponent<VRTK.Examples.GHSLabelActionScript>().LabelAttachedToBottle = false;
            BottleTouched = false;
        }
    }

    public void InitializeStatus()
    {
        BottleTouched = false;
        BCollide1 = false;
        BCollide2 = false;
        BCollide3 = false;
    }
}
