using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's input script: one action a line, at a game time in seconds.
///   &lt;seconds&gt; key &lt;KeyCode&gt;                a key pressed for one frame (A/D/W/S/Q/E move the hero)
///   &lt;seconds&gt; click &lt;object name or path&gt;  that button's UIEventListener.onClick
///   &lt;seconds&gt; swipe left|right|up|down     a mouse drag across the screen's centre
///   &lt;seconds&gt; tap &lt;x&gt; &lt;y&gt;                  a short mouse press at screen point x, y
///   &lt;seconds&gt; press &lt;x&gt; &lt;y&gt; &lt;held&gt;         the mouse held at x, y for held seconds, then released
///   &lt;seconds&gt; trace &lt;name&gt;                 a shape traced on the QTE trace panel, recognised as the
///                                        template &lt;name&gt; ("OnCustomGesture" to the panel)
///   &lt;seconds&gt; show &lt;panel&gt;                 WindowMgr shows the panel
///   &lt;seconds&gt; quit                         the game quits
/// A key line sets InputCtrl to its keyboard path, a swipe, tap or press line to its touch path.
/// Blank lines and lines starting with # are skipped.
/// </summary>
public class Script
{
    class Line
    {
        public float time;
        public string[] words;
    }

    List<Line> lines = new List<Line>();
    int next;

    public float LastTime { get { return lines.Count == 0 ? 0 : lines[lines.Count - 1].time; } }

    public static Script Parse(string text)
    {
        Script s = new Script();
        foreach (string raw in text.Split('\n'))
        {
            string l = raw.Trim();
            if (l.Length == 0 || l.StartsWith("#")) continue;
            string[] w = l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length < 2) throw new FormatException("script line: " + l);
            s.lines.Add(new Line { time = float.Parse(w[0], CultureInfo.InvariantCulture), words = w[1..] });
        }
        s.lines.Sort((a, b) => a.time.CompareTo(b.time));
        return s;
    }

    /// <summary>
    /// Plays the lines as game time reaches them, from the engine loop's start of each frame.
    /// </summary>
    public void Start()
    {
        EngineLoop.BeforeFrame += OnFrame;
    }

    void OnFrame()
    {
        while (next < lines.Count && lines[next].time <= Time.time + 1e-4f)
        {
            Do(lines[next++].words);
        }
    }

    static void Do(string[] w)
    {
        Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
        switch (w[0])
        {
            case "key":
                InputCtrl.Instance.keyboardFlag = true;
                Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                break;
            case "click":
                GameObject button = GameObject.Find(w[1]);
                if (button == null)
                {
                    Debug.LogWarning("script: no object " + w[1]);
                    break;
                }
                UIEventListener listener = UIEventListener.Get(button);
                if (listener.onClick != null) listener.onClick(button);
                break;
            case "swipe":
                InputCtrl.Instance.keyboardFlag = false;
                // Up and down drag a little sideways, as a finger does: InputCtrl reads a dead straight one as no swipe.
                Vector2 dir = w[1] == "left" ? new Vector2(-1, 0) : w[1] == "right" ? new Vector2(1, 0) : w[1] == "up" ? new Vector2(0.05f, 1) : new Vector2(0.05f, -1);
                Input.QueueDrag(centre - dir * 100, centre + dir * 100, 5);
                break;
            case "tap":
                InputCtrl.Instance.keyboardFlag = false;
                Input.QueueTap(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)));
                break;
            case "press":
                InputCtrl.Instance.keyboardFlag = false;
                Vector2 at = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                Input.QueueDrag(at, at, (int)Math.Round(float.Parse(w[3], CultureInfo.InvariantCulture) / EngineLoop.FrameSeconds) - 1);
                break;
            case "trace":
                BaseUI panel = WindowMgr.instance.GetWindow("PanelQteComplex");
                PointCloudGestureTemplate shape = new PointCloudGestureTemplate();
                shape.name = w[1];
                if (panel != null) panel.gameObject.SendMessage("OnCustomGesture", new PointCloudGesture { MatchingGesture = shape, Score = 1 }, SendMessageOptions.DontRequireReceiver);
                break;
            case "show":
                WindowMgr.instance.Show(w[1]);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                throw new FormatException("script action: " + w[0]);
        }
    }
}
