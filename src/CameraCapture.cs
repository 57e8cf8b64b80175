using UnityEngine;

/// <summary>
/// Capture settings only; Update does nothing.
/// </summary>
public class CameraCapture : MonoBehaviour
{
    int num;
    string path = @"D:\00_user\04_Project\01_Sample(2018)\99_캡처";
    string name = "캡처";
    string jpgvalue = ".jpg";

    // Update is called once per frame
    void Update()
    {
    }
}
