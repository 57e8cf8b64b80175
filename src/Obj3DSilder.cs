/*
 * Ties a UI slider to the 3D viewer camera's distance. The slider value is pushed on enable, on
 * each change, and after each plus or minus button step.
 */
using UnityEngine;
using UnityEngine.UI;


public class Obj3DSilder : MonoBehaviour {

    public Camera3DViewer camera3DViewer;

    private Slider Slider;
    public float Adjustvalue = 0.1f;

    // Use this for initialization
    void Awake ()
    {
        Slider = gameObject.GetComponent<Slider>();
	}
	
    public void OnEnable()
    {
        SliderValueChange();
    }
	public void SliderValueChange()
    {
        camera3DViewer.SetCameraDistance(Slider.value);
    }

    public void SetExpandBtn()
    {
        // The slider keeps the value within its own range.
        Slider.value += Adjustvalue;
        SliderValueChange();
    }
    public void SetReduceBtn()
    {
        Slider.value -= Adjustvalue;
        SliderValueChange();
    }
}
