/*
 * Checks the view framework itself: dialog enter and exit with their attachment calls and clips,
 * effect clips replacing a view's own, the dialog stack, input blocking, the loading hud,
 * messages, the TestRoot pool, tweens and saved data. ViewRecorder is added to a view's object and
 * logs every call it gets in order, so a test compares the whole sequence as one array. Each test
 * starts from TestWorld.NewViewManager, TestWorld.Boot or just a new data folder.
 */
using System.Collections;
using System.Collections.Generic;
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using Xunit;

// Records what the view framework calls on a view's attachments and anim clips.
public class ViewRecorder : MonoBehaviour, IAY_ViewAttachment, IAY_AnimClip
{
    /// <summary>
    /// Filled in call order and compared as a whole.
    /// </summary>
    public List<string> calls = new List<string>();

    public void Play(string animName) { calls.Add("Play " + animName); }

    /// <summary>
    /// Private with no interface member, yet the recorded calls show the framework reaches it by
    /// name.
    /// </summary>
    private void OnViewEnterEnd() { calls.Add("OnViewEnterEnd"); }

    private void OnViewExitBegin() { calls.Add("OnViewExitBegin"); }
}

public class ViewFrameworkTests
{
    [Fact]
    public void DialogEntersThenItsButtonClosesItWithItsDetail()
    {
        AY_ViewManager manager = TestWorld.NewViewManager();
        manager.PopupDialogByDef("OutOfHintDialog");
        AY_DialogView dialog = manager.GetDialog("OutOfHintDialog");
        // Attached after the popup but before the first tick, so it still sees the enter clip.
        ViewRecorder recorder = dialog.gameObject.AddComponent<ViewRecorder>();
        Assert.Equal(Vector2.one, dialog.rectTransform.anchorMax);

        // One tick starts the enter clip; OnViewEnterEnd comes only once the enter time has run,
        // within the next 0.3 seconds.
        Engine.Tick(0.1f);
        Assert.Equal(new[] { "Play enter" }, recorder.calls);
        Engine.Run(0.3f);
        Assert.Equal(new[] { "Play enter", "OnViewEnterEnd" }, recorder.calls);

        // Starts at -1 so the test can tell the close callback hasn't run yet.
        int detail = -1;
        dialog.onClose.AddListener(d => detail = d);
        // The tap plays the click sound, calls OnViewExitBegin before the exit clip, and takes the
        // dialog off the stack at once, though its object still exists.
        Engine.Tap(TestWorld.Find("BtnMoreHints"));
        Assert.Contains("[Audio] play Audio/OnButtonClick", Engine.LogLines);
        Assert.Equal(new[] { "Play enter", "OnViewEnterEnd", "OnViewExitBegin", "Play exit" }, recorder.calls);
        Assert.Null(manager.GetDialog("OutOfHintDialog"));
        Assert.Equal(-1, detail);

        Engine.Run(0.4f);
        // onClose fires only after the exit clip, with detail 1 from this button; by then the
        // object is destroyed, and Unity's overloaded == reports it equal to null.
        Assert.Equal(1, detail);
        Assert.True(dialog == null);
    }

    [Fact]
    public void AnEffectsClipTakesThePlaceOfTheViewsClipOfThatKeyOnly()
    {
        TestWorld.Boot("HomeScreen");
        AY_ViewManager manager = AY_ViewManager.main;
        // The effect HomeScreen uses for going back from PlayGroundScreen, reused for two other
        // targets.
        Hashtable fromPlay = manager.GetCurrScreenOrDialog().GetEffectParam("HomeScreen", "PlayGroundScreen", AY_View.SCREEN_BACK);
        manager.GotoScreen("WinMainLevelScreen", fromPlay, new Player.LevelWinInfo { IsNewLevel = true });
        ViewRecorder recorder = TestWorld.Find("WinMainLevelScreen").AddComponent<ViewRecorder>();
        Engine.Run(1f);
        // The effect's enterFromPlay plays in place of the screen's own enter clip, while its
        // increase clip still plays.
        Assert.Equal(new[] { "Play enterFromPlay", "Play increase", "OnViewEnterEnd" }, recorder.calls);

        // HomeScreen lists no clip: the effect's plays alone.
        manager.GotoScreen("HomeScreen", fromPlay);
        recorder = TestWorld.Find("HomeScreen").AddComponent<ViewRecorder>();
        Engine.Run(1f);
        Assert.Equal(new[] { "Play enterFromPlay", "OnViewEnterEnd" }, recorder.calls);
    }

