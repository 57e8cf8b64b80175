/*
 * Orbits a camera around a pivot placed at a target object, driven by UI pointer drags and the
 * mouse wheel, and raycasts clicks on its UI rect into the scene. Set3DObject copies the target's
 * transform onto a separate pivot object, and all orbit math uses that pivot. OnDrag picks the
 * pan, rotate or zoom handler by _eCameraState. Each handler updates the stored angles, pan
 * offsets or field of view, then calls OnMoveCameraOperation, which rebuilds the camera pose from
 * that state. SetCameraAnim tweens the camera with LeanTween while m_bAnimation blocks input, and
 * EndAnimation copies the tween's target values back so later input continues from there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Camera3DViewer : MonoBehaviour , IPointerClickHandler, IDragHandler
{
    public enum CameraState
    {
        none = 0,
        Move, Rotate, Zoom
    };

    /// <summary>
    /// Base speeds; the zommSpeed, rotationSpeed and moveSpeed properties below scale them to 250,
    /// 400 and 0.6.
    /// </summary>
    float m_fZoomSpeed = 5.0f;
    float m_fRotSpeed = 200.0f;
    float m_fPanSpeed = 0.3f;

    /// <summary>
    /// Angle limits in degrees: yaw stops at one full turn either way instead of wrapping, and
    /// pitch stays within 85 degrees of level.
    /// </summary>
    int m_nMinLimitX = -360;
    int m_nMaxLimitX = 360;
    int m_nMinLimitY = -85;
    int m_nMaxLimitY = 85;

    public Camera m_camera = null;
    public GameObject m_obj3DTarget = null;

    public bool m_bMovableCam = false;

    public float m_fPanPosX = 0.0f;
    public float m_fPanPosY = 0.0f;

    public float m_fX = 0.0f;
    public float m_fY = 0.0f;

    /// <summary>
    /// SetCameraDistance writes this value to the camera's field of view in degrees; the orbit
    /// radius is DistanceToObj below.
    /// </summary>
    public float m_fDistance = 0.0f;
    public float m_fMinDistance = 0.0f;
    public float m_fMaxDistance = 10000.0f;

    public float DistanceToObj = 0.5f;

    //Anim--------------------------
    public bool m_bAnimation = false;
    float m_fSaveDistance = 0.0f;
    Vector2 m_vec2SavePan = new Vector2();
    Vector2 m_vec2SaveRot = new Vector2();
    //-------------------------------

    GameObject s_Target3D = null;
    public GameObject Target { get { return s_Target3D; } }

    public GameObject goParent;
    public GameObject pivotObject = null;
    public GameObject m_objHit;

    public bool dontUseOnPointClick = false;
    public CameraState _eCameraState;

    void Awake()
    {

    }

    /// <summary>
    /// A pivot passed in through Init is stored in the same field, so it is destroyed here too.
    /// </summary>
    void OnDestroy()
    {
        if (pivotObject != null)
        {
            Destroy(pivotObject);
        }
    }

    public void Set3DObject(GameObject obj3D_, bool wantreset)
    {

        // Runs when obj3D_ differs from the current pivot or when wantreset is set; a null obj3D_
        // changes nothing.
        if (s_Target3D != obj3D_ || wantreset)
        {

            if (obj3D_)
            {
                if (pivotObject == null)
                {
                    pivotObject = new GameObject();
                    pivotObject.name = "PIVOT_OBJ";
                }

                // The pivot copies the target's pose once, so it does not follow the target if
                // that moves later.
                pivotObject.transform.position = obj3D_.transform.position;
                pivotObject.transform.rotation = obj3D_.transform.rotation;
                pivotObject.transform.localScale = obj3D_.transform.localScale;

                //------------------
                s_Target3D = pivotObject;
                // From here on m_obj3DTarget refers to the pivot, not the object passed in.
                m_obj3DTarget = s_Target3D;

                if (!s_Target3D.activeSelf)
                {
                    s_Target3D.SetActive(true);
                }

                float dis = Vector3.Distance(m_camera.transform.position, s_Target3D.transform.position);
            }
        }
    }

    public void OnMoveCameraPosition()
    {
        if (!s_Target3D || !m_camera || m_bAnimation)
            return;

        // Rotation accumulates only while the left button is held; for Mouse X 0.5 at a 0.02 s
        // frame, yaw grows by 0.5 * 400 * 0.02 = 4 degrees.
        if (Input.GetMouseButton(0))
        {
            m_fX += Input.GetAxis("Mouse X") * rotationSpeed * Time.deltaTime;
            m_fY -= Input.GetAxis("Mouse Y") * rotationSpeed * Time.deltaTime;
        }

        OnMoveCameraOperation();
    }

    float zommSpeed { get { return m_fZoomSpeed * 50; } }
    float rotationSpeed { get { return m_fRotSpeed * 2; } }
    float moveSpeed { get { return m_fPanSpeed * 2; } }

    public void OnMoveCameraZoom(bool _bUsedScrollWheel)
    {
        if (!s_Target3D || !m_camera || m_bAnimation)
            return;

        if (_bUsedScrollWheel)
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                // A positive wheel value narrows the field of view; 0.1 at a 0.02 s frame gives
                // 0.1 * 250 * 0.02 = 0.5 degrees.
                m_fDistance -= Input.GetAxis("Mouse ScrollWheel") * zommSpeed * Time.deltaTime;
            }
            else
            {
                m_fDistance -= Input.GetAxis("Mouse ScrollWheel") * zommSpeed * Time.deltaTime;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            m_fDistance -= Input.GetAxis("Mouse Y") * zommSpeed * Time.deltaTime;
        }

        // Clamped to the limits set by the two-argument SetCameraDistance before it is written to
        // the camera.
        m_fDistance = Mathf.Clamp(m_fDistance, m_fMinDistance, m_fMaxDistance);
        SetCameraDistance();

        OnMoveCameraOperation();
    }

    public void OnMoveCameraPan()
    {
        if (!s_Target3D || !m_camera || m_bAnimation)
            return;

        if (Input.GetMouseButton(0))
        {
            // Not scaled by frame time, so panning follows raw mouse movement; a Mouse X of 1
            // shifts the pan by -0.06 in camera space.
            m_fPanPosX -= Input.GetAxis("Mouse X") * moveSpeed * 0.1f;
            m_fPanPosY -= Input.GetAxis("Mouse Y") * moveSpeed * 0.1f;
        }

        OnMoveCameraOperation();
    }

    void OnPanCameraOperation()
    {

    }

    public void SetCameraDistance(float Percent)
    {
        // Takes a fraction of m_fMaxDistance as the field of view; m_fDistance is left unchanged.
        m_camera.fieldOfView = Percent * m_fMaxDistance;
    }
    public void SetCameraDistance()
    {
        m_camera.fieldOfView = m_fDistance;
    }


    void OnMoveCameraOperation()
    {
        if (s_Target3D == null)
        {
            return;
        }

        // Pitch is clamped before the rotation is built, so the camera cannot flip over the pivot.
        m_fY = ClampAngle(m_fY, m_nMinLimitY, m_nMaxLimitY);
        m_fX = ClampAngleX(m_fX, m_nMinLimitX, m_nMaxLimitX);

        Quaternion rotation = Quaternion.Euler(m_fY, m_fX, 0);

        // The offset turns with the camera, so panning moves in the view plane; with zero angles,
        // zero pan and DistanceToObj 0.5, the camera sits 0.5 units behind the pivot on Z, facing
        // +Z.
        Vector3 position = rotation * new Vector3(m_fPanPosX, m_fPanPosY, -DistanceToObj) + s_Target3D.transform.position;
        m_camera.transform.position = position;
        m_camera.transform.rotation = rotation;
    }

    private void OnEnable()
    {

    }

    float ClampAngle(float angle, float min, float max)
    {
        // Folds a value beyond a full turn back once, then clamps it; -400 becomes -40, and 100
        // under the pitch limits becomes 85.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
    float ClampAngleX(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
    public string SlectedObjeName { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (dontUseOnPointClick)
            return; 

        Vector2 localpoint;
        // The point is relative to this element's pivot, so the component must sit on a
        // RectTransform.
        RectTransform TempMain = this.transform as RectTransform;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            TempMain,
            eventData.pressPosition,
            eventData.pressEventCamera,
            out localpoint);

        RectTransform TempSub = this.transform as RectTransform;
        float ratioX = m_camera.pixelWidth / TempSub.rect.width;
        float ratioY = m_camera.pixelHeight / TempSub.rect.height;

        // Adding the height to y and keeping x assumes a top-left pivot and gives
        // bottom-left-origin coordinates, which are then scaled to camera pixels; a 400x300 rect
        // for an 800x600 camera turns local (100, -100) into pixel (200, 400).
        localpoint.y = TempSub.rect.height + localpoint.y;
        localpoint.y = localpoint.y * ratioY;
        localpoint.x = localpoint.x * ratioX;

        Ray ray = m_camera.ScreenPointToRay(localpoint);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000f))
        {
            string temp = hit.collider.gameObject.name;
            m_objHit = hit.collider.gameObject;
            Debug.Log("OnPointerClick : " + temp);

            SlectedObjeName = temp;

            // Skipped while the pointer is moving, so a click that ends a drag does not select
            // anything.
            if (goParent && !eventData.IsPointerMoving())
            {
                // DontRequireReceiver lets goParent lack an On3DObjectSelect handler without an
                // error.
                goParent.SendMessage("On3DObjectSelect", temp, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            // After a miss, m_objHit still holds the last object hit.
            SlectedObjeName = string.Empty;
        }
    }

    //마우스 드래그
    public void OnDrag(PointerEventData eventData)
    {
        // In state none, drags do nothing.
        switch (_eCameraState)
        {
            case CameraState.Move:
                OnMoveCameraPan();
                break;

            case CameraState.Rotate:
                OnMoveCameraPosition();
                break;

            case CameraState.Zoom:
                OnMoveCameraZoom(false);
                break;
        }
    }

    //마우스 휠
    void Update()
    {

        // Runs every frame, so the wheel zooms wherever the pointer is and whatever the drag
        // state.
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            OnMoveCameraZoom(true);
        }
    }

    //공통
    public void SetCameraPos(float _fDistance, float _fX, float _fY, float _fPan_X, float _fPan_Y)
    {
        // Applies at once with no tween; _fDistance becomes the orbit radius, not the field of
        // view.
        m_fX = _fX;
        m_fY = _fY;

        m_fPanPosX = _fPan_X;
        m_fPanPosY = _fPan_Y;

        DistanceToObj = _fDistance;

        OnMoveCameraOperation();
    }

    public void Init(GameObject TargetObj, GameObject PivotObj, float _fDistance, float _fX, float _fY, float _fPan_X, float _fPan_Y)
    {
        m_obj3DTarget = TargetObj;
        pivotObject = PivotObj;

        m_fX = _fX;
        m_fY = _fY;

        m_fPanPosX = _fPan_X;
        m_fPanPosY = _fPan_Y;

        // The field of view comes from the current m_fDistance; _fDistance sets only the orbit
        // radius.
        SetCameraDistance();
        DistanceToObj = _fDistance;

        // Passing true forces the pivot to be repositioned; a non-null PivotObj is reused as the
        // pivot rather than a new one being created.
        Set3DObject(m_obj3DTarget, true);
        OnMoveCameraOperation();
    }

    public void SetCameraAnim(float _fDistance, float _fX, float _fY, float _fPan_X, float _fPan_Y, float _fTime)
    {
        // Ignored unless m_bMovableCam is set.
        if (m_bMovableCam)
        {
            m_bAnimation = true;

            // Cancels any running tween on the camera so a new animation does not compete with an
            // old one.
            LeanTween.cancel(m_camera.gameObject);

            // Clamped the same way as live input, so the saved values are ones input could reach.
            _fY = ClampAngle(_fY, m_nMinLimitY, m_nMaxLimitY);
            _fX = ClampAngleX(_fX, m_nMinLimitX, m_nMaxLimitX);

            Quaternion _qRot = Quaternion.Euler(_fY, _fX, 0);

            // Same pose formula as OnMoveCameraOperation, with the pivot's position taken at the
            // start of the tween.
            Vector3 _vec3Pos = _qRot * new Vector3(_fPan_X, _fPan_Y, -_fDistance) + s_Target3D.transform.position;

            m_vec2SavePan = new Vector2(_fPan_X, _fPan_Y);
            m_vec2SaveRot = new Vector2(_fX, _fY);
            m_fSaveDistance = _fDistance;

            LeanTween.move(m_camera.gameObject, _vec3Pos, _fTime);

            // Only the rotate tween has a completion callback; both tweens share _fTime, so they
            // finish together.
            LeanTween.rotate(m_camera.gameObject, _qRot.eulerAngles, _fTime).setOnComplete(EndAnimation);
        }
    }

    public void SetCameraDistance(float minDistance, float maxDistance)
    {
        // The current m_fDistance is not re-clamped here; the new range applies on the next zoom.
        m_fMinDistance = minDistance;
        m_fMaxDistance = maxDistance;
    }

    public void EndAnimation()
    {
        // Copying the saved targets into the orbit state keeps the next input update from snapping
        // the camera back to its pose before the animation.
        m_bAnimation = false;

        m_fX = m_vec2SaveRot.x;
        m_fY = m_vec2SaveRot.y;

        m_fPanPosX = m_vec2SavePan.x;
        m_fPanPosY = m_vec2SavePan.y;

        DistanceToObj = m_fSaveDistance;
    }
}
