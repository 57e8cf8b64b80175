using UnityEngine;
using VRTK;
using UnityEngine.UI;

/// <summary>
/// Scene component whose Start and Update bodies are empty, so it adds no behaviour.
/// </summary>
public class Scenario2QuizManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
