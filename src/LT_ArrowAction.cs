using UnityEngine;

/// <summary>
/// https://github.com/dentedpixel/LeanTween/blob/master/LeanTweenDocumentation.pdf
/// </summary>
public class LT_ArrowAction : MonoBehaviour
{
    /// <summary>
    /// Starts the endless scale ping-pong again each time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        LeanTweenManager.Instance.ArrowLoopPingPong(gameObject);
    }
}
