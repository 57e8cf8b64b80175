// Stand-in for VRTK's pointer classes (Virtual Reality Toolkit plug-in): VRTK_Pointer and its
// renderers, as plain state (which renderer). Nothing is cast or drawn.
using UnityEngine;

namespace VRTK
{
    public abstract class VRTK_BasePointerRenderer : MonoBehaviour { }

    public class VRTK_StraightPointerRenderer : VRTK_BasePointerRenderer { }

    public class VRTK_BezierPointerRenderer : VRTK_BasePointerRenderer { }

    public class VRTK_Pointer : MonoBehaviour
    {
        public VRTK_BasePointerRenderer pointerRenderer;
    }
}
