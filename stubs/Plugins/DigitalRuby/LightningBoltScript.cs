// Stand-in for the Lightning Bolt effect plug-in (namespace DigitalRuby.LightningBolt): the scripts
// only import the namespace, so it holds one plain component; nothing is drawn.
using UnityEngine;

namespace DigitalRuby.LightningBolt
{
    public class LightningBoltScript : MonoBehaviour { }
}
