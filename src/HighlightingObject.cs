/*
 * Pulses this renderer's material colour between its starting colour and TobeColor while
 * isHighlighting is set. Update checks the flag every frame, calling HighlightColor while it is
 * true and UnHighlightColor while false, so the public flag alone turns the effect on or off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HighlightingObject : MonoBehaviour
{
	public bool isHighlighting = false;
	Color OriginalColor;

	public Color TobeColor = Color.cyan;
	public float timeDuration = 5.0f; 
	
	// Use this for initialization
	void Start ()
	{
		// Reading material gives this renderer its own instance, whose colour at Start is what
		// UnHighlightColor restores.
		OriginalColor = transform.GetComponent<Renderer>().material.color;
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
			StartCoroutine(CycleColor(transform.GetComponent<Renderer>().material, OriginalColor, ChangingColor, duration));
		}
	}

	public void UnHighlightColor()
	{
		isHighlighting = false;
		StopCoroutine(CycleColor(transform.GetComponent<Renderer>().material, transform.GetComponent<Renderer>().material.color, TobeColor, timeDuration));
		transform.GetComponent<Renderer>().material.color = OriginalColor;
	}

	public IEnumerator CycleColor(Material material, Color startColor, Color endColor, float duration)
	{
		float elapsedTime = 0.0f;

		// Materials without a _Color property are skipped. The blend follows PingPong(Time.time,
		// 1), a 2 s cycle, and the second half of duration swaps the endpoints.
		while (elapsedTime <= duration && isHighlighting)
		{
			elapsedTime += Time.deltaTime;

			if (elapsedTime <= duration / 2.0f)
			{
				if (material.HasProperty("_Color"))
				{
					material.color = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, 1));
				}
			}
			else
			{
				if (material.HasProperty("_Color"))
				{
					material.color = Color.Lerp(endColor, startColor, Mathf.PingPong(Time.time, 1));
				}

			}
			yield return null;
		}
	}
}
