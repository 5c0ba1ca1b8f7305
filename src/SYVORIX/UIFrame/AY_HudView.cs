namespace SYVORIX.UIFrame
{
    /// <summary>
    /// A view above the dialogs, such as the loading hud.
    /// </summary>
    public class AY_HudView : AY_View
    {
    }
}
