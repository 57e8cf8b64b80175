// Stand-in for the SteamVR UI pointer (namespace U3D.SteamVR.UI, a SteamVR UI plug-in): a component
// the scripts switch on and off; nothing is cast or drawn.
using UnityEngine;

namespace U3D.SteamVR.UI
{
    public class SteamVRPointer : MonoBehaviour
    {
        public float maxDistance = 100f;
    }
}
