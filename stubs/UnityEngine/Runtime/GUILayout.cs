// Part of the stand-in for the Unity engine: OnGUI buttons and labels, recorded for the host.
namespace UnityEngine
{
    public static class GUILayout
    {
        // Records "[button] text"; true once when the host pressed that text (Engine.PressGui).
        public static bool Button(string text)
        {
            Engine.guiDrawing.Add("[button] " + text);
            if (Engine.guiPress == null || Engine.guiPress != text)
            {
                return false;
            }
            Engine.guiPress = null;
            return Engine.guiPressed = true;
        }

        public static void Label(string text) => Engine.guiDrawing.Add("[label] " + text);
    }
}
