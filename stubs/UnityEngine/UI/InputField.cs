// Stand-in for Unity's UI InputField: text (limited and validated) raising onValueChanged, focus, and onEndEdit when editing ends.
// While focused it takes the frame's typed keys (Input.inputString): characters, backspace, Return ends a single line, Escape cancels.
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class InputField : Selectable, IPointerClickHandler
    {
        public enum InputType { Standard, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric }
        public enum LineType { SingleLine, MultiLineNewline }

        [Serializable] public partial class SubmitEvent : UnityEvent<string> { }
        [Serializable] public partial class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] private InputType m_InputType = InputType.Standard;
        [SerializeField] private char m_AsteriskChar = '*';
        [SerializeField] private CharacterValidation m_CharacterValidation = CharacterValidation.None;
        [SerializeField] private LineType m_LineType = LineType.SingleLine;
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private bool m_ReadOnly;
        [SerializeField] private bool m_ShouldActivateOnSelect = true;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = string.Empty;

        private bool m_HasFocus;
        private string m_OriginalText = string.Empty;
        private bool m_WasCanceled;

        public string text { get { return m_Text; } set { SetText(value, true); } }

        /// <summary>Stores the text after validation and the character limit; onValueChanged fires when it changed.</summary>
        protected virtual void SetText(string value, bool sendCallback)
        {
            value = Validate(value ?? string.Empty);
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            UpdateLabel();
            if (sendCallback) m_OnValueChanged.Invoke(m_Text);
        }

        private string Validate(string value)
        {
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (m_LineType == LineType.SingleLine && (c == '\n' || c == '\r')) continue;
                switch (m_CharacterValidation)
                {
                    case CharacterValidation.Integer:
                        if (char.IsDigit(c) || (c == '-' && sb.Length == 0)) sb.Append(c);
                        break;
                    case CharacterValidation.Decimal:
                        if (char.IsDigit(c) || (c == '-' && sb.Length == 0) || ((c == '.' || c == ',') && sb.ToString().IndexOfAny(new[] { '.', ',' }) < 0)) sb.Append(c);
                        break;
                    case CharacterValidation.Alphanumeric:
                        // char.IsLetterOrDigit keeps any Unicode letter or digit, such as Hangul,
                        // unlike Unity, whose Alphanumeric validation allows only ASCII letters
                        // and digits.
                        if (char.IsLetterOrDigit(c)) sb.Append(c);
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>Shows the text (asterisks for passwords) in the text component and the placeholder only while empty.</summary>
        protected void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_InputType == InputType.Password ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            // Focus is dropped without raising onEndEdit, unlike Unity, whose OnDisable calls
            // DeactivateInputField.
            m_HasFocus = false;
            base.OnDisable();
        }

        /// <summary>Selects the field and starts editing.</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            var es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject != gameObject && !es.alreadySelecting) es.SetSelectedGameObject(gameObject);
            if (m_HasFocus) return;
            m_HasFocus = true;
            m_WasCanceled = false;
            m_OriginalText = m_Text;
        }

        /// <summary>Ends editing and raises onEndEdit with the text.</summary>
        public void DeactivateInputField()
        {
            if (!m_HasFocus) return;
            m_HasFocus = false;
            if (m_WasCanceled) SetText(m_OriginalText, true);
            m_OnEndEdit.Invoke(m_Text);
        }

        /// <summary>Types the frame's keys into the focused field.</summary>
        protected virtual void LateUpdate()
        {
            if (!m_HasFocus || !IsInteractable()) return;
            if (Input.GetKeyDown(KeyCode.Escape)) { m_WasCanceled = true; DeactivateInputField(); return; }
            // Each typed character is appended at the end: the stub has no caret or selection, so
            // backspace removes the last character, unlike Unity, which edits at the caret.
            foreach (char c in Input.inputString)
            {
                if (c == '\n' || c == '\r')
                {
                    if (m_LineType != LineType.MultiLineNewline) { DeactivateInputField(); return; }
                    if (!m_ReadOnly) text = m_Text + "\n";
                }
                else if (m_ReadOnly) continue;
                else if (c == '\b') { if (m_Text.Length > 0) text = m_Text.Substring(0, m_Text.Length - 1); }
                else text = m_Text + c;
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (m_ShouldActivateOnSelect) ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            ActivateInputField();
        }
    }
}
