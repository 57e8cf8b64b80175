/*
 * Shows and hides the sound button's tooltip, filling its "Text" child with a Korean or English
 * label each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class SountBtnScript : MonoBehaviour
{
    public GameObject SoundBtnTooltip;
    private EventSystem evSys;

    // Use this for initialization
    void Start()
    {
        evSys = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowSoundBtnTooltip()
    {
        SoundBtnTooltip.SetActive(true);

        // PlayerPrefs.GetInt returns 0 for a missing key, so without a saved preference the label
        // is English.
        if (PlayerPrefs.GetInt("isKorean") == 1)
        {
            SoundBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "사운드 On/Off";
        }
        else
        {
            SoundBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "Sound On/Off";
        }
    }

    public void HideSoundBtnTooltip()
    {
        SoundBtnTooltip.SetActive(false);
    }
}
