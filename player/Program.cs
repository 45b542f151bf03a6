using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It builds the main scene's objects (Scene), feeds the
/// script's input at its game times (Script), runs the engine stand-in's frame loop, and quits.
///   Player [--script FILE] [--data DIR] [--frames N]
/// Without --script, script lines are read from standard input when it is redirected. The run ends
/// at a "quit" line or after N frames (default 300; with a script, 300 after its last line).
/// --data DIR is Application.persistentDataPath (the save file, env.ini); default ./save.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scriptFile = null, dataDir = "save";
        int frames = -1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--script": scriptFile = args[i + 1]; break;
                case "--data": dataDir = args[i + 1]; break;
                case "--frames": frames = int.Parse(args[i + 1]); break;
                default: Console.Error.WriteLine("usage: Player [--script FILE] [--data DIR] [--frames N]"); return 2;
            }
        }
        if (args.Length % 2 != 0)
        {
            Console.Error.WriteLine("usage: Player [--script FILE] [--data DIR] [--frames N]");
            return 2;
        }

        string text = "";
        if (scriptFile != null) text = File.ReadAllText(scriptFile);
        else if (Console.IsInputRedirected) text = Console.In.ReadToEnd();
        Script script = Script.Parse(text);

        EngineLoop.Reset();
        Application.persistentDataPath = Path.GetFullPath(dataDir);
        Scene.Build();
        script.Start();
        if (frames < 0) frames = (int)Math.Ceiling(script.LastTime / EngineLoop.FrameSeconds) + 300;
        EngineLoop.RunFrames(frames);
        if (!EngineLoop.HasQuit) EngineLoop.Quit();
        return 0;
    }
}