    [Fact]
    public void DialogsStackAndCloseFromTheTop()
    {
        AY_ViewManager manager = TestWorld.NewViewManager();
        manager.PopupDialogByDef("OutOfHintDialog");
        manager.PopupDialogByDef("ShopFailedDialog", "hint_2");
        // Popping a dialog that is already open adds no second copy and leaves ShopFailedDialog on
        // top.
        manager.PopupDialogByDef("OutOfHintDialog");
        Assert.Equal("ShopFailedDialog", manager.GetCurrScreenOrDialog().viewName);

        manager.CloseCurrDialog(AY_EffectType.None);
        Assert.Equal("OutOfHintDialog", manager.GetCurrScreenOrDialog().viewName);
        Assert.Null(manager.GetDialog("ShopFailedDialog"));
        manager.CloseDialog("OutOfHintDialog");
        // With no screen opened, closing the last dialog leaves no view at all.
        Assert.Null(manager.GetCurrScreenOrDialog());
    }

    [Fact]
    public void SetDisableBlocksTapsUntilItsTimeRunsOut()
    {
        AY_ViewManager manager = TestWorld.NewViewManager();
        manager.PopupDialogByDef("OutOfHintDialog");
        Engine.Run(0.5f);

        // A timed SetDisable blocks taps for that long only; after a second of frames the same tap
        // closes the dialog.
        manager.SetDisable(1f);
        Engine.Tap(TestWorld.Find("BtnMoreHints"));
        Assert.NotNull(manager.GetDialog("OutOfHintDialog"));
        Engine.Run(1f);
        Engine.Tap(TestWorld.Find("BtnMoreHints"));
        Assert.Null(manager.GetDialog("OutOfHintDialog"));

        manager.PopupDialogByDef("OutOfHintDialog");
        // With no time given, taps stay blocked even after two seconds, until SetEnable.
        manager.SetDisable();
        Engine.Run(2f);
        Engine.Tap(TestWorld.Find("BtnMoreHints"));
        Assert.NotNull(manager.GetDialog("OutOfHintDialog"));
        manager.SetEnable();
        Engine.Tap(TestWorld.Find("BtnMoreHints"));
        Assert.Null(manager.GetDialog("OutOfHintDialog"));
    }

    [Fact]
    public void LoadingHudStopsOnlyAfterItsCancelTimeButBackStopsAtOnce()
    {
        TestWorld.NewViewManager();
        // Cancel time 2: a stop tap before it passes is ignored.
        AY_ViewManager.SetLoadingHud(true, 2f);
        LoadingHud hud = TestWorld.Find("LoadingHud").GetComponent<LoadingHud>();

        Engine.Tap(TestWorld.Find("BtnStopLoading"));
        Assert.False(hud.IsCancelled());
        Engine.Run(2f);
        Engine.Tap(TestWorld.Find("BtnStopLoading"));
        Assert.True(hud.IsCancelled());
        Assert.Null(Engine.Find("LoadingHud"));

        AY_ViewManager.SetLoadingHud(true, 0);
        hud = TestWorld.Find("LoadingHud").GetComponent<LoadingHud>();
        // With cancel time 0, the back key cancels and removes the hud at once.
        Engine.Back();
        Assert.True(hud.IsCancelled());
        Assert.Null(Engine.Find("LoadingHud"));
    }

