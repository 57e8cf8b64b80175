using UnityEngine;

public class View : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // A scale of 1 renders the eye textures at the device's default resolution.
        UnityEngine.XR.XRSettings.eyeTextureResolutionScale = 1;
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
