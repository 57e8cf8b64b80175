/*
 * Shows and hides a close-button tooltip, setting its child "Text" label from the PlayerPrefs
 * "isKorean" flag each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseBtnScript : MonoBehaviour
{
	public GameObject CloseBtnTooltip;

	UnityEngine.EventSystems.EventSystem evSys;

	// Use this for initialization
	void Start ()
	{
		evSys = GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ShowCloseBtnTooltip()
	{
		CloseBtnTooltip.SetActive(true);

		// GetInt returns 0 for an unset key, so English is the default label.
		if(PlayerPrefs.GetInt("isKorean") == 1)
		{
			CloseBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "닫기";
		}
		else
		{
			CloseBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "Close Menu";
		}
	}

	public void HideCloseBtnTooltip()
	{
		CloseBtnTooltip.SetActive(false);
	}
}
