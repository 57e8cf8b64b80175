// Stand-in for VRTK's tooltip components (Virtual Reality Toolkit plug-in): VRTK_ObjectTooltip and
// VRTK_ControllerTooltips hold their texts and colours; nothing is drawn.
using UnityEngine;

namespace VRTK
{
    public class VRTK_ObjectTooltip : MonoBehaviour
    {
        public string displayText;
        public Color containerColor = Color.black;
        public Color lineColor = Color.black;
    }

    public class VRTK_ControllerTooltips : MonoBehaviour
    {
        public string triggerText;
        public string gripText;
        public string touchpadText;
        public string buttonTwoText;
    }
}
