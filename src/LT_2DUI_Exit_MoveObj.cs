/*
 * Plays this object's LeanTweenObj move when the pointer leaves it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LT_2DUI_Exit_MoveObj : LeanTweenObj,IPointerExitHandler
{
   public void OnPointerExit(PointerEventData eventData)
    {
        MoveActive();
    }
}
