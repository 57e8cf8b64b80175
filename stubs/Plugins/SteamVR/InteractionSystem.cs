// Stand-in for SteamVR's Interaction System (namespace Valve.VR.InteractionSystem, SteamVR plug-in):
// the scripts only import the namespace, so it holds one plain placeholder component.
using UnityEngine;

namespace Valve.VR.InteractionSystem
{
    public class Player : MonoBehaviour { }
}
