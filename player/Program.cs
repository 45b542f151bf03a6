using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It builds the main scene's objects (Scene), feeds the
/// script's input at its game times (Script), runs the engine stand-in's frame loop, and quits.
///   Player [--script FILE] [--data DIR] [--frames N]
/// Without --script, script lines are read from standard input when it is redirected. The run ends
/// at a "quit" line or after N frames (default 300; with a script, 300 after its last line).
/// Frames run in real time (0.02 s each).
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
        // Frames keep pace with the wall clock, as a player's do, so the game's network and
        // download threads see real time between frames.
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 1; i <= frames && !EngineLoop.HasQuit; i++)
        {
            EngineLoop.Frame();
            int ahead = (int)(i * EngineLoop.FrameSeconds * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
        if (!EngineLoop.HasQuit) EngineLoop.Quit();
        return 0;
    }
}
