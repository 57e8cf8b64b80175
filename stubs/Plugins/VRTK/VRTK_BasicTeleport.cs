// Stand-in for VRTK's VRTK_BasicTeleport (Virtual Reality Toolkit plug-in): whether teleporting is
// on, and a Teleport call that moves the play area, as plain state.
using UnityEngine;

namespace VRTK
{
    public class VRTK_BasicTeleport : MonoBehaviour
    {
        /// <summary>The play area (camera rig) that a teleport moves; this object when empty.</summary>
        public Transform playArea;

        protected bool enableTeleport = true;

        public bool IsTeleportEnabled { get { return enableTeleport; } }

        public void ToggleTeleportEnabled(bool state) { enableTeleport = state; }

        /// <summary>Moves the play area to destination when teleporting is on; false otherwise.</summary>
        public bool Teleport(Vector3 destination)
        {
            if (!enableTeleport || !enabled) return false;
            (playArea != null ? playArea : transform).position = destination;
            return true;
        }
    }
}
