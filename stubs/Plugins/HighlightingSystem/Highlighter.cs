// Stand-in for the HighlightingSystem plug-in: Highlighter, the per-object highlight state (one-frame
// "on", flashing) with its colours, readable by a host; nothing is drawn.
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
        public int reinitCount { get; private set; }

        private bool onceRenewed;

        public void On() { once = true; onceRenewed = true; }
        public void On(Color color) { onceColor = color; On(); }

        /// <summary>Turns every highlighting mode off.</summary>
        public void Off() { once = false; flashing = false; }

        public void FlashingOn(Color color1, Color color2) { flashingColorMin = color1; flashingColorMax = color2; flashing = true; }
        public void FlashingOn(Color color1, Color color2, float freq) { flashingFreq = freq; FlashingOn(color1, color2); }

        /// <summary>The plug-in rebuilds its materials from the child renderers; here it is only counted.</summary>
        public void ReinitMaterials() { reinitCount++; }

        protected virtual void LateUpdate()
        {
            if (!onceRenewed) once = false;
            onceRenewed = false;
        }
    }

    /// <summary>The camera component that draws highlights; here a plain component.</summary>
    public class HighlightingRenderer : MonoBehaviour { }
}
