// Stand-in for VRTK's VRTK_SDKSetup (Virtual Reality Toolkit plug-in): the SDK's camera rig and the
// controller model aliases a scene assigns, as plain state.
using UnityEngine;

namespace VRTK
{
    public class VRTK_SDKSetup : MonoBehaviour
    {
        public GameObject actualBoundaries;
        public GameObject actualHeadset;
        public GameObject actualLeftController;
        public GameObject actualRightController;
        public GameObject modelAliasLeftController;
        public GameObject modelAliasRightController;
    }
}
