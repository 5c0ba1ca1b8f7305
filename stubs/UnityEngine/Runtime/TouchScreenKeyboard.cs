// Part of the stand-in for the Unity engine: the on-screen keyboard the host types into.
namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        private TouchScreenKeyboard()
        {
        }

        public static bool hideInput { get; set; }
        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; internal set; }
        public bool wasCanceled { get; internal set; }

        // Opens a keyboard; it becomes Engine.OpenKeyboard.
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            return Engine.keyboard = new TouchScreenKeyboard { text = text ?? "", active = true };
        }
    }
}
