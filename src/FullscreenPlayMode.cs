/*
 * Declares a component with one private fullscreen flag and no behaviour.
 */
using UnityEngine;

public class FullscreenPlayMode : MonoBehaviour
{
    bool IsFullScreen;
}
