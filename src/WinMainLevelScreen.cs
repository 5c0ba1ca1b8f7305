using System;

/// <summary>
/// Screen shown when a level pack is finished.
/// </summary>
public class WinMainLevelScreen : SYVORIX.UIFrame.AY_ScreenView
{
    [NonSerialized]
    public Player.LevelWinInfo winInfo;
}
