using UnityEngine;

/// <summary>
/// Shakes its object (the camera rig) for a moment: setting shaketrue starts the shake, the object
/// jitters around its local position for shakeDuration seconds, then returns there and shaketrue
/// turns false again. Scean4_AniScript sets it at the gas explosion of scenario 6.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public bool shaketrue = false;
    public float shakeDuration = 1.0f;
    public float shakeAmount = 0.1f;

    private bool shaking = false;
    private float shakeTimer;
    private Vector3 originalPosition;

    void Update()
    {
        if (shaketrue && !shaking)
        {
            shaking = true;
            shakeTimer = 0f;
            originalPosition = transform.localPosition;
        }

        if (shaking)
        {
            shakeTimer += Time.deltaTime;
            if (shakeTimer < shakeDuration)
            {
                // The jitter fades out over the shake.
                float amount = shakeAmount * (1f - shakeTimer / shakeDuration);
                transform.localPosition = originalPosition + Random.insideUnitSphere * amount;
            }
            else
            {
                transform.localPosition = originalPosition;
                shaking = false;
                shaketrue = false;
            }
        }
    }
}
