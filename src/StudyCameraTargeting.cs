/*
 * Handles mouse targeting in the study room. When the top UI and a UI panel are both open, a
 * graphic raycast sets the cursor image depending on whether the first hit carries the "button"
 * tag. The world raycast runs whenever there is a camera, but books react only while no UI is
 * open. A hit on a StudyBookAction gets the lock-on cursor and a highlight, and a left click calls
 * its Action. With no UI open, any other hit or a miss stops the previous highlight and clears the
 * lock cursor. While UI is open, the highlight and cursor are left as they were.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using HighlightingSystem;
using UnityEngine.EventSystems;

public class StudyCameraTargeting : CameraTargeting {
    public HighlightingSystem.HighlightingRenderer highlightingRenderer;

    /// <summary>
    /// Holds the last book highlighted through EabledHighLight, so its highlight can be stopped
    /// after the ray leaves it.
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
            if (results.Count != 0) {
                GameObject target = results[0].gameObject;
                if (target.CompareTag("button")) {
                    CursorManager.Instance.SetCursorImage();
                } else {
                    CursorManager.Instance.DefaultCursorImage();
                }
            }
        }

        if (cam != null) {
            Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, targetingRayLength, targetObjectLayerMask)) {
                // The UI check keeps clicks on the open book's pages from reaching books behind
                // it.
                if (hit.collider.GetComponent<StudyBookAction>() && !Manager.Instance.UI_IsOpen) {
                    EabledHighLight(hit.collider);
                    CursorManager.Instance.LockOn();

                    if (Input.GetMouseButtonDown(0)) {
                        hit.collider.GetComponent<StudyBookAction>().Action();
                    }                    
                } else if (!Manager.Instance.UI_IsOpen){
                    if (preCollider != null) {
                        preCollider.StopHighLighting();
                        preCollider = null;
                    }
                    CursorManager.Instance.LockOff();
                }

                CurrentTarget = hit.collider.transform;
            } else if (!Manager.Instance.UI_IsOpen) {
                // A ray that hits nothing has left every book too.
                if (preCollider != null) {
                    preCollider.StopHighLighting();
                    preCollider = null;
                }
                CursorManager.Instance.LockOff();
            }
        }
    }

    /// <summary>
    /// Highlights only objects that also carry a StudyCompoundObjectController, and needs a
    /// HighlighterController on the same object.
    /// </summary>
    public void EabledHighLight(Collider collider) {
        if (collider.GetComponent<StudyCompoundObjectController>()) {
            preCollider = collider.GetComponent<StudyCompoundObjectController>();
            collider.GetComponent<HighlighterController>().MouseOver();
        }
    }
}
