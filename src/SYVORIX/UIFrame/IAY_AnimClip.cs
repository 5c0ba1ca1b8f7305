namespace SYVORIX.UIFrame
{
    /// <summary>
    /// An animation in a view, played by name when the view enters or exits.
    /// </summary>
    public interface IAY_AnimClip
    {
        void Play(string animName);
    }
}
