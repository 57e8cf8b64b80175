// Stand-in for VRTK's tooltip components (Virtual Reality Toolkit plug-in): VRTK_ObjectTooltip and
// VRTK_ControllerTooltips hold their texts and colours; nothing is drawn.
using UnityEngine;

namespace VRTK
{
    public class VRTK_ObjectTooltip : MonoBehaviour
    {
        public string displayText;
        public int fontSize = 14;
        public Vector2 containerSize = new Vector2(0.1f, 0.03f);
        public Transform drawLineFrom;
        public Transform drawLineTo;
        public float lineWidth = 0.001f;
        public Color fontColor = Color.black;
        public Color containerColor = Color.black;
        public Color lineColor = Color.black;

        public void UpdateText(string newText) { displayText = newText; }
    }

    public class VRTK_ControllerTooltips : MonoBehaviour
    {
        public string triggerText;
        public string gripText;
        public string touchpadText;
        public string buttonOneText;
        public string buttonTwoText;
        public string startMenuText;
        public Color tipBackgroundColor = Color.black;
        public Color tipTextColor = Color.white;
        public Color tipLineColor = Color.black;

        public bool tipsVisible = true;

        public void ToggleTips(bool state) { tipsVisible = state; }
    }
}
