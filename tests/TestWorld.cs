using System;
using System.IO;
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;

// A fresh engine world over a fresh persistent data folder, for each test.
public static class TestWorld
{
    public static string NewDataFolder()
    {
        // A new unique folder each call, so nothing stored by an earlier test is read back.
        string folder = Path.Combine(Path.GetTempPath(), "wordful-test-" + Guid.NewGuid().ToString("N"));
        // Set before Engine.Reset, so the reset world takes its data path from it.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        Engine.Reset();
        return folder;
    }

    // The view manager alone, as the boot scene holds it.
    public static AY_ViewManager NewViewManager()
    {
        NewDataFolder();
        AY_RalbeVex.Init();
        AY_ViewManager manager = new GameObject("UIRoot").AddComponent<AY_ViewManager>();
        manager.Init();
        return manager;
    }

    // What the boot scene holds: the event system, the view manager and the app, then a first frame.
    public static GameApp Boot(string startScreen = "")
    {
        NewDataFolder();
        // Player and mode are in place before the first frame starts the app.
        GameApp.player = new Player();
        GameApp.Mode = GameMode.Normal;
        GameObject eventSystem = new GameObject("EventSystem");
        eventSystem.AddComponent<EventSystem>();
        eventSystem.AddComponent<AY_TouchModule>();
        new GameObject("UIRoot").AddComponent<AY_ViewManager>().startScreen = startScreen;
        GameApp app = new GameObject("GameApp").AddComponent<GameApp>();
        Engine.Tick(Engine.FrameTime);
        return app;
    }

    // The player stand-in booted over a fresh data folder, as a user starts the game.
    public static void BootPlayer()
    {
        NewDataFolder();
        UnityPlayer.Boot();
    }

    public static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null)
        {
            // Fails at once with the name rather than with a null reference later.
            throw new InvalidOperationException("no active object named " + name);
        }
        return go;
    }
}
