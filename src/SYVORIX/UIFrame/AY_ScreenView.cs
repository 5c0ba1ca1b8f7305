namespace SYVORIX.UIFrame
{
    /// <summary>
    /// A view that fills the screen; one at a time.
    /// </summary>
    public class AY_ScreenView : AY_View
    {
    }
}
