/*
 * Shared LeanTween helpers for UI moves, arrow pulsing, camera fly-ins and button scaling, reached
 * through one cached instance.
 */
using System;
using UnityEngine;

public class LeanTweenManager : MonoBehaviour
{
    private static LeanTweenManager _instance;

    public static LeanTweenManager Instance
    {
        get
        {
            // The instance is looked up on "[GameManager]" without a null check, so a missing
            // object throws here.
            if (_instance == null)
            {
                var obj = GameObject.Find("[GameManager]");
                _instance = obj.GetComponent<LeanTweenManager>();
            }
            return _instance;
        }
    }

    public void SetMoveAnchoredPosition(RectTransform targetRectTransform , Vector2 movePostion, float setTime)
    {
        // The tween runs from the current anchoredPosition to movePostion. It is tied to the
        // target's GameObject, so LeanTween.cancel on that object stops it.
        LeanTween.value(targetRectTransform.gameObject,
            targetRectTransform.anchoredPosition,
            movePostion,
            setTime)
          .setOnUpdate((Vector2 val) =>
          {
              targetRectTransform.anchoredPosition = val;
          });
    }

    public void ArrowLoopPingPong(GameObject targetObj)
    {
        // The target is scaled to 1.3 times its current scale and back, repeating. A scale of 1
        // pulses between 1 and 1.3 every 0.8 s.
        LeanTween.scale(targetObj, targetObj.transform.localScale * 1.3f, 0.8f).setLoopPingPong();
    }


    public void GotoTheCamera(GameObject MoveObject, Action ActiveAction)
    {
        // The destination is the camera position at call time. The move and the 90° rotation run
        // together for 1.5 s, and only the move triggers ActiveAction.
        LeanTween.move(MoveObject, Camera.main.transform.position, 1.5f).setOnComplete(ActiveAction);
        LeanTween.rotateAround(MoveObject, Vector3.left, 90f, 1.5f);
    }

    public void ActiveButton(GameObject targetObj)
    {
        LeanTween.scale(targetObj, new Vector3(1.2f, 1.2f, 1.2f), 0.3f).setEase(LeanTweenType.pingPong);
    }

    public void DefaultButton(GameObject targetObj)
    {
        LeanTween.scale(targetObj, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.pingPong);
    }

    public void ResetScale(GameObject gameObject)
    {
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
