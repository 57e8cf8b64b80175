/*
 * Drives the cursor and the highlight, with the same UI-cursor branch as the other targeting
 * classes. In the scene branch, a left click on a target accepted for the current step calls its
 * DefaultObj.CheckIsClear. LeftDoor and RightDoor colliders without their own DefaultObj are
 * handled through their parent transform, which is highlighted and clicked in their place.
 * CheckCorrectStepObj maps stepCount 1 to 5 to the names allowed at each step. preCollider keeps
 * the last highlighted StudyCompoundObjectController so its highlight can be stopped when the ray
 * leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HighlightingSystem;

public class Scen3CameraTargeting : CameraTargeting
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
                    if (CheckCorrectStepObj(hit.collider))
                    {
                        CursorManager.Instance.LockOn();
                        EabledHighLight(hit.collider, true);

                        if (Input.GetMouseButtonDown(0))
                        {
                            if (hit.collider.GetComponent<DefaultObj>())
                            {
                                // Clicks reach CheckIsClear only for targets accepted at the
                                // current step; targets at the wrong step never get it.
                                hit.collider.GetComponent<DefaultObj>().CheckIsClear();
                            }
                            else
                            {
                                if (hit.collider.name == "LeftDoor" || hit.collider.name == "RightDoor")
                                {
                                    hit.collider.transform.parent.GetComponent<DefaultObj>().CheckIsClear();
                                }
                            }
                        }
                    }
                    else
                    {
                        CursorManager.Instance.LockNo();
                        EabledHighLight(hit.collider, false);
                    }
                }
                else if (hit.collider.name == "LeftDoor" || hit.collider.name == "RightDoor")
                {
                    // For a door leaf without a DefaultObj, the step check uses the leaf's own
                    // name, while the highlight and CheckIsClear go to its parent.
                    var parent = hit.collider.transform.parent;

                    if (CheckCorrectStepObj(hit.collider))
                    {
                        CursorManager.Instance.LockOn();
                        // The Transform overload lets the parent become preCollider when it
                        // carries a StudyCompoundObjectController.
                        EabledHighLight(parent, true);

                        if (Input.GetMouseButtonDown(0))
                        {
                            if (parent.GetComponent<DefaultObj>())
                            {
                                parent.GetComponent<DefaultObj>().CheckIsClear();
                            }
                        }
                    }
                    else
                    {
                        CursorManager.Instance.LockNo();
                        EabledHighLight(parent, false);
                    }
                }
                else
                {
                    // A hit on anything else drops the last highlight and unlocks the cursor.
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
    /// Stores preCollider only for colliders with a StudyCompoundObjectController, which then also
    /// need a HighlighterController.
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
    /// Same as the Collider overload but takes a Transform, so door parents can be highlighted.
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

    /// <summary>
    /// Each stepCount accepts its own names: 1 the doors, 2 ProtectCoat, 3 ExperimentGloves, 4
    /// ExperimentMask, 5 ExperimentGoggle or the doors; anything else is false. Example: LeftDoor
    /// is accepted at step 5 and rejected at step 3.
    /// </summary>
    public bool CheckCorrectStepObj(Collider collider)
    {
        if (Manager.Instance.stepCount == 1)
        {
            if (collider.name == "LeftDoor" || collider.name == "RightDoor")
                return true;
        }

        if (Manager.Instance.stepCount == 2)
        {
            if (collider.name == "ProtectCoat")
                return true;
        }

        if (Manager.Instance.stepCount == 3)
        {
            if (collider.name == "ExperimentGloves")
                return true;
        }

        if (Manager.Instance.stepCount == 4)
        {
            if (collider.name == "ExperimentMask")
                return true;
        }

        if (Manager.Instance.stepCount == 5)
        {
            if (
                collider.name == "ExperimentGoggle" ||
                collider.name == "LeftDoor" ||
                collider.name == "RightDoor"
                )
                return true;
        }

        return false;
    }
}
