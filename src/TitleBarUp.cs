/*
 * When the pointer leaves, the target slides from its current anchoredPosition to (0, 59) over 0.6
 * s.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TitleBarUp : MonoBehaviour, IPointerExitHandler
{
	public RectTransform target;

	public void OnPointerExit(PointerEventData eventData)
	{
		LeanTween.value(target.gameObject,
			target.anchoredPosition,
			new Vector2(0, 59),
			0.6f)
		  .setOnUpdate((Vector2 val) =>
		  {
			  target.anchoredPosition = val;
		  });
	}
}
