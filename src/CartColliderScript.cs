/*
 * Counts how many chemical bottles are touching the cart, keeping separate name lists for objects
 * whose names start with "ChemicalBottle1" and "ChemicalBottle2". OnCollisionEnter adds a bottle
 * and opens a three-second window in which Update keeps the CollidedNow flag set. While that flag
 * is set, OnCollisionExit ignores bottles leaving, so only exits after the window can lower the
 * count. Update raises TwoBottlesMoved once the combined count reaches two. InitializeStatus puts
 * all of this shared state back to its starting values.
 */
using System.Collections.Generic;
using UnityEngine;

public class CartColliderScript : MonoBehaviour
{
    /// <summary>
    /// Latched flag read by other code: it turns true at a count of two or more and is cleared only
    /// by InitializeStatus.
    /// </summary>
    public bool TwoBottlesMoved;
    public int CollidedObjNumber;
    /// <summary>
    /// The name most recently added to each group's list. A second enter from that same object is
    /// not counted again.
    /// </summary>
    private string prevCollidedName1;
    private string prevCollidedName2;
    public List<string> CollisionObjectList1 = new List<string>();
    public List<string> CollisionObjectList2 = new List<string>();
    /// <summary>
    /// Set by every counted enter. While it is true, exits are not processed.
    /// </summary>
    private bool CollidedNow;
    private float CollisionTime;
    /// <summary>
    /// Length of the exit-ignore window in seconds. The window is timed from when CollidedNow first
    /// became true, and later enters inside the window do not restart it.
    /// </summary>
    private float CollisionCheckDelay = 3;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Once set, TwoBottlesMoved stays true until InitializeStatus, even if bottles are later
        // removed.
        if (CollidedObjNumber >= 2)
        {
            TwoBottlesMoved = true;
            Debug.Log(string.Join(", ", CollisionObjectList1) + "/ " + string.Join(", ", CollisionObjectList2));
        }

        // Timer example: a bottle enters at t=0, so CollidedNow is true. Once the deltaTime total
        // reaches 3 at t=3, the flag clears and CollisionTime goes back to 0.
        if (CollidedNow == true)
        {
            CollisionTime += Time.deltaTime;
            if (CollisionTime >= CollisionCheckDelay)
            {
                CollisionTime = 0;
                CollidedNow = false;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Cart Collision Enter");
        Debug.Log(prevCollidedName1 + "/ " + collision.transform.name + "/ " + collision.transform.parent.name);

        // Example: A enters, so list1 is [A] and the count is 1. A enters again and is skipped
        // because it matches prevCollidedName1. B enters, so list1 is [A,B], the count is 2, and
        // the next Update sets TwoBottlesMoved.
        if (prevCollidedName1 != collision.transform.name && collision.transform.name.StartsWith("ChemicalBottle1"))
        {
            Debug.Log("Entered here");
            prevCollidedName1 = collision.transform.name;
            CollisionObjectList1.Add(collision.transform.name);
            CollidedObjNumber += 1;
            CollidedNow = true;
        }
        else if (prevCollidedName2 != collision.transform.name && collision.transform.name.StartsWith("ChemicalBottle2"))
        {
            Debug.Log("Entered here2");
            prevCollidedName2 = collision.transform.name;
            CollisionObjectList2.Add(collision.transform.name);
            CollidedObjNumber += 1;
            CollidedNow = true;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        // An exit is handled only after the enter window has ended. It removes the matching name
        // from that group's list and lowers the count.
        if (collision.transform.name.StartsWith("ChemicalBottle1") && CollidedNow == false)
        {
            for (int i = 0; i < CollisionObjectList1.Count; i++)
            {
                if (collision.transform.name == CollisionObjectList1[i])
                {
                    CollisionObjectList1.RemoveAt(i);
                    CollidedObjNumber -= 1;
                    // Points the duplicate guard at the last name left in the list, so that bottle
                    // has to leave before it can be counted on a new enter. An empty list clears
                    // the guard.
                    if (CollisionObjectList1.Count > 0)
                    {
                        prevCollidedName1 = CollisionObjectList1[CollisionObjectList1.Count - 1];
                    }
                    else
                    {
                        prevCollidedName1 = string.Empty;
                    }
                }
            }
        }
        else if (collision.transform.name.StartsWith("ChemicalBottle2") && CollidedNow == false)
        {
            for (int i = 0; i < CollisionObjectList2.Count; i++)
            {
                if (collision.transform.name == CollisionObjectList2[i])
                {
                    CollisionObjectList2.RemoveAt(i);
                    CollidedObjNumber -= 1;
                    if (CollisionObjectList2.Count > 0)
                    {
                        prevCollidedName2 = CollisionObjectList2[CollisionObjectList2.Count - 1];
                    }
                    else
                    {
                        prevCollidedName2 = string.Empty;
                    }
                }
            }
        }
        Debug.Log("CollidedObjNumber = " + CollidedObjNumber);
    }

    /// <summary>
    /// Clears the counters, both lists, the duplicate guards and the timer, and lowers
    /// TwoBottlesMoved, so counting starts again from zero.
    /// </summary>
    public void InitializeStatus()
    {
        CollidedObjNumber = 0;
        TwoBottlesMoved = false;
        CollisionObjectList1.Clear();
        CollisionObjectList2.Clear();
        prevCollidedName1 = string.Empty;
        prevCollidedName2 = string.Empty;
        CollidedNow = false;
        CollisionTime = 0;
    }
}
