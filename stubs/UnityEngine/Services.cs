// Unity stand-in: log, application, screen, clock, camera, sprites, textures, sound (printed) and the immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Player.Out.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Log("Exception: " + e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always false, unlike Unity, where it is true inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TradingGame");
        public static void Quit() { Engine.quit = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 1/targetFrameRate, or 1/30 when unset (60 gives about 0.0167), unlike
        /// Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float time { get { return (float)Engine.time; } }
        /// <summary>
        /// This is simulated time, unlike Unity, where it counts real seconds.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.time; } }
        public static int frameCount { get { return Engine.frame; } }
    }

    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);
        public static CameraCallback onPreRender, onPostRender;
        /// <summary>
        /// Returns the first Camera on an active object, enabled or not; unlike Unity, no
        /// MainCamera tag is needed.
        /// </summary>
        public static Camera main { get { return (Camera)Engine.FindAll(typeof(Camera)).Find(_ => true); } }
    }

    public class Sprite : Object
    {
        public Sprite(string name = "") { this.name = name; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Coordinates are clamped to the edges; unset pixels are clear.
        public Color GetPixel(int x, int y) { return pixels == null ? Color.clear : (Color)pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color)
        {
            if (pixels == null) pixels = new Color32[width * height];
            pixels[Index(x, y)] = color;
        }
        public void Apply() { }
        int Index(int x, int y) { return Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = "") { this.name = name; }
    }

    // Sounds are printed, one line each, to Player.Out.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool playing;

        /// <summary>
        /// Stays true until Stop, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play()
        {
            if (clip is null) return;
            playing = true;
            Print(clip, volume);
        }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (!(clip is null)) Print(clip, volume * volumeScale); }
        static void Print(AudioClip c, float v)
        {
            Player.Out.WriteLine("sound: " + c.name + " (volume " + v.ToString("0.##", CultureInfo.InvariantCulture) + ")");
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other != null) fontSize = other.fontSize; }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    // Immediate mode: Button is true in the frame whose OnGUI the player pressed that label in.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        internal static List<string> buttons = new List<string>(), labels = new List<string>();
        internal static string pressed;
        internal static bool pressUsed;

        internal static string Norm(string label) { return (label ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' '); }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
        /// <summary>
        /// Unlike Unity, position, style and the mouse play no part: only the first button this
        /// frame whose label matches the one Player.Gui pressed returns true.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            string label = Norm(text);
            buttons.Add(label);
            if (pressUsed || pressed == null || pressed != label) return false;
            pressUsed = true;
            return true;
        }
        public static void Label(Rect position, string text) { labels.Add(Norm(text)); }
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(Norm(text)); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
