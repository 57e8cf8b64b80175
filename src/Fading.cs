/*
 * Draws a full-screen texture in OnGUI whose alpha moves by fadeDir × fadeSpeed per second,
 * clamped to 0–1, and starts a fade from opaque whenever a scene loads.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;
	private int drawDepth = -1000;
	protected float alpha = 1.0f;
	protected int fadeDir = -1;

	void OnGUI()
	{
		// At the default speed of 0.3, a fade from 1 down to 0 takes about 3.3 s.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	public float BeginFade(int direction)
	{
		fadeDir = direction;
		alpha = 1;
		return (fadeSpeed);
	}

	void OnLevelWasLoaded(int level)
	{
		BeginFade(-1);
	}
}