    [Fact]
    public void MessageShowsThenGoesWhenItsAnimCompletes()
    {
        TestWorld.NewViewManager();
        AY_ViewManager.ShowMessage("Hint", "Sent!");
        HintMessage message = TestWorld.Find("HintMessage").GetComponent<HintMessage>();
        Assert.Equal("Sent!", TestWorld.Find("Message").GetComponent<UnityEngine.UI.Text>().text);
        string completed = null;
        message.onAnimComplete.AddListener(name => completed = name);

        Engine.Run(1f);
        // After a second the message has slid to y = -160.
        Assert.Equal(-160f, message.transform.localPosition.y, 1);
        // By 3.5 seconds in all, its anim is complete, the listener got the object's name and the
        // object is gone.
        Engine.Run(2.5f);
        Assert.Equal("HintMessage", completed);
        Assert.Null(Engine.Find("HintMessage"));
    }

    [Fact]
    public void TestRootBootsScreenSimpleAndKeepsClosedViews()
    {
        TestWorld.NewDataFolder();
        // Adding TestRoot builds ScreenSimple at once.
        TestRoot root = new GameObject("TestRoot").AddComponent<TestRoot>();
        Assert.NotNull(Engine.Find("ScreenSimple"));

        root.PopupDialogByDef("OutOfHintDialog");
        AY_DialogView first = root.GetDialog("OutOfHintDialog");
        // Closing keeps the dialog as an inactive object, and the next popup of that name reuses
        // the same instance.
        root.CloseCurrDialog(AY_EffectType.None);
        Assert.False(first == null);
        Assert.False(first.gameObject.activeSelf);

        root.PopupDialogByDef("OutOfHintDialog");
        Assert.Same(first, root.GetDialog("OutOfHintDialog"));
    }

    [Fact]
    public void TweensMoveScaleFadeAndCallBack()
    {
        TestWorld.NewDataFolder();
        GameObject zoom = new GameObject("Zoom");
        zoom.AddComponent<FromZoomInEffect>();
        // One frame in, the zoom is at a scale of about 2.5, and it settles to 1 within half a
        // second.
        Engine.Tick(Engine.FrameTime);
        Assert.Equal(2.5f, zoom.transform.localScale.x, 1);
        Engine.Run(0.5f);
        Assert.Equal(1f, zoom.transform.localScale.x, 3);

        GameObject bubbles = new GameObject("Bubbles");
        BubbleEffect effect = bubbles.AddComponent<BubbleEffect>();
        GameObject bubble = new GameObject("Bubble");
        bubble.transform.SetParent(bubbles.transform);
        // Init sets the child bubble's CanvasGroup alpha to 0; StartEffect fades it in and moves
        // it, StopEffect fades it out within 0.2 seconds.
        effect.Init();
        Assert.Equal(0f, bubble.GetComponent<CanvasGroup>().alpha);
        effect.StartEffect();
        Engine.Run(2.1f);
        Assert.Equal(1f, bubble.GetComponent<CanvasGroup>().alpha);
        // Two positions 2.1 seconds apart differ, so the bubble keeps moving.
        Vector3 afterFirstMove = bubble.transform.localPosition;
        Engine.Run(2.1f);
        Assert.NotEqual(afterFirstMove, bubble.transform.localPosition);
        effect.StopEffect();
        Engine.Run(0.2f);
        Assert.Equal(0f, bubble.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void DataSurvivesARestartAndADeferredWriteIsNotLost()
    {
        TestWorld.NewDataFolder();
        AY_RalbeVex.Init();
        AY_Data.SetInt("apprecorder", "Level", 7, false);
        AY_Data.SetBool("eventrecorder", "FirstRun", true);
        AY_AudioMgr.soundMute = true;

        // Reset keeps the data folder, so after Init each value, the write passed false included,
        // must come back from what was saved.
        Engine.Reset();
        AY_RalbeVex.Init();
        Assert.Equal(7, AY_Data.GetInt("apprecorder", "Level", 1));
        Assert.True(AY_Data.GetBool("eventrecorder", "FirstRun"));
        Assert.True(AY_AudioMgr.soundMute);
        // Muted sound logs nothing, so the log stays empty.
        AY_AudioMgr.PlaySound("OnButtonClick");
        Assert.Empty(Engine.LogLines);

        AY_Localization.InitLanguage();
        // A missing key returns the fallback given.
        Assert.Equal("fallback", AY_Localization.GetText("NoSuchKey", "fallback"));
    }
}
