// Stands in for the Unity engine: Debug, Application, SystemInfo, Screen, Gizmos, Shader,
// Renderer/MeshRenderer, Camera, AudioSource/AudioClip and ParticleSystem (state only, no output).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// One line per call to standard output, prefixed with the game time: "[12.34] message";
    /// warnings as "[12.34] WARNING: ...", errors "[12.34] ERROR: ...", exceptions
    /// "[12.34] EXCEPTION: ..." (the exception's text with its line breaks joined by " | ").
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Imitates Unity's logging, application, device, screen, rendering, camera, audio and
        /// particle types as plain state, with no graphics or sound. Debug writes each call as a
        /// line on standard output. Application and Screen keep settings that their internal Reset
        /// methods restore. AudioSource and ParticleSystem advance their clocks in EngineUpdate.
        /// </summary>
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            text = text.Replace("\r\n", " | ").Replace("\n", " | ").Replace("\r", " | ");
            Console.Out.WriteLine("[" + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "] " + kind + text);
        }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("WARNING: ", message); }
        public static void LogWarning(object message, Object context) { Write("WARNING: ", message); }
        public static void LogError(object message) { Write("ERROR: ", message); }
        public static void LogError(object message, Object context) { Write("ERROR: ", message); }
        public static void LogException(Exception exception) { Write("EXCEPTION: ", exception); }
        public static void Break() { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    /// <summary>
    /// The desktop (Windows) player: isEditor false. persistentDataPath defaults to ./save (full
    /// path, created when read), dataPath to ./Assets, streamingAssetsPath to dataPath/StreamingAssets; all three are
    /// settable by the start. Quit() asks EngineLoop to quit at the end of the frame.
    /// </summary>
    public static class Application
    {
        static string s_PersistentDataPath, s_DataPath, s_StreamingAssetsPath;
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static bool isEditor = false;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static bool runInBackground;

        public static string persistentDataPath
        {
            get
            {
                // like Unity's, the folder exists once asked for
                string p = s_PersistentDataPath ?? Path.GetFullPath("save").Replace('\\', '/');
                Directory.CreateDirectory(p);
                return p;
            }
            set { s_PersistentDataPath = value; }
        }
        public static string dataPath
        {
            get { return s_DataPath ?? Path.GetFullPath("Assets").Replace('\\', '/'); }
            set { s_DataPath = value; }
        }
        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? dataPath + "/StreamingAssets"; }
            set { s_StreamingAssetsPath = value; }
        }

        public static void Quit() { EngineLoop.RequestQuit(); }

        internal static void Reset()
        {
            s_PersistentDataPath = s_DataPath = s_StreamingAssetsPath = null;
            platform = RuntimePlatform.WindowsPlayer;
            isEditor = false;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            targetFrameRate = -1;
            runInBackground = false;
        }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    /// <summary>
    /// Every property returns a fixed value, whereas Unity reports the actual device, operating
    /// system and hardware.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "headless-device-0001"; } }
        public static string deviceName { get { return "headless"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string graphicsDeviceVendor { get { return "none"; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
        public static string operatingSystem { get { return "headless"; } }
        public static int processorCount { get { return 2; } }
        public static string processorType { get { return "headless"; } }
        public static int systemMemorySize { get { return 2048; } }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static float dpi = 160f;
        internal static void Reset() { width = 960; height = 640; dpi = 160f; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public sealed class Shader : Object
    {
        public static int globalMaximumLOD = int.MaxValue;
        public int maximumLOD;
        /// <summary>
        /// Any name yields a new Shader carrying that name, whereas Unity returns null when no
        /// shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    /// <summary>
    /// A perspective camera at its transform looking down its forward axis, with the vertical
    /// fieldOfView spread over Screen.height.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>World to camera space (camera looks down -z, as in Unity).</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Matrix4x4 flip = Matrix4x4.identity;
                flip[2, 2] = -1;
                Matrix4x4 view = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(transform.rotation), Vector3.one)
                    * Matrix4x4.TRS(-transform.position, Quaternion.identity, Vector3.one);
                return flip * view;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = local.z;
            float d = Math.Abs(z) < 1e-6f ? 1e-6f : z;
            return new Vector3(Screen.width * 0.5f + local.x * Focal / d, Screen.height * 0.5f + local.y * Focal / d, z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 local = new Vector3((s.x - Screen.width * 0.5f) * s.z / Focal, (s.y - Screen.height * 0.5f) * s.z / Focal, s.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        }
    }

    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_Time;
        public bool isPlaying { get { return m_Playing; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
        public void Play() { m_Playing = clip != null; m_Time = 0; }
        public void Stop() { m_Playing = false; m_Time = 0; }
        public void Pause() { m_Playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        internal override bool HasEngineUpdate { get { return true; } }
        internal override void EngineUpdate(float dt)
        {
            if (!m_Playing || !enabled) return;
            m_Time += dt;
            float len = clip != null ? clip.length : 0f;
            if (m_Time >= len) { if (loop && len > 0) m_Time %= len; else Stop(); }
        }
    }

    /// <summary>Alive while playing, until its duration (default 1 s) has passed unless it loops.</summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float playbackSpeed = 1f;
        [NonSerialized] bool m_Playing, m_Started;
        [NonSerialized] float m_Time;
        public bool isPlaying { get { return Begin() && m_Playing; } }
        public bool isStopped { get { return !isPlaying; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
        bool Begin()
        {
            if (!m_Started) { m_Started = true; if (playOnAwake) m_Playing = true; }
            return true;
        }
        public void Play() { m_Started = true; m_Playing = true; m_Time = 0; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { m_Started = true; m_Playing = false; }
        public void Stop(bool withChildren) { Stop(); }
        /// <summary>
        /// Creates no particles, whereas Unity emits count particles at once.
        /// </summary>
        public void Emit(int count) { }
        /// <summary>
        /// This is the same as isPlaying, so it turns false right after Stop, whereas Unity's
        /// IsAlive stays true while emitted particles are still alive.
        /// </summary>
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }
        internal override bool HasEngineUpdate { get { return true; } }
        internal override void EngineUpdate(float dt)
        {
            Begin();
            if (!m_Playing) return;
            m_Time += dt * playbackSpeed;
            if (!loop && m_Time >= duration) m_Playing = false;
        }
    }
}
