namespace SYVORIX.UIFrame
{
    /// <summary>
    /// A component in a view that gets OnViewInit, OnViewEnterEnd and OnViewExitBegin by name.
    /// </summary>
    public interface IAY_ViewAttachment
    {
    }
}
