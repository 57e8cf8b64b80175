/*
 * Tracks whether any collider child of a placed object touches a wall or another movable object,
 * and mirrors that into GroundPlacementController.isMoveObjectCollision. Awake turns each child
 * collider into a trigger and adds a CollisionCheckChild, which reports back through
 * AddChildTrigger and RemoveChildTrigger. mTouchChilds holds the children currently in contact.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionCheck : MonoBehaviour
{
    private List<CollisionCheckChild> mTouchChilds = new List<CollisionCheckChild>();

    void Awake()
    {
        MakeColCheckChild(true);
    }

    public void MakeColCheckChild(bool _b)
    {
        Collider col = null;
        int id = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            col = transform.GetChild(i).GetComponent<Collider>();
            if (col != null)
            {
                if (_b)
                {
                    // Ids count only children that have a Collider. With children [mesh, box,
                    // box], the two boxes get 0 and 1.
                    col.gameObject.AddComponent<CollisionCheckChild>().mChildID = id;
                    col.isTrigger = true;
                }
                else
                {
                    col.isTrigger = false;
                    Destroy(col.gameObject.GetComponent<CollisionCheckChild>());
                }
                id++;
            }
        }
    }

    public void AddChildTrigger(CollisionCheckChild _childScript)
    {
        if (!mTouchChilds.Contains(_childScript))
        {
            mTouchChilds.Add(_childScript);
            if (mTouchChilds.Count > 0) Singleton<GroundPlacementController>.Instance.isMoveObjectCollision = true;
        }
    }

    public void RemoveChildTrigger(CollisionCheckChild _childScript)
    {
        mTouchChilds.Remove(_childScript);
        if (mTouchChilds.Count == 0) Singleton<GroundPlacementController>.Instance.isMoveObjectCollision = false;
    }
}
