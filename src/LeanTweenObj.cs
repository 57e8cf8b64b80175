/*
 * Stores a move target and duration, and MoveActive tweens the RectTransform there through
 * LeanTweenManager.
 */
using UnityEngine;

public class LeanTweenObj : MonoBehaviour
{
    public RectTransform rectTransform;
    public Vector2 movePostion;

    public float LeanTweenTime;

    public virtual void MoveActive()
    {
        LeanTweenManager.Instance.SetMoveAnchoredPosition(rectTransform,movePostion,LeanTweenTime);
    }
}
