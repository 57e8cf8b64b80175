// Stand-in for Unity Standard Assets' image effects (UnityStandardAssets.ImageEffects): the scripts
// only import the namespace, so it holds one plain placeholder component; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class PostEffectsBase : MonoBehaviour { }
}
