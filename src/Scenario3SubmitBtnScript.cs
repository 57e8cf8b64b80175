using UnityEngine;

/// <summary>
/// Sets the submit button label from the language setting each time it is enabled.
/// </summary>
public class Scenario3SubmitBtnScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Unlike the managers this skips HasKey, but GetInt returns 0 for a missing key, so the
        // English fallback is the same.
        if (PlayerPrefs.GetInt("isKorean") == 1)
        {             
            transform.GetComponent<UnityEngine.UI.Text>().text = "선택완료";
        }
        else
        {
            transform.GetComponent<UnityEngine.UI.Text>().text = "Submit";
        }
    }
}
