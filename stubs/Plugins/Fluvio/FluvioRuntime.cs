// Stand-in for the Fluvio fluid plug-in (namespace Fluvio.Runtime): the scripts only import the
// namespace, so it holds one plain placeholder component; no fluid is simulated.
using UnityEngine;

namespace Fluvio.Runtime
{
    public class FluidEffect : MonoBehaviour { }
}
