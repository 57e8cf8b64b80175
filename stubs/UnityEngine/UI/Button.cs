// Stand-in for Unity's UI Button: onClick holds the listeners a click calls.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public partial class Button : Selectable
    {
        [Serializable]
        public partial class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }
}
