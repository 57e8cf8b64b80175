/*
 * Shows and hides the go-to-practice tooltip, choosing its "Text" label language from the
 * PlayerPrefs "isKorean" flag whenever it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoPracticeBtnScript : MonoBehaviour
{
	public GameObject GoPracticeTooltip;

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

	public void ShowGoPracticeTooltip()
	{
		GoPracticeTooltip.SetActive(true);

		// An unset key reads as 0, so any value other than 1 gives the English label.
		if (PlayerPrefs.GetInt("isKorean") == 1)
		{
			GoPracticeTooltip.transform.Find("Text").GetComponent<Text>().text = "실습으로 이동";
		}
		else
		{
			GoPracticeTooltip.transform.Find("Text").GetComponent<Text>().text = "Go to Practice";
		}
	}

	public void HideGoPracticeTooltip()
	{
		GoPracticeTooltip.SetActive(false);
	}
}
