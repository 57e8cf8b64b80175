// Stand-in for Unity's UI InputField: text (limited and validated by content type) raising onValueChanged, focus, and onEndEdit when editing ends.
// While focused it takes the frame's typed keys (Input.inputString): characters, backspace, Return ends a single line, Escape cancels.
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        [Serializable] public partial class SubmitEvent : UnityEvent<string> { }
        [Serializable] public partial class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] private ContentType m_ContentType = ContentType.Standard;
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

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
        public char asteriskChar { get { return m_AsteriskChar; } set { m_AsteriskChar = value; UpdateLabel(); } }
        public InputType inputType { get { return m_InputType; } set { m_InputType = value; m_ContentType = ContentType.Custom; UpdateLabel(); } }
        public LineType lineType { get { return m_LineType; } set { m_LineType = value; } }
        public CharacterValidation characterValidation { get { return m_CharacterValidation; } set { m_CharacterValidation = value; } }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); SetText(m_Text, true); } }
        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
        public bool shouldActivateOnSelect { get { return m_ShouldActivateOnSelect; } set { m_ShouldActivateOnSelect = value; } }
        public bool multiLine { get { return m_LineType != LineType.SingleLine; } }
        public bool isFocused { get { return m_HasFocus; } }
        public bool wasCanceled { get { return m_WasCanceled; } }
        public int caretPosition { get; set; }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>The content type sets the input type, line type and validation it stands for.</summary>
        public ContentType contentType
        {
            get { return m_ContentType; }
            set
            {
                m_ContentType = value;
                switch (value)
                {
                    case ContentType.Standard: Enforce(InputType.Standard, CharacterValidation.None, null); break;
                    case ContentType.Autocorrected: Enforce(InputType.AutoCorrect, CharacterValidation.None, null); break;
                    case ContentType.IntegerNumber: Enforce(InputType.Standard, CharacterValidation.Integer, LineType.SingleLine); break;
                    case ContentType.DecimalNumber: Enforce(InputType.Standard, CharacterValidation.Decimal, LineType.SingleLine); break;
                    case ContentType.Alphanumeric: Enforce(InputType.Standard, CharacterValidation.Alphanumeric, LineType.SingleLine); break;
                    case ContentType.Name: Enforce(InputType.Standard, CharacterValidation.Name, LineType.SingleLine); break;
                    case ContentType.EmailAddress: Enforce(InputType.Standard, CharacterValidation.EmailAddress, LineType.SingleLine); break;
                    case ContentType.Password: Enforce(InputType.Password, CharacterValidation.None, LineType.SingleLine); break;
                    case ContentType.Pin: Enforce(InputType.Password, CharacterValidation.Integer, LineType.SingleLine); break;
                }
                UpdateLabel();
            }
        }

        private void Enforce(InputType input, CharacterValidation validation, LineType? line)
        {
            m_InputType = input;
            m_CharacterValidation = validation;
            if (line.HasValue) m_LineType = line.Value;
        }

        public string text { get { return m_Text; } set { SetText(value, true); } }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        /// <summary>Stores the text after validation and the character limit; onValueChanged fires when it changed.</summary>
        protected virtual void SetText(string value, bool sendCallback)
        {
            value = Validate(value ?? string.Empty);
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            caretPosition = m_Text.Length;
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
            caretPosition = m_Text.Length;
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

        public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }
        public void MoveTextStart(bool shift) { caretPosition = 0; }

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
