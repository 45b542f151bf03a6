using System.IO;
using UnityEngine;

/// <summary>
/// Boots the game the way the start does: a fresh engine, the save folder, the main scene, and
/// optionally a script; then runs game time.
/// </summary>
public static class Boot
{
    public static string Start(string script = "")
    {
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        Start(data, script);
        return data;
    }

    public static void Start(string data, string script)
    {
        EngineLoop.Reset();
        Application.persistentDataPath = data;
        Scene.Build();
        Script.Parse(script).Start();
    }
}
