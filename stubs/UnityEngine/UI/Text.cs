// Part of the stand-in for the Unity engine: a UI text label.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }

        public int fontSize { get; set; } = 14;
    }
}
