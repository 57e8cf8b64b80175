// Stand-in for the SteamVR UI pointer (namespace U3D.SteamVR.UI, a SteamVR UI plug-in): the scripts
// only import the namespace, so it holds one plain placeholder component; nothing is cast or drawn.
using UnityEngine;

namespace U3D.SteamVR.UI
{
    public class SteamVRPointer : MonoBehaviour { }
}
