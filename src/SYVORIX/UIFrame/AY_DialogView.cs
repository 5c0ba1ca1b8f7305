/*
 * Gives a dialog a two-step close. BeginClose and NormalClose raise onBeginClose once with
 * closeDetail, and the _closing flag blocks repeats until EndClose. EndClose raises onClose, then
 * removes every listener from both events, so listeners must be added again each time the dialog
 * is used.
 */
using UnityEngine.Events;

namespace SYVORIX.UIFrame
{
    /// <summary>
    /// A view that stacks above the current screen.
    /// </summary>
    public class AY_DialogView : AY_View
    {
        public int closeDetail;
        protected bool _closing;
        public UnityEvent<int> onBeginClose = new UnityEvent<int>();
        public UnityEvent<int> onClose = new UnityEvent<int>();

        internal void BeginClose()
        {
            if (!_closing)
            {
                _closing = true;
                onBeginClose.Invoke(closeDetail);
            }
        }

        internal void EndClose()
        {
            _closing = false;
            onClose.Invoke(closeDetail);
            onBeginClose.RemoveAllListeners();
            onClose.RemoveAllListeners();
        }

        protected virtual void NormalClose()
        {
            if (!_closing)
            {
                _closing = true;
                onBeginClose.Invoke(closeDetail);
                viewManager.CloseDialog(viewName);
            }
        }

        protected override void OnAndroidBackClick()
        {
            NormalClose();
        }
    }
}
