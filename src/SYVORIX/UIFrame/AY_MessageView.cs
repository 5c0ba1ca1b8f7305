using UnityEngine.Events;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// A short message above everything; it reports onAnimComplete when it is done.
    /// </summary>
    public class AY_MessageView : AY_View
    {
        public UnityEvent<string> onAnimComplete = new UnityEvent<string>();

        public virtual void Show(string msg, string title = null, object args = null)
        {
        }
    }
}
