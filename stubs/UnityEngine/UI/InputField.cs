// Part of the stand-in for the Unity engine: a text input field.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";

        public Graphic placeholder { get; set; }
        public Text textComponent { get; set; }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        // A change shows in textComponent, shows the placeholder only while empty, and fires onValueChanged.
        public string text
        {
            get => m_Text;
            set
            {
                if (m_Text == (value ?? ""))
                {
                    return;
                }
                m_Text = value ?? "";
                if (textComponent != null)
                {
                    textComponent.text = m_Text;
                }
                if (placeholder != null)
                {
                    placeholder.enabled = m_Text.Length == 0;
                }
                onValueChanged.Invoke(m_Text);
            }
        }
    }
}
