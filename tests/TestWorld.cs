using System;
using System.IO;
using RalbeVex.Public;
using SYVORIX.UIFrame;
using UnityEngine;

// A fresh engine world over a fresh persistent data folder, for each test.
public static class TestWorld
{
    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "wordful-test-" + Guid.NewGuid().ToString("N"));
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

    public static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null)
        {
            throw new InvalidOperationException("no active object named " + name);
        }
        return go;
    }
}
