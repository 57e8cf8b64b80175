// Stand-in for Unity's UI Text: holds the string and its style; nothing is drawn.
namespace UnityEngine.UI
{
    public partial class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        /// <summary>The string shown; null reads back as empty, as in Unity.</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        public override string ToString() { return m_Text; }
    }
}
