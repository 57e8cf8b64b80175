using UnityEngine;
using VRTK; 

public class GrapAnimation : MonoBehaviour
{
	public Animation animationTimeline;
	public VRTK_ControllerEvents VRTK_CE;

	void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Speed 0 holds the "Grib" clip on the given time, so the trigger value drives the pose.
	/// </summary>
	public void SetFrame(float frame)
	{
		animationTimeline["Grib"].speed = 0.0f;
		animationTimeline["Grib"].time = frame;
		animationTimeline.Play("Grib");
	}

	// Update is called once per frame
	void Update ()
	{
		SetFrame(VRTK_CE.triggerAxis.x);
	}
}
