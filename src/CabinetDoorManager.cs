/*
 * Drives a door's Animator through opposing "Open" and "Close" bool parameters, using isOpened so
 * each request only takes effect when it changes the door's state.
 */
using UnityEngine;

public class CabinetDoorManager : MonoBehaviour
{
    public bool isOpened = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OpenTheDoor()
    {
        // Repeated open calls do nothing, so the animation parameters are set only on a real
        // closed-to-open change.
        if(isOpened == false)
        {
            Debug.Log("Door Manager Open the Door");
            GetComponent<Animator>().SetBool("Open", true);
            GetComponent<Animator>().SetBool("Close", false);

            isOpened = true;
        }
    }
    public void CloseTheDoor()
    {
        // The mirror guard: closing an already closed door leaves the Animator untouched.
        if(isOpened == true)
        {
            Debug.Log("Door Manager Close the Door");
            GetComponent<Animator>().SetBool("Open", false);
            GetComponent<Animator>().SetBool("Close", true);

            isOpened = false;
        }
    }
}
