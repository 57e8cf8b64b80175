/*
 * Drives the cursor and the highlight, with the same UI-cursor branch as the other targeting
 * classes. In the scene branch, the step check is left to
 * Practice5Manager.Instance.CheckCorrectStepObj. A left click on an accepted target calls
 * DefaultObj.CheckIsClear and then, if present, Scen5BookActionObj.Action. preCollider keeps the
 * last highlighted StudyCompoundObjectController so its highlight can be stopped when the ray
 * leaves DefaultObj targets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HighlightingSystem;

public class Scen5CameraTargeting : CameraTargeting
{
    public HighlightingRenderer highlightingRenderer;
    private StudyCompoundObjectController preCollider;

    public override void TargetingRaycast()
    {
        Transform target = null;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        // The UI branch needs UI_IsOpen to be true and the scene branch needs it to be false, so
        // at most one of them acts per call.
        if (PC_CharacterManager.Instance.IsActiveTopUI &&
            Manager.Instance.UI_IsOpen && cam != null)
        {
            //마우스 커서가 가르키는 방향 정보 받아오기
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);

            ped.position = Input.mousePosition;
            var results = new List<RaycastResult>();
            GraphicRayCaster.Raycast(ped, results);

            if (results.Count != 0)
            {
                GameObject g = results[0].gameObject;
                if (g.CompareTag("button"))
                {
                    CursorManager.Instance.SetCursorImage();
                }
                else
                {
                    CursorManager.Instance.DefaultCursorImage();
                }
            }
        }

        if (cam != null && !Manager.Instance.UI_IsOpen)
        {
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);

            RaycastHit hit;

            // Only colliders on targetObjectLayerMask within targetingRayLength count.
            if (Physics.Raycast(ray, out hit, targetingRayLength, targetObjectLayerMask))
            {
                //DefaultObj 컴포넌트가 있는 목표물을 바라봤을 때
                if (hit.collider.GetComponent<DefaultObj>())
                {
                    // Practice5Manager, not this class, decides which objects are correct at each
                    // step.
                    if (Practice5Manager.Instance.CheckCorrectStepObj(hit.collider))
                    {
                        CursorManager.Instance.LockOn();
                        EabledHighLight(hit.collider, true);

                        if (Input.GetMouseButtonDown(0))
                        {
                            if (hit.collider.GetComponent<DefaultObj>())
                            {
                                hit.collider.GetComponent<DefaultObj>().CheckIsClear();
                            }

                            // Checked separately from the DefaultObj call, so an object with both
                            // components gets CheckIsClear and then Action on the same click.
                            if (hit.collider.GetComponent<Scen5BookActionObj>())
                            {

                                hit.collider.GetComponent<Scen5BookActionObj>().Action();
                            }
                        }
                    }
                    else
                    {
                        // A DefaultObj at the wrong step gets LockNo and, if highlightable,
                        // NoTarget, and still becomes preCollider.
                        CursorManager.Instance.LockNo();
                        EabledHighLight(hit.collider, false);
                    }
                }
                else
                {
                    // Hitting an object without a DefaultObj ends the previous highlight.
                    if (preCollider != null)
                    {
                        preCollider.StopHighLighting();
                        preCollider = null;
                    }
                    CursorManager.Instance.LockOff();
                }
                target = hit.collider.transform;
            }
            else
            {
                // A ray that hits nothing has left every DefaultObj too.
                if (preCollider != null)
                {
                    preCollider.StopHighLighting();
                    preCollider = null;
                }
                CursorManager.Instance.LockOff();
            }
        }
    }

    /// <summary>
    /// Acts only on colliders with a StudyCompoundObjectController, which then also need a
    /// HighlighterController; otherwise preCollider keeps its old value.
    /// </summary>
    public void EabledHighLight(Collider collider, bool IsCorrect)
    {
        if (collider.GetComponent<StudyCompoundObjectController>())
        {
            preCollider = collider.GetComponent<StudyCompoundObjectController>();
            if (IsCorrect)
            {
                collider.GetComponent<HighlighterController>().MouseOver();
            }
            else
            {
                collider.GetComponent<HighlighterController>().NoTarget();
            }
        }
    }

    /// <summary>
    /// Transform overload with the same behaviour.
    /// </summary>
    public void EabledHighLight(Transform collider, bool IsCorrect)
    {
        if (collider.GetComponent<StudyCompoundObjectController>())
        {
            preCollider = collider.GetComponent<StudyCompoundObjectController>();
            if (IsCorrect)
            {
                collider.GetComponent<HighlighterController>().MouseOver();
            }
            else
            {
                collider.GetComponent<HighlighterController>().NoTarget();
            }
        }
    }


}
