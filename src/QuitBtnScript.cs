/*
 * Shows and hides the quit button's tooltip, filling in its text in Korean or English from the
 * "isKorean" preference each time it is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class QuitBtnScript : MonoBehaviour
{
    public GameObject QuitBtnTooltip;
    EventSystem evSys;
    // Use this for initialization
    void Start()
    {
        // Looks up the scene object named "EventSystem"; if it is missing, GetComponent throws at
        // startup.
        evSys = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowQuitBtnTooltip()
    {
        QuitBtnTooltip.SetActive(true);
        // Only a stored value of 1 gives Korean; a missing key reads as 0 and gives English.
        if (PlayerPrefs.GetInt("isKorean") == 1)
        {
            QuitBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "프로그램 종료";
        }
        else
        {
            QuitBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "Quit Program";
        }
    }
    public void HideQuitBtnTooltip()
    {
        QuitBtnTooltip.SetActive(false);
    }
}
