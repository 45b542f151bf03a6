// Stands in for the Unity engine: legacy Animation, AnimationState, AnimationClip and animation
// events. No pose is computed: a state keeps its clip's time, advanced each frame by
// deltaTime * speed while it plays. Playing a clip that is already playing does not rewind it.
// At the end of a non-looping clip (WrapMode Default or Once) the state stops and keeps its time at
// the end (normalizedTime 1) until it is played again; Loop and PingPong wrap around;
// ClampForever stays at the end still playing. Events whose time is crossed fire as
// SendMessage(functionName, stringParameter) on the Animation's object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter = "";
    }

    public sealed class AnimationClip : Object
    {
        /// <summary>
        /// A fixed 1 second unless set here, whereas Unity's AnimationClip.length is read-only and
        /// comes from the clip's curves.
        /// </summary>
        public float length = 1f;
        public WrapMode wrapMode;
        internal List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public AnimationEvent[] events { get { return m_Events.ToArray(); } set { m_Events = new List<AnimationEvent>(value); } }
        public void AddEvent(AnimationEvent e) { m_Events.Add(e); }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        internal bool m_Playing;
        public string name;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        public AnimationClip clip { get { return m_Clip; } }
        public float length { get { return m_Clip.length; } }
        public float normalizedTime
        {
            get { return length > 0 ? time / length : 1f; }
            set { time = value * length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        internal List<AnimationClip> m_Clips = new List<AnimationClip>();
        [NonSerialized] List<AnimationState> m_States;
        [NonSerialized] bool m_AutoPlayed;

        List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    if (clip != null && !m_Clips.Contains(clip)) m_Clips.Insert(0, clip);
                    foreach (AnimationClip c in m_Clips) m_States.Add(NewState(c, c.name));
                }
                return m_States;
            }
        }

        AnimationState NewState(AnimationClip c, string n)
        {
            return new AnimationState { m_Clip = c, name = n, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
        }

        /// <summary>The state of the named clip, or null when the Animation has no such clip.</summary>
        public AnimationState this[string name]
        {
            get { foreach (AnimationState s in States) if (s.name == name) return s; return null; }
        }

        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
        public int GetClipCount() { return States.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.m_Clip : null; }

        public void AddClip(AnimationClip c, string newName)
        {
            if (c == null) return;
            AnimationState s = this[newName];
            if (s != null) States.Remove(s);
            m_Clips.Add(c);
            States.Add(NewState(c, newName));
        }

        public bool isPlaying { get { foreach (AnimationState s in States) if (s.m_Playing) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.m_Playing; }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// The PlayMode is ignored here and in the next overload, and Play always stops every other
        /// playing state, whereas Unity's StopSameLayer stops only the states on the same layer.
        /// </summary>
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            m_AutoPlayed = true;
            foreach (AnimationState o in States)
                if (o != s && o.m_Playing) { o.m_Playing = false; o.enabled = false; o.weight = 0; o.time = 0; }
            if (!s.m_Playing) { s.time = 0; s.m_Playing = true; }
            s.enabled = true;
            s.weight = 1f;
            return true;
        }

        /// <summary>
        /// There is no fade in any of these overloads: the clip switches at once as Play does, and
        /// fadeLength and the PlayMode are ignored, whereas Unity blends the weights over
        /// fadeLength.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }

        public void Stop()
        {
            foreach (AnimationState s in States) StopState(s);
        }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) StopState(s); }
        static void StopState(AnimationState s) { s.m_Playing = false; s.enabled = false; s.weight = 0; s.time = 0; }
        public void Rewind() { foreach (AnimationState s in States) s.time = 0; }
        /// <summary>
        /// Empty in this stub, whereas Unity's Sample applies the current state of the playing
        /// clips to the object at once.
        /// </summary>
        public void Sample() { }

        internal void Sample(string name, float t) { AnimationState s = this[name]; if (s != null) s.time = t; }

        internal override bool HasEngineUpdate { get { return true; } }
        internal override void EngineUpdate(float dt)
        {
            if (!enabled) return;
            if (!m_AutoPlayed)
            {
                m_AutoPlayed = true;
                if (playAutomatically && clip != null) Play();
            }
            foreach (AnimationState s in States.ToArray())
            {
                if (!s.m_Playing || !s.enabled) continue;
                float len = s.length, from = s.time, to = from + dt * s.speed;
                bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
                List<AnimationEvent> due = new List<AnimationEvent>();
                foreach (AnimationEvent e in s.m_Clip.m_Events)
                    if (Crossed(e.time, from, to, len, loops)) due.Add(e);
                if (to >= len && len >= 0)
                {
                    if (loops) to = len > 0 ? to % len : 0;
                    else if (s.wrapMode == WrapMode.ClampForever) to = len;
                    else { to = len; s.m_Playing = false; s.enabled = false; }
                }
                s.time = to;
                foreach (AnimationEvent e in due)
                {
                    if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
                    m_GameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static bool Crossed(float t, float from, float to, float len, bool loops)
        {
            if (!loops || len <= 0) return t > from && t <= Math.Max(to, 0) || (from == 0 && t == 0 && to > 0);
            for (float b = (float)Math.Floor(from / len) * len; b <= to; b += len)
                if (b + t > from && b + t <= to) return true;
            return false;
        }
    }
}
