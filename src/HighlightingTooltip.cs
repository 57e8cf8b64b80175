using System.Collections;
using System.Collections.Generic;
using VRTK;
using UnityEngine;

/// <summary>
/// Pulses a VRTK tooltip's container and line colours toward TobeColor while isHighlighting is set.
/// Unlike the other highlighters, Update only calls HighlightColor and never UnHighlightColor.
/// Clearing the flag stops the pulse but leaves the last colours, so UnHighlightColor must be
/// called to restore them.
/// </summary>
public class HighlightingTooltip : MonoBehaviour
{
	public bool isHighlighting = false;
	Color OriginalColor;

	public Color TobeColor = Color.cyan;
	public float timeDuration = 5.0f;

	// Use this for initialization
	void Start()
	{
		// The line colour is also reset to this container colour on restore.
		OriginalColor = transform.GetComponent<VRTK_ObjectTooltip>().containerColor;
	}

	// Update is called once per frame
	void Update()
	{
		if (isHighlighting)
		{
			HighlightColor(TobeColor, timeDuration);
		}
	}

	public void HighlightColor(Color ChangingColor, float duration)
	{
		if (duration > 0.0f)
		{
			isHighlighting = true;
			TobeColor = ChangingColor;
			timeDuration = duration;
			StartCoroutine(CycleColor(transform.GetComponent<VRTK_ObjectTooltip>(), OriginalColor, ChangingColor, duration));
		}
	}

	public void UnHighlightColor()
	{
		isHighlighting = false;
		StopCoroutine(CycleColor(transform.GetComponent<VRTK_ObjectTooltip>(), transform.GetComponent<VRTK_ObjectTooltip>().containerColor, TobeColor, timeDuration));
		transform.GetComponent<VRTK_ObjectTooltip>().containerColor = OriginalColor;
		transform.GetComponent<VRTK_ObjectTooltip>().lineColor = OriginalColor;
	}

	public IEnumerator CycleColor(VRTK_ObjectTooltip script, Color startColor, Color endColor, float duration)
	{
		float elapsedTime = 0.0f;

		// Stops after duration seconds or once the flag clears. Both colours follow
		// PingPong(Time.time, 1), a 2 s cycle, and the endpoints swap after half of duration.
		while (elapsedTime <= duration && isHighlighting)
		{
			elapsedTime += Time.deltaTime;

			if (elapsedTime <= duration / 2.0f)
			{
				script.containerColor = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, 1));
				script.lineColor = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, 1));
			}
			else
			{
				script.containerColor = Color.Lerp(endColor, startColor, Mathf.PingPong(Time.time, 1));
				script.lineColor = Color.Lerp(endColor, startColor, Mathf.PingPong(Time.time, 1));
			}
			yield return null;
		}
	}
}
