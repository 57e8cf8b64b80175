/*
 * Handles mouse targeting in a practice scene. When the top UI and a UI panel are both open, a
 * graphic raycast swaps the cursor image depending on whether the first UI hit carries the
 * "button" tag. While no UI is open, a physics ray finds DefaultObj objects. Practice8AnimManager
 * decides whether each one is the current step's object: accepted objects get the lock-on cursor
 * and the correct highlight, and the others get the refusal cursor and the no-target highlight. A
 * left click on an accepted object calls CheckIsClear unless it also has Scen8AnimObj. preCollider
 * remembers the last highlighted object so its highlight can be turned off when the ray leaves it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using HighlightingSystem;
using UnityEngine.EventSystems;

public class Scen8CameraTargeting : CameraTargeting {
    public HighlightingSystem.HighlightingRenderer highlightingRenderer;

    /// <summary>
    /// Set by EabledHighLight only when the hit object has a StudyCompoundObjectController, and
    /// cleared right after its highlight is stopped.
    /// </summary>
    private StudyCompoundObjectController preCollider;

    public override void TargetingRaycast() {
        Transform CurrentTarget = null;

        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        if (PC_CharacterManager.Instance.IsActiveTopUI && Manager.Instance.UI_IsOpen && cam != null) {
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);
            ped.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();

            GraphicRayCaster.Raycast(ped, results);
            // With no UI hit, the cursor image stays as it was.
            if (results.Count != 0) {
                GameObject target = results[0].gameObject;
                if (target.CompareTag("button")) {
                    CursorManager.Instance.SetCursorImage();
                } else {
                    CursorManager.Instance.DefaultCursorImage();
                }
            }
        }

        // While a UI panel is open, world targeting is skipped entirely, so the cursor and
        // highlight from the last targeting frame stay in place.
        if (cam != null && !Manager.Instance.UI_IsOpen) {
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, targetingRayLength, targetObjectLayerMask)) {
                if (hit.collider.GetComponent<DefaultObj>()) {
                    if (Practice8AnimManager.Instance.CheckCorrectStepObj(hit.collider)) {
                        CursorManager.Instance.LockOn();

                        EabledHighLight(hit.collider, true);

                        // Objects with Scen8AnimObj are highlighted as correct, but a click here
                        // does not clear them.
                        if (Input.GetMouseButtonDown(0) && hit.collider.GetComponent<DefaultObj>() && !hit.collider.GetComponent<Scen8AnimObj>()) {
                            hit.collider.GetComponent<DefaultObj>().CheckIsClear();
                        }
                    } else {
                        CursorManager.Instance.LockNo();

                        // Wrong-step objects also become preCollider, so their no-target highlight
                        // is stopped once the ray moves away.
                        EabledHighLight(hit.collider, false);
                    }



                } else {
                    if (preCollider != null) {
                        preCollider.StopHighLighting();
                        preCollider = null;
                    }
                    CursorManager.Instance.LockOff();
                }

                CurrentTarget = hit.collider.transform;
            } else {
                // A ray that hits nothing has left every DefaultObj too.
                if (preCollider != null) {
                    preCollider.StopHighLighting();
                    preCollider = null;
                }
                CursorManager.Instance.LockOff();
            }
        }
    }

    /// <summary>
    /// Highlights only objects that carry a StudyCompoundObjectController and expects a
    /// HighlighterController on the same object. Other objects leave preCollider unchanged.
    /// </summary>
    public void EabledHighLight(Collider collider, bool IsCorrect) {
        if (collider.GetComponent<StudyCompoundObjectController>()) {
            preCollider = collider.GetComponent<StudyCompoundObjectController>();
            if (IsCorrect) {
                collider.GetComponent<HighlighterController>().MouseOver();
            } else {
                collider.GetComponent<HighlighterController>().NoTarget();
            }
        }
    }

    /// <summary>
    /// Same as the Collider overload, for callers that hold a Transform.
    /// </summary>
    public void EabledHighLight(Transform collider, bool IsCorrect) {
        if (collider.GetComponent<StudyCompoundObjectController>()) {
            preCollider = collider.GetComponent<StudyCompoundObjectController>();
            if (IsCorrect) {
                collider.GetComponent<HighlighterController>().MouseOver();
            } else {
                collider.GetComponent<HighlighterController>().NoTarget();
            }
        }
    }
}
