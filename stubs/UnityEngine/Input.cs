// Stands in for the Unity engine: Input (keys, mouse, acceleration) read from a queue of actions
// that the start or a test fills. Each queued action plays out over the frames that follow, one
// action after another (the first one starts at the next frame):
//   Input.QueueKey(KeyCode k, int holdFrames = 1)   key down on the first frame, held holdFrames
//                                                   frames, up on the frame after.
//   Input.QueueTap(Vector2 at)                      mouse button 0 pressed at `at` for one frame,
//                                                   released there on the next.
//   Input.QueueDrag(Vector2 from, Vector2 to, int frames)
//                                                   a swipe: pressed at `from`, moved in `frames`
//                                                   even steps to `to`, released there.
//   Input.QueueWait(int frames)                     nothing happens for that many frames.
//   Input.acceleration                              settable at any time (default zero, as on a desktop).
//   Input.mousePosition                             settable; a queued action moves it.
// Screen is 960x640.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public static class Input
    {
        // One frame of queued input: the keys held, whether button 0 is held, the mouse position.
        struct FrameInput
        {
            public KeyCode[] keys;
            public bool mouse;
            public Vector3? position;
        }

        static Queue<FrameInput> s_Queue = new Queue<FrameInput>();
        static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
        static bool s_Mouse, s_PrevMouse;
        static Vector3 s_MousePosition;
        static Vector3 s_Acceleration;

        public static Vector3 acceleration { get { return s_Acceleration; } set { s_Acceleration = value; } }
        public static Vector3 mousePosition { get { return s_MousePosition; } set { s_MousePosition = value; } }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key) || (key == KeyCode.Mouse0 && s_Mouse); }
        public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !s_Prev.Contains(key) && (key != KeyCode.Mouse0 || !s_PrevMouse); }
        public static bool GetKeyUp(KeyCode key) { return !GetKey(key) && (s_Prev.Contains(key) || (key == KeyCode.Mouse0 && s_PrevMouse)); }
        public static bool anyKey { get { return s_Held.Count > 0 || s_Mouse; } }
        public static bool anyKeyDown
        {
            get
            {
                foreach (KeyCode k in s_Held) if (!s_Prev.Contains(k)) return true;
                return s_Mouse && !s_PrevMouse;
            }
        }
        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse && !s_PrevMouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Mouse && s_PrevMouse; }

        /// <summary>True while actions are still queued.</summary>
        public static bool IsBusy { get { return s_Queue.Count > 0; } }

        public static void QueueKey(KeyCode key, int holdFrames = 1)
        {
            for (int i = 0; i < Math.Max(1, holdFrames); i++) s_Queue.Enqueue(new FrameInput { keys = new KeyCode[] { key } });
            s_Queue.Enqueue(new FrameInput());
        }

        public static void QueueTap(Vector2 at)
        {
            s_Queue.Enqueue(new FrameInput { mouse = true, position = at });
            s_Queue.Enqueue(new FrameInput { position = at });
        }

        public static void QueueDrag(Vector2 from, Vector2 to, int frames)
        {
            frames = Math.Max(1, frames);
            s_Queue.Enqueue(new FrameInput { mouse = true, position = from });
            for (int i = 1; i <= frames; i++)
            {
                Vector2 p = from + (to - from) * ((float)i / frames);
                s_Queue.Enqueue(new FrameInput { mouse = true, position = p });
            }
            s_Queue.Enqueue(new FrameInput { position = to });
        }

        public static void QueueWait(int frames)
        {
            for (int i = 0; i < frames; i++) s_Queue.Enqueue(new FrameInput());
        }

        internal static void BeginFrame()
        {
            HashSet<KeyCode> t = s_Prev; s_Prev = s_Held; s_Held = t;
            s_Held.Clear();
            s_PrevMouse = s_Mouse;
            s_Mouse = false;
            if (s_Queue.Count == 0) return;
            FrameInput f = s_Queue.Dequeue();
            if (f.keys != null) foreach (KeyCode k in f.keys) s_Held.Add(k);
            s_Mouse = f.mouse;
            if (f.position.HasValue) s_MousePosition = f.position.Value;
        }

        internal static void Reset()
        {
            s_Queue.Clear();
            s_Held.Clear();
            s_Prev.Clear();
            s_Mouse = s_PrevMouse = false;
            s_MousePosition = Vector3.zero;
            s_Acceleration = Vector3.zero;
        }
    }
}
