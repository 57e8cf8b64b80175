/*
 * Runs on each trigger child set up by CollisionCheck and reports contacts with objects tagged
 * Wall or MoveObj to the parent's CollisionCheck. mOtherColliders counts distinct touching
 * colliders. The child is added to the parent on its first contact and removed only when the last
 * contact exits.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionCheckChild : MonoBehaviour
{
    public int mChildID = -1;
    public List<Collider> mOtherColliders = new List<Collider>();

    string[] ExceptionObjectName = new string[] { "Carpet(Clone)", "Dice(Clone)", "DVDPlayer(Clone)", "Globe(Clone)",
        "Lamp(Clone)", "Stone(Clone)", "Table_Bottle(Clone)", "TeaSet(Clone)" };

    /// <summary>
    /// Returns true when the parent's name exactly matches any entry in ExceptionObjectName.
    /// Instantiated copies carry the "(Clone)" suffix, so the entries include it.
    /// </summary>
    bool CheckNoneTriggerObject()
    {
        bool result = false;
        for (int i = 0; i < ExceptionObjectName.Length; i++)
        {
            if (ExceptionObjectName[i].Equals(transform.parent.name))
                result = true;
        }

        return result;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall" || other.tag == "MoveObj")
        {
            Debug.Log(transform.parent.name);
            CollisionCheck colCheck = transform.parent.GetComponent<CollisionCheck>();
            if (colCheck != null)
            {
                if (!mOtherColliders.Contains(other))
                {
                    mOtherColliders.Add(other);
                    colCheck.AddChildTrigger(transform.GetComponent<CollisionCheckChild>());
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Wall" || other.tag == "MoveObj")
        {
            CollisionCheck colCheck = transform.parent.GetComponent<CollisionCheck>();
            if (colCheck != null)
            {
                if (mChildID == 1) Debug.Log("other Count0 : " + mOtherColliders.Count + " / " + other, transform);
                // Removing a collider that was never recorded leaves the list unchanged. The count
                // check below then decides.
                mOtherColliders.Remove(other);
                if (mChildID == 1) Debug.Log("other Count1 : " + mOtherColliders.Count, transform);
                // At zero the parent drops this child. A second call for a child already removed
                // leaves the parent list as it is.
                if (mOtherColliders.Count == 0) colCheck.RemoveChildTrigger(transform.GetComponent<CollisionCheckChild>());
            }
        }
    }
}
