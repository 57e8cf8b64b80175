// Stand-in for VRTK's VRTK_SDKSetup (Virtual Reality Toolkit plug-in): the controller model aliases a
// scene assigns, as plain state.
using UnityEngine;

namespace VRTK
{
    public class VRTK_SDKSetup : MonoBehaviour
    {
        public GameObject modelAliasLeftController;
        public GameObject modelAliasRightController;
    }
}
