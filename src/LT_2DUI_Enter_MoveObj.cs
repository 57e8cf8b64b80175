/*
 * Plays this object's LeanTweenObj move when the pointer enters it.
 */
using UnityEngine.EventSystems;

public class LT_2DUI_Enter_MoveObj : LeanTweenObj,IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        MoveActive();
    }
}
