/*
 * Adds a hover effect to a UI button: pointer enter and exit pass this GameObject to
 * LeanTweenManager's ActiveButton and DefaultButton. ResetScale runs on both enable and disable,
 * so each activation starts from LeanTweenManager's reset state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//버튼에 마우스 이펙트
public class UIButtonAction_PC : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        LeanTweenManager.Instance.ActiveButton(this.gameObject);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTweenManager.Instance.DefaultButton(this.gameObject);
    }
    private void OnEnable()
    {
        LeanTweenManager.Instance.ResetScale(this.gameObject);
    }
    private void OnDisable()
    {
        LeanTweenManager.Instance.ResetScale(this.gameObject);
    }
}
