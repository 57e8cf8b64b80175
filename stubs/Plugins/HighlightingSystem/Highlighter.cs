// Stand-in for the HighlightingSystem plug-in: Highlighter, the per-object highlight state (one-frame
// "on", flashing, constant) with its colours, readable by a host; nothing is drawn.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        /// <summary>One-frame highlight: lasts while On is called every frame, ends after a frame without it or on Off.</summary>
        public bool once { get; private set; }
        public Color onceColor { get; private set; } = Color.red;
        public bool flashing { get; private set; }
        public Color flashingColorMin { get; private set; } = new Color(0f, 1f, 1f, 0f);
        public Color flashingColorMax { get; private set; } = new Color(0f, 1f, 1f, 1f);
        public float flashingFreq { get; private set; } = 2f;
        public bool constantly { get; private set; }
        public Color constantColor { get; private set; } = Color.yellow;
        public int reinitCount { get; private set; }

        public bool highlighted { get { return once || flashing || constantly; } }

        private bool onceRenewed;

        /// <summary>Colour shown now: one-frame beats flashing beats constant; clear when off.</summary>
        public Color currentColor
        {
            get
            {
                if (once) return onceColor;
                if (flashing)
                {
                    float k = 0.5f * (1f + Mathf.Sin(Time.time * flashingFreq * 2f * Mathf.PI));
                    return Color.Lerp(flashingColorMin, flashingColorMax, k);
                }
                return constantly ? constantColor : Color.clear;
            }
        }

        public void On() { once = true; onceRenewed = true; }
        public void On(Color color) { onceColor = color; On(); }

        /// <summary>Turns every highlighting mode off.</summary>
        public void Off() { once = false; flashing = false; constantly = false; }

        public void FlashingOn() { flashing = true; }
        public void FlashingOn(Color color1, Color color2) { flashingColorMin = color1; flashingColorMax = color2; flashing = true; }
        public void FlashingOn(Color color1, Color color2, float freq) { flashingFreq = freq; FlashingOn(color1, color2); }
        public void FlashingOn(float freq) { flashingFreq = freq; flashing = true; }
        public void FlashingOff() { flashing = false; }
        public void FlashingSwitch() { flashing = !flashing; }

        public void ConstantOn() { constantly = true; }
        public void ConstantOn(Color color) { constantColor = color; constantly = true; }
        public void ConstantOff() { constantly = false; }
        public void ConstantSwitch() { constantly = !constantly; }
        public void ConstantOnImmediate() { ConstantOn(); }
        public void ConstantOnImmediate(Color color) { ConstantOn(color); }
        public void ConstantOffImmediate() { ConstantOff(); }

        /// <summary>The plug-in rebuilds its materials from the child renderers; here it is only counted.</summary>
        public void ReinitMaterials() { reinitCount++; }

        protected virtual void LateUpdate()
        {
            if (!onceRenewed) once = false;
            onceRenewed = false;
        }
    }

    /// <summary>The camera component that draws highlights; here plain settings.</summary>
    public class HighlightingRenderer : MonoBehaviour
    {
        public int downsampleFactor = 4;
        public int iterations = 2;
        public float blurMinSpread = 0.65f;
        public float blurSpread = 0.25f;
        public float blurIntensity = 0.3f;
    }
}
