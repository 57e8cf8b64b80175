using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Logs every collision; the check for a parent named "Cart" has an empty body.
/// </summary>
public class Scenario5BottleColliderScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Label Collision Enter");

        if (collision.transform.parent != null && collision.transform.parent.name == "Cart")
        {
        }
    }

}
