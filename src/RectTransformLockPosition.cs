/*
 * Each frame pins this RectTransform to its Awake world position and local X and Z, keeping only
 * its current local Y, and logs local Y about once a second.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class RectTransformLockPosition : MonoBehaviour
{
	private RectTransform rectTransform;
	private Vector3 startPosition;
	private Vector3 startLocalPosition;
	private float yStartResolution;
	private float diffY;
	private float ratioY = 1.0f;

	private float timer = 0.0f;

	protected void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		startPosition = transform.position;
		startLocalPosition = transform.localPosition;
		yStartResolution = Screen.height;
	}

	private void Update()
	{
		if(transform.localPosition.y != 0.0f)
		{
		}

		timer += Time.deltaTime;

		if(timer >= 1.0f)
		{
			// Resetting to 0 rather than subtracting 1 lets the log interval run slightly past a
			// second.
			timer = 0.0f;
			Debug.Log("yPosition = " + transform.localPosition.y);
		}

		// calculate position; local y is read before the reset so it keeps its move
		float y = rectTransform.localPosition.y;
		rectTransform.position = startPosition;
		rectTransform.localPosition = new Vector3(startLocalPosition.x, y, startLocalPosition.z);
	}
}
