// Stand-in for the Lean Touch input plug-in (namespaces Lean and Lean.Touch): the scripts only import
// the namespaces, so they hold plain placeholder types; no touch input is read.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanTouch : MonoBehaviour { }
}
