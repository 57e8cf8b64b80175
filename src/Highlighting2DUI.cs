/*
 * Pulses a UI Image between its starting colour and TobeColor while isHighlighting is set. Update
 * checks the flag every frame, calling HighlightColor while it is true and UnHighlightColor while
 * false, so setting the flag from outside starts or stops the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Highlighting2DUI : MonoBehaviour
{
	public bool isHighlighting = false;
	Color OriginalColor;

	public Color TobeColor = Color.red;
	public float timeDuration = 5.0f;

	void Start()
	{
		// The colour at Start is what UnHighlightColor restores.
		OriginalColor = transform.GetComponent<UnityEngine.UI.Image>().color;
	}

	// Update is called once per frame
	void Update ()
	{
		if (isHighlighting)
		{
			HighlightColor(TobeColor, timeDuration);
		}
		else
		{
			UnHighlightColor();
		}
	}

	public void HighlightColor(Color ChangingColor, float duration)
	{
		if (duration > 0.0f)
		{
			isHighlighting = true;
			TobeColor = ChangingColor;
			timeDuration = duration;
			StartCoroutine(CycleColor(transform.GetComponent<UnityEngine.UI.Image>(), OriginalColor, ChangingColor, duration));
		}
	}

	public void UnHighlightColor()
	{
		isHighlighting = false;
		StopCoroutine(CycleColor(transform.GetComponent<UnityEngine.UI.Image>(), transform.GetComponent<UnityEngine.UI.Image>().color, TobeColor, timeDuration));
		transform.GetComponent<UnityEngine.UI.Image>().color = OriginalColor;
	}

	public IEnumerator CycleColor(UnityEngine.UI.Image img, Color startColor, Color endColor, float duration)
	{
		float elapsedTime = 0.0f;

		// Ends after duration seconds or once the flag clears. PingPong(Time.time, 1) runs the
		// blend 0→1→0 every 2 s, independent of elapsed time, and the second half of duration
		// swaps the endpoints.
		while (elapsedTime <= duration && isHighlighting)
		{
			elapsedTime += Time.deltaTime;

			if (elapsedTime <= duration / 2.0f)
			{
				img.color = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, 1));
			}
			else
			{
				img.color = Color.Lerp(endColor, startColor, Mathf.PingPong(Time.time, 1));
			}
			yield return null;
		}
	}
}
