/*
 * Loading overlay that can be cancelled. OnLoad takes a dictionary with a float cancel_time and a
 * bool allow_android_back_directly, and restarts the timer. The stop button cancels only after
 * cancel_time seconds and never when it is 0. The Android back key cancels at once unless direct
 * back is disallowed.
 */
using UnityEngine;
using SYVORIX.UIFrame;

public class LoadingHud : AY_HudView {

    private bool _cancelled = false;

    private float start_loading_time;
    private float cancel_time = 8;
    private bool allow_android_back_directly = true;

    public override void OnLoad(object args) {
        base.OnLoad(args);
        this.rectTransform.TransformFullParent();

        System.Collections.Generic.Dictionary<string, object> cancel_info = (System.Collections.Generic.Dictionary<string, object>)args;
        cancel_time = (float)cancel_info["cancel_time"];
        allow_android_back_directly = (bool)cancel_info["allow_android_back_directly"];

        start_loading_time = Time.time;
        _cancelled = false;
    }

    public bool IsCancelled() {
        return _cancelled;
    }

    private void OnBtnStopLoadingClick() {
        // Example with cancel_time 8: a tap 5 s after loading began is ignored, and a tap at 9 s
        // cancels.
        if (cancel_time == 0 || (Time.time - start_loading_time) < cancel_time) {
            return;
        }

        CancelLoading();
    }

    private void OnAndroidBackClick() {
        if ( !allow_android_back_directly ) {
            OnBtnStopLoadingClick();
            return;
        }

        CancelLoading();
    }

    private void CancelLoading() {
        _cancelled = true;
        AY_ViewManager.SetLoadingHud(false);
        AY_ViewManager.main.SetEnable();
    }
}
