/*
 * Two targeting overrides of CameraTargeting. CommonCameraTargeting only checks the UI under the
 * mouse and changes the cursor image when the first hit is tagged button. Scen2CameraTargeting
 * does the same UI check while a UI is open; otherwise it raycasts into the scene. There, a
 * DefaultObj accepted for the current stepCount gets the lock-on cursor and highlight, a left
 * click on it runs its PC_PracticeBookAction, and a rejected DefaultObj gets LockNo. preCollider
 * keeps the last highlighted StudyCompoundObjectController so its highlight can be stopped when
 * the ray leaves DefaultObj targets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HighlightingSystem;

public class CommonCameraTargeting : CameraTargeting
{
    public override void TargetingRaycast()
    {
        //마우스 커서가 가르키는 방향 정보 받아오기
        if (cam != null)
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);

            ped.position = Input.mousePosition;
            var results = new List<RaycastResult>();
            GraphicRayCaster.Raycast(ped, results);

            // With no UI under the cursor, the cursor image is left unchanged; only the first
            // result decides.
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
    }
}

public class Scen2CameraTargeting : CameraTargeting
{
    public HighlightingRenderer highlightingRenderer;
    private StudyCompoundObjectController preCollider;

    public override void TargetingRaycast()
    {
        Transform target = null;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        // This branch needs both the top UI to be active and a UI to be open, while the scene
        // branch below needs UI_IsOpen to be false, so at most one of the two acts per call.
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

            // Only colliders on targetObjectLayerMask within targetingRayLength are hit.
            if (Physics.Raycast(ray, out hit, targetingRayLength, targetObjectLayerMask))
            {
                //DefaultObj 컴포넌트가 있는 목표물을 바라봤을 때
                if (hit.collider.GetComponent<DefaultObj>())
                {
                    if (CheckCorrectStepObj(hit.collider))
                    {
                        CursorManager.Instance.LockOn();
                        // Passing the collider also stores its StudyCompoundObjectController, if
                        // it has one, in preCollider.
                        EabledHighLight(hit.collider, true);

                        if (Input.GetMouseButtonDown(0))
                        {
                            // Among accepted objects, only those with PC_PracticeBookAction react
                            // to a click.
                            if (hit.collider.GetComponent<PC_PracticeBookAction>())
                            {
                                hit.collider.GetComponent<PC_PracticeBookAction>().Action();
                            }
                        }
                    }
                    else
                    {
                        // A DefaultObj hovered at the wrong step still becomes preCollider, but it
                        // is shown with NoTarget instead of MouseOver.
                        CursorManager.Instance.LockNo();
                        EabledHighLight(hit.collider, false);
                    }
                }
                else
                {
                    // A hit without DefaultObj stops the last highlight and unlocks the cursor.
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
    /// Acts only on colliders that carry StudyCompoundObjectController, which then also need a
    /// HighlighterController; for any other collider, preCollider keeps its old value.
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
    /// Accepts MSDS at steps 2, 3 and 4, and ChemicalBottle or GHS_Label only at step 4; any other
    /// step or name returns false. Example: at stepCount 3, ChemicalBottle passes through every
    /// block and gets false.
    /// </summary>
    public bool CheckCorrectStepObj(Collider collider)
    {
        if (Manager.Instance.stepCount == 2)
        {
            if (collider.name == "MSDS")
                return true;
        }

        if (Manager.Instance.stepCount == 3)
        {
            if (collider.name == "MSDS")
                return true;
        }

        if (Manager.Instance.stepCount == 4)
        {
            if (
                collider.name == "ChemicalBottle" ||
                collider.name == "GHS_Label" ||
                collider.name == "MSDS"
                )
                   return true;
        }

        return false;
    }
}
