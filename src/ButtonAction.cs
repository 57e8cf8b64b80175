/*
 * Button hover effects. ActiveButton grows the target to 1.2 scale over 0.6 s, and DefaultButton
 * returns it to 1 over 0.5 s.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {
    
	public void ActiveButton(GameObject targetObj)
    {
        LeanTween.scale(targetObj, new Vector3(1.2f, 1.2f, 1.2f), 0.6f).setEase(LeanTweenType.easeOutBack);
    }

    public void DefaultButton(GameObject targetObj)
    {
        LeanTween.scale(targetObj, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack);
    }
}
