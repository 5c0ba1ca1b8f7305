/*
 * Two tests open a screen and a dialog through AY_ViewManager, advance engine time with
 * Engine.Tick and Engine.Run, and check effect state between the steps. The first checks bubble
 * alpha, particles, an icon's rotation and an image's fill on the level-win screen, and that
 * leaving the screen resets them. The second checks the loading spinner, the dialog panel's size
 * and its shadow alpha.
 */
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Effects placed in the views' prefabs, run by the framework's calls and the engine's frames.
public class EffectTests
{
    /// <summary>
    /// Reads the CanvasGroup alpha of the named object, so the object must carry a CanvasGroup.
    /// </summary>
    static float Alpha(string name)
    {
        return TestWorld.Find(name).GetComponent<CanvasGroup>().alpha;
    }

    [Fact]
    public void WinMainLevelScreenRunsItsBubblesAndParticlesWhileOpen()
    {
        TestWorld.Boot();
        GameApp.player.SelectedMainLevel = 1;
        GameApp.player.SelectedSubLevel = 4;
        Player.LevelWinInfo winInfo = new Player.LevelWinInfo();
        winInfo.IsNewLevel = true;
        AY_ViewManager.main.GotoScreen("WinMainLevelScreen", null, winInfo);
        // After 0.1 s the bubbles are still hidden and the particle object is not yet in the
        // scene; 0.3 s more brings it in, already playing.
        Engine.Tick(0.1f);
        Assert.Equal(0f, Alpha("Bubble1"));
        Assert.Null(Engine.Find("Particles"));

        Engine.Run(0.3f);
        ParticleSystem particles = TestWorld.Find("Particles").GetComponent<ParticleSystem>();
        Assert.True(particles.isPlaying);
        Engine.Run(0.6f);
        Assert.Equal(1f, Alpha("Bubble4"));
        Assert.NotEqual(0f, TestWorld.Find("PackIcon").transform.localEulerAngles.z);
        Assert.True(TestWorld.Find("Front").GetComponent<Image>().fillAmount > 0.5f);

        AY_ViewManager.main.GotoScreen("ScreenSimple");
        Engine.Run(0.2f);
        Assert.False(particles.isPlaying);
        Assert.Equal(0f, Alpha("Bubble1"));
    }

    [Fact]
    public void SpinnerTurnsAndTheDialogsAnimClipsPlayOnEnterAndExit()
    {
        TestWorld.Boot();
        AY_ViewManager.SetLoadingHud(true);
        Engine.Run(0.5f);
        Assert.True(TestWorld.Find("Spinner").transform.localEulerAngles.z >= 90f);
        AY_ViewManager.SetLoadingHud(false);

        AY_ViewManager.main.PopupDialogByDef("SolutionDialog");
        RectTransform panel = TestWorld.Find("Panel").transform as RectTransform;
        Vector2 size = panel.sizeDelta;
        // One frame into the enter clip the panel is 1 high, to one decimal, and 1.2 s later it is
        // back at its prefab size.
        Engine.Tick(Engine.FrameTime);
        Assert.Equal(1f, panel.sizeDelta.y, 1);
        Engine.Run(1.2f);
        Assert.Equal(size, panel.sizeDelta);
        Assert.Equal(1f, TestWorld.Find("Shadow").GetComponent<Image>().color.a, 2);

        AY_ViewManager.main.CloseCurrDialog();
        Engine.Run(0.2f);
        Assert.True(panel.sizeDelta.y < size.y);
    }
}
