// Stand-in for SteamVR's controller components (SteamVR plug-in): SteamVR_ControllerManager (the rig's
// left and right controller objects), as plain state.
using UnityEngine;

public class SteamVR_ControllerManager : MonoBehaviour
{
    public GameObject left;
    public GameObject right;
}
