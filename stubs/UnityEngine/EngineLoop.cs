// Stands in for the Unity engine: the player's frame loop, and Time.
//
// EngineLoop is the stand-in's own control class (not a Unity API); the start program and the
// tests drive the game through it:
//   EngineLoop.Reset()          destroys every object (running OnDisable/OnDestroy as a scene
//                               unload does; OnApplicationQuit is not sent) and clears the
//                               stand-in's static state: time and frame count, timeScale and the
//                               fixed step, the input queue, Random's seed, Application's flags
//                               and paths, the Resources cache and root, Screen, pending Invokes.
//   EngineLoop.Frame()          runs one frame (does nothing once the game has quit).
//   EngineLoop.RunFrames(n)     runs n frames, stopping early if the game quits.
//   EngineLoop.RunSeconds(s)    runs frames until s more seconds of game time have passed (while
//                               timeScale is 0 a frame counts as FrameSeconds, so it ends).
//   EngineLoop.Quit()           OnApplicationQuit on every behaviour, then OnDisable/OnDestroy on
//                               every object; IsQuitting is true from then on, HasQuit when done.
//                               Application.Quit() asks for it; it happens at the end of the frame.
//   EngineLoop.BeforeFrame      event raised at the start of each frame, before input is read, so
//                               the start can feed its script at given game times (Time.time
//                               holds the time of the frame about to run).
//   EngineLoop.FrameSeconds     the fixed length of a frame in seconds (default 0.02).
//   EngineLoop.Pause(bool)      sends OnApplicationPause(paused) to every live behaviour.
//   EngineLoop.FillFields(go)   fills the null public GameObject/component fields of go's scripts
//                               (and its children's) with named children, as a prefab's are: for
//                               the scene objects the start builds; call it before activating go.
//
// A frame, in Unity's order: input, Start of the behaviours not started yet, fixed steps (each:
// FixedUpdate, then Rigidbody motion and trigger contacts), Update, Invokes due, coroutines,
// animation and particle time (clip events fire here), LateUpdate, WaitForEndOfFrame coroutines,
// then the due Destroys (OnDisable, OnDestroy). Awake and OnEnable run when a behaviour is added
// to an active object or its object becomes active; OnDisable when it is disabled or deactivated.
// A script exception is logged (Debug.LogException) and the frame goes on, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static List<Component> s_EngineComponents = new List<Component>();
        static List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static long s_InvokeSeq;
        static bool s_QuitRequested;

        public static event Action BeforeFrame;
        public static float FrameSeconds = 0.02f;
        public static bool IsQuitting { get; private set; }
        public static bool HasQuit { get; private set; }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_EngineComponents.Clear();
            s_PendingDestroy.Clear();
            s_QuitRequested = false;
            IsQuitting = HasQuit = false;
            BeforeFrame = null;
            FrameSeconds = 0.02f;
            Time.Reset();
            Input.Reset();
            Random.seed = Random.DefaultSeed;
            Application.Reset();
            Resources.Reset();
            Screen.Reset();
            Physics.Reset();
        }

        public static void FillFields(GameObject go) { Prefabs.FillTree(go); }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !HasQuit; i++) Frame();
        }

        /// <summary>Frames until that much game time has passed (a frame at timeScale 0 counts FrameSeconds).</summary>
        public static void RunSeconds(float seconds)
        {
            double left = seconds - 1e-6;
            while (!HasQuit && left > 0)
            {
                Frame();
                left -= Time.s_DeltaTime > 0 ? Time.s_DeltaTime : FrameSeconds;
            }
        }

        public static void Frame()
        {
            if (HasQuit) return;
            Time.s_DeltaTime = FrameSeconds * Time.timeScale;
            if (Time.frameCount > 0) Time.s_Time += Time.s_DeltaTime;
            Time.s_UnscaledTime = Time.frameCount * (double)FrameSeconds;
            Time.frameCount++;
            if (BeforeFrame != null) BeforeFrame();
            if (HasQuit) return;
            Input.BeginFrame();
            RunStarts();
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-6)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate", true);
                    Physics.Step(Time.fixedDeltaTime);
                }
                finally { Time.s_InFixedStep = false; }
                RunStarts();
            }
            Broadcast("Update", true);
            RunInvokes();
            RunCoroutines(false);
            foreach (Component c in s_EngineComponents.ToArray())
                if (!c.m_Destroyed && c.m_GameObject.IsLive) c.EngineUpdate(Time.deltaTime);
            Broadcast("LateUpdate", true);
            RunCoroutines(true);
            RunDestroys();
            if (s_QuitRequested) Quit();
        }

        public static void Quit()
        {
            if (IsQuitting) return;
            IsQuitting = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed) Messages.Call(mb, "OnApplicationQuit", null, false);
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            HasQuit = true;
        }

        internal static void RequestQuit() { s_QuitRequested = true; }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Live) Messages.Call(mb, "OnApplicationPause", paused, true);
        }

        static void Broadcast(string message, bool startedOnly)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Live && (mb.m_Started || !startedOnly)) Messages.Call(mb, message, null, false);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Destroyed || !mb.m_Live || mb.m_Started) continue;
                    mb.m_Started = true;
                    any = true;
                    Messages.Call(mb, "Start", null, false);
                }
                if (!any) return;
            }
        }

        static void RunInvokes()
        {
            // Fire in order of due time, then of scheduling, until none is due this frame.
            for (int guard = 0; guard < 100000; guard++)
            {
                MonoBehaviour owner = null;
                InvokeEntry next = null;
                foreach (MonoBehaviour mb in s_Behaviours)
                {
                    if (mb.m_Destroyed) continue;
                    foreach (InvokeEntry e in mb.m_Invokes)
                        if (e.due <= Time.time + 1e-5f && (next == null || e.due < next.due || (e.due == next.due && e.seq < next.seq)))
                        { next = e; owner = mb; }
                }
                if (next == null) return;
                if (next.rate > 0) { next.due += next.rate; next.seq = s_InvokeSeq++; }
                else owner.m_Invokes.Remove(next);
                if (!owner.m_GameObject.IsLive) continue;
                if (!Messages.Call(owner, next.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + next.method + " couldn't be called.");
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                    if (!co.m_Done && !mb.m_Destroyed && co.Ready(endOfFrame)) co.Step();
            }
        }

        // ---- objects and components ----

        internal static Component AddComponent(GameObject go, Type type, bool lifecycle)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (type == typeof(Transform)) return go.m_Transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null) AddComponent(go, req, lifecycle);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (!go.m_IsTemplate) Register(c);
            if (lifecycle && c is MonoBehaviour && !go.m_IsTemplate) RefreshBehaviour((MonoBehaviour)c);
            return c;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
            else if (c.HasEngineUpdate) s_EngineComponents.Add(c);
            if (c is Collider) Physics.s_Colliders.Add((Collider)c);
            if (c is Rigidbody) Physics.s_Bodies.Add((Rigidbody)c);
        }

        /// <summary>Awake/OnEnable/OnDisable for every behaviour of go and its descendants, after an activation change.</summary>
        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.m_IsTemplate || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour) RefreshBehaviour((MonoBehaviour)c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                RefreshHierarchy(child.m_GameObject);
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject.m_IsTemplate) return;
            bool goLive = mb.m_GameObject.IsLive;
            if (goLive && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake", null, false);
                if (mb.m_Destroyed) return;
                goLive = mb.m_GameObject.IsLive;
            }
            bool want = goLive && mb.enabled;
            if (want && !mb.m_Live)
            {
                mb.m_Live = true;
                Messages.Call(mb, "OnEnable", null, false);
            }
            else if (!want && mb.m_Live)
            {
                mb.m_Live = false;
                Messages.Call(mb, "OnDisable", null, false);
            }
            if (!goLive) mb.StopAllCoroutines();
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, (float)Time.s_Time + Math.Max(0f, t)));
        }

        static void RunDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            List<KeyValuePair<Object, float>> due = s_PendingDestroy.FindAll(p => p.Value <= Time.time + 1e-5f);
            s_PendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-5f);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_EngineComponents.RemoveAll(c => c.m_Destroyed);
            Physics.Compact();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                CollectTree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Live && !mb.m_Destroyed) { mb.m_Live = false; Messages.Call(mb, "OnDisable", null, false); }
                    }
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy", null, false);
                    }
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components) MarkDestroyed(c);
                    g.m_Destroyed = true;
                }
            }
            else if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_Live) { mb.m_Live = false; Messages.Call(mb, "OnDisable", null, false); }
                if (mb != null && mb.m_Awoken) Messages.Call(mb, "OnDestroy", null, false);
                if (comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
                MarkDestroyed(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(Component c)
        {
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                foreach (Coroutine co in mb.m_Coroutines.ToArray()) co.m_Done = true;
                mb.m_Coroutines.Clear();
                mb.m_Invokes.Clear();
            }
        }

        static void CollectTree(GameObject go, List<GameObject> into)
        {
            if (go.m_Destroyed) return;
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) CollectTree(child.m_GameObject, into);
        }
    }

    /// <summary>Game time: a fixed step per frame (EngineLoop.FrameSeconds scaled by timeScale), never the wall clock.</summary>
    public static class Time
    {
        internal static double s_Time, s_FixedTime, s_UnscaledTime;
        internal static float s_DeltaTime = 0.02f;
        internal static bool s_InFixedStep;
        static float s_TimeScale = 1f;

        public static float time { get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledDeltaTime { get { return EngineLoop.FrameSeconds; } }
        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
        public static float fixedTime { get { return (float)s_FixedTime; } }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        internal static void Reset()
        {
            s_Time = s_FixedTime = s_UnscaledTime = 0;
            s_TimeScale = 1f;
            s_DeltaTime = 0.02f;
            s_InFixedStep = false;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
