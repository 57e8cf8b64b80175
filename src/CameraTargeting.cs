using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Mouse targeting from the camera, run once a frame. Subclasses (CommonCameraTargeting,
/// StudyCameraTargeting, Scen2/3/5/8CameraTargeting, CameraTargetting_Scen2) override
/// TargetingRaycast with their scene's rules; this base does the plain world click: the ray from
/// the camera through the mouse finds a DefaultObj, hovering it calls CheckHighlightAction and a
/// left click calls CheckIsClear. Nothing is targeted while a UI is open.
/// </summary>
public class CameraTargeting : MonoBehaviour
{
    /// <summary>
    /// The camera the ray starts from; this object's camera, or the main camera, when not set.
    /// </summary>
    public Camera cam;
    /// <summary>
    /// The canvas raycaster the subclasses ask which UI element is under the mouse.
    /// </summary>
    public GraphicRaycaster GraphicRayCaster;
    public float targetingRayLength = 100f;
    public LayerMask targetObjectLayerMask = -1;

    protected PointerEventData ped;

    protected virtual void Start()
    {
        if (cam == null)
        {
            cam = GetComponent<Camera>();
        }
        if (cam == null)
        {
            cam = Camera.main;
        }
        if (GraphicRayCaster == null)
        {
            GraphicRayCaster = FindObjectOfType(typeof(GraphicRaycaster)) as GraphicRaycaster;
        }
        ped = new PointerEventData(EventSystem.current);
    }

    protected virtual void Update()
    {
        TargetingRaycast();
    }

    public virtual void TargetingRaycast()
    {
        if (cam == null || Manager.Instance.UI_IsOpen)
        {
            return;
        }

        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, targetingRayLength, targetObjectLayerMask))
        {
            DefaultObj target = hit.collider.GetComponent<DefaultObj>();

            if (target != null)
            {
                target.CheckHighlightAction();

                if (Input.GetMouseButtonDown(0))
                {
                    target.CheckIsClear();
                }
            }
            else if (CursorManager.Instance != null)
            {
                CursorManager.Instance.LockOff();
            }
        }
    }
}
