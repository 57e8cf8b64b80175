/*
 * Static helpers for counting the files in a folder and setting one layer across an object's whole
 * hierarchy.
 */
using UnityEngine;
using System.IO;

public class Utility : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static int FileCount(string path)
    {
        int count = 0;
        if (Directory.Exists(path))
        {
            count = Directory.GetFiles(path).Length;
        }
        return count;
    }

    public static void SetLayerOnAll( GameObject obj, int layer)
    {
        // Includes the object itself and inactive children.
        foreach( Transform tr in obj.GetComponentsInChildren<Transform>( true ) )
            tr.gameObject.layer = layer;
    }
}
