// Part of the stand-in for the Unity engine: a text file loaded from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString() => text;
    }
}
