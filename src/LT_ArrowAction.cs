using UnityEngine;

/// <summary>
/// https://github.com/dentedpixel/LeanTween/blob/master/LeanTweenDocumentation.pdf
/// </summary>
public class LT_ArrowAction : MonoBehaviour
{
    Vector3 startScale;

    void Awake()
    {
        startScale = transform.localScale;
    }

    /// <summary>
    /// Starts the endless scale ping-pong again each time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        LeanTweenManager.Instance.ArrowLoopPingPong(gameObject);
    }

    /// <summary>
    /// Stops the ping-pong and restores the scale, so the next enable starts one loop from it.
    /// </summary>
    void OnDisable()
    {
        LeanTween.cancel(gameObject);
        transform.localScale = startScale;
    }
}
