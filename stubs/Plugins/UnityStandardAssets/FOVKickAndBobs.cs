// Stand-in for Unity Standard Assets' camera helpers (UnityStandardAssets.Utility): FOVKick,
// CurveControlledBob and LerpControlledBob, as the first-person controller uses them. The assets'
// editable curves are fixed shapes here: a sine for the head bob, linear for the kick.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>Widens the camera's field of view while running and narrows it back.</summary>
    [Serializable]
    public class FOVKick
    {
        public Camera Camera;
        [HideInInspector] public float originalFov;
        public float FOVIncrease = 3f;
        public float TimeToIncrease = 1f;
        public float TimeToDecrease = 1f;

        public void Setup(Camera camera)
        {
            Camera = camera;
            originalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp()
        {
            float t = FOVIncrease != 0f ? Mathf.Abs((Camera.fieldOfView - originalFov) / FOVIncrease) * TimeToIncrease : 0f;
            while (t < TimeToIncrease)
            {
                Camera.fieldOfView = originalFov + (t / TimeToIncrease) * FOVIncrease;
                t += Time.deltaTime;
                yield return null;
            }
            Camera.fieldOfView = originalFov + FOVIncrease;
        }

        public IEnumerator FOVKickDown()
        {
            float t = FOVIncrease != 0f ? Mathf.Abs((Camera.fieldOfView - originalFov) / FOVIncrease) * TimeToDecrease : 0f;
            while (t > 0f)
            {
                Camera.fieldOfView = originalFov + (t / TimeToDecrease) * FOVIncrease;
                t -= Time.deltaTime;
                yield return null;
            }
            Camera.fieldOfView = originalFov;
        }
    }

    /// <summary>Head bob: the camera sways on a sine, one cycle per two steps of bobBaseInterval.</summary>
    [Serializable]
    public class CurveControlledBob
    {
        public float HorizontalBobRange = 0.33f;
        public float VerticalBobRange = 0.33f;
        public float VerticaltoHorizontalRatio = 1f;

        private float m_CyclePositionX;
        private float m_CyclePositionY;
        private float m_BobBaseInterval;
        private Vector3 m_OriginalCameraPosition;
        private const float CycleLength = 2f;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            m_BobBaseInterval = bobBaseInterval;
            m_OriginalCameraPosition = camera.transform.localPosition;
        }

        public Vector3 DoHeadBob(float speed)
        {
            float x = m_OriginalCameraPosition.x + Curve(m_CyclePositionX) * HorizontalBobRange;
            float y = m_OriginalCameraPosition.y + Curve(m_CyclePositionY) * VerticalBobRange;
            if (m_BobBaseInterval > 0f)
            {
                float step = speed * Time.deltaTime / m_BobBaseInterval;
                m_CyclePositionX = (m_CyclePositionX + step) % CycleLength;
                m_CyclePositionY = (m_CyclePositionY + step * VerticaltoHorizontalRatio) % CycleLength;
            }
            return new Vector3(x, y, 0f);
        }

        private static float Curve(float t) { return Mathf.Sin(t * Mathf.PI); }
    }

    /// <summary>Landing dip: the offset rises to BobAmount over BobDuration and falls back.</summary>
    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration;
        public float BobAmount;

        private float m_Offset;

        public float Offset() { return m_Offset; }

        public IEnumerator DoBobCycle()
        {
            float t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                t += Time.deltaTime;
                yield return null;
            }
            t = 0f;
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                t += Time.deltaTime;
                yield return null;
            }
            m_Offset = 0f;
        }
    }
}
