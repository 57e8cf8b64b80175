// Stand-in for Unity Standard Assets' CrossPlatformInputManager (UnityStandardAssets.CrossPlatformInput):
// the standalone case, forwarding to UnityEngine.Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}
