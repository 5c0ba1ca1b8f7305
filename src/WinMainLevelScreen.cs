using System;
using SYVORIX.UIFrame;

/// <summary>
/// Screen shown when a level pack is finished; Continue plays the next level.
/// </summary>
public class WinMainLevelScreen : AY_ScreenView
{
    [NonSerialized]
    public Player.LevelWinInfo winInfo;

    public override void OnInit()
    {
        base.OnInit();
        rectTransform.TransformFullParent();
    }

    public override void OnLoad(object args)
    {
        base.OnLoad(args);
        winInfo = args as Player.LevelWinInfo;
    }

    private void OnBtnContinueClick()
    {
        GameApp.Mode = GameMode.Normal;
        viewManager.GotoScreen("PlayGroundScreen", GetEffectParam("PlayGroundScreen", viewName, SCREEN_FORWARD));
    }

    protected override void OnAndroidBackClick()
    {
        OnBtnContinueClick();
    }
}
