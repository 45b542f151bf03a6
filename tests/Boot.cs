using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Boots the game the way the start does: a fresh engine, the save folder, the main scene, and
/// optionally a script; then runs game time. Also: a save written before the boot, read after.
/// </summary>
public static class Boot
{
    const string SaveFile = "tankyWarData.dat";

    public static string Start(string script = "")
    {
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        Start(data, script);
        return data;
    }

    public static void Start(string data, string script)
    {
        EngineLoop.Reset();
        // The game's static flags start clear in a new process.
        PlayerFlag.instance.flag = 0;
        GameRunningFlag.instance.flag = 0;
        Application.persistentDataPath = data;
        Scene.Build();
        Script.Parse(script).Start();
    }

    /// <summary>A fresh data folder holding a save as the game writes it (this device's id).</summary>
    public static string Seed(Action<GameData> set)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        GameData d = new GameData();
        d.deviceid = SystemInfo.deviceUniqueIdentifier;
        set(d);
        XmlSaver x = new XmlSaver();
        x.CreateXML(dir + "/" + SaveFile, x.SerializeObject(d, typeof(GameData)));
        return dir;
    }

    public static GameData Saved(string dir)
    {
        XmlSaver x = new XmlSaver();
        return (GameData)x.DeserializeObject(x.LoadXML(dir + "/" + SaveFile), typeof(GameData));
    }

    public static bool Shown(string panel)
    {
        BaseUI w = WindowMgr.instance.GetWindow(panel);
        return w != null && w.gameObject.activeSelf;
    }
}
