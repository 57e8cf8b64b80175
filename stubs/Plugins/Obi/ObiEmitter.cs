// Stand-in for the Obi Fluid plug-in's ObiEmitter (namespace Obi): the emission speed the scripts set,
// as plain state; no particles are simulated.
using UnityEngine;

namespace Obi
{
    public class ObiEmitter : MonoBehaviour
    {
        /// <summary>Particle emission speed; 0 stops emitting.</summary>
        public float speed = 0f;
    }
}
