/*
 * Dialog shown when the player has no hints left. It uses closeDetail 0 for an ordinary close and
 * 1 when "more hints" is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

using SYVORIX.UIFrame;
using RalbeVex.Public;

public class OutOfHintDialog : AY_DialogView
{

    private string btnClickAudio = "OnButtonClick";

    public override void OnInit()
    {
        AY_ViewUtil.TransformFullParent(rectTransform);

        base.OnInit();
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);

        // Reset on every load, so a choice from an earlier opening does not carry over.
        closeDetail = 0;
    }

    private void OnBtnMoreHintsClick()
    {
        AY_AudioMgr.PlaySound(btnClickAudio);

        closeDetail = 1;

        NormalClose();
    }
}
