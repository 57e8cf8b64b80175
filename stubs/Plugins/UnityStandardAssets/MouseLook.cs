// Stand-in for Unity Standard Assets' first-person MouseLook (UnityStandardAssets.Characters.FirstPerson):
// turns the character about Y and the camera about X from the "Mouse X"/"Mouse Y" axes, with
// vertical clamping and optional smoothing, and keeps the cursor locked or free.
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        public bool clampVerticalRotation = true;
        public float MinimumX = -90f;
        public float MaximumX = 90f;
        public bool smooth;
        public float smoothTime = 5f;
        public bool lockCursor = true;

        protected Quaternion m_CharacterTargetRot;
        protected Quaternion m_CameraTargetRot;
        protected bool m_cursorIsLocked = true;

        public virtual void Init(Transform character, Transform camera)
        {
            m_CharacterTargetRot = character.localRotation;
            m_CameraTargetRot = camera.localRotation;
        }

        public virtual void LookRotation(Transform character, Transform camera)
        {
            float yRot = CrossPlatformInputManager.GetAxis("Mouse X") * XSensitivity;
            float xRot = CrossPlatformInputManager.GetAxis("Mouse Y") * YSensitivity;

            m_CharacterTargetRot *= Quaternion.Euler(0f, yRot, 0f);
            m_CameraTargetRot *= Quaternion.Euler(-xRot, 0f, 0f);
            if (clampVerticalRotation) m_CameraTargetRot = ClampRotationAroundXAxis(m_CameraTargetRot);

            if (smooth)
            {
                character.localRotation = Quaternion.Slerp(character.localRotation, m_CharacterTargetRot, smoothTime * Time.deltaTime);
                camera.localRotation = Quaternion.Slerp(camera.localRotation, m_CameraTargetRot, smoothTime * Time.deltaTime);
            }
            else
            {
                character.localRotation = m_CharacterTargetRot;
                camera.localRotation = m_CameraTargetRot;
            }
            UpdateCursorLock();
        }

        public virtual void SetCursorLock(bool value)
        {
            lockCursor = value;
            if (!lockCursor)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }

        public virtual void UpdateCursorLock()
        {
            if (lockCursor) InternalLockUpdate();
        }

        /// <summary>Escape frees the cursor, a left click locks it again.</summary>
        protected virtual void InternalLockUpdate()
        {
            if (Input.GetKeyUp(KeyCode.Escape)) m_cursorIsLocked = false;
            else if (Input.GetMouseButtonUp(0)) m_cursorIsLocked = true;

            Cursor.lockState = m_cursorIsLocked ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !m_cursorIsLocked;
        }

        /// <summary>Limits the pitch of a rotation about X to MinimumX..MaximumX degrees.</summary>
        protected Quaternion ClampRotationAroundXAxis(Quaternion q)
        {
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1f;
            float angleX = 2f * Mathf.Rad2Deg * Mathf.Atan(q.x);
            angleX = Mathf.Clamp(angleX, MinimumX, MaximumX);
            q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
            return q;
        }
    }
}
