/*
 * Shows and hides the language-option tooltip, setting its text in Korean or English from the
 * saved "isKorean" preference each time it appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OptionBtnScript : MonoBehaviour
{
    public GameObject OptionBtnTooltip;
    EventSystem evSys;
    // Use this for initialization
    void Start()
    {
        // GameObject.Find needs an object named exactly "EventSystem" in the scene; otherwise Find
        // returns null and GetComponent throws.
        evSys = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowOptionBtnTooltip()
    {
        OptionBtnTooltip.SetActive(true);
        // GetInt returns 0 when the key is missing, so English is shown until a preference is
        // saved.
        if (PlayerPrefs.GetInt("isKorean") == 1)
        {
            OptionBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "언어 설정";
        }
        else
        {
            OptionBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "Language";
        }
    }
    public void HideOptionBtnTooltip()
    {
        OptionBtnTooltip.SetActive(false);
    }
}
