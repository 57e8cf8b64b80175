/*
 * Shows and hides the home-button tooltip, choosing its "Text" label language from the PlayerPrefs
 * "isKorean" flag each time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnScreen : MonoBehaviour
{
	public GameObject HomeBtnTooltip;

	UnityEngine.EventSystems.EventSystem evSys;

	// Use this for initialization
	void Start()
	{
		evSys = GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void ShowHomeBtnTooltip()
	{
		HomeBtnTooltip.SetActive(true);

		// An unset key reads as 0, giving the English label.
		if (PlayerPrefs.GetInt("isKorean") == 1)
		{
			HomeBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "메인 화면";
		}
		else
		{
			HomeBtnTooltip.transform.Find("Text").GetComponent<Text>().text = "Main Screen";
		}
	}

	public void HideHomeBtnTooltip()
	{
		HomeBtnTooltip.SetActive(false);
	}
}
