// Stand-in for the Unity engine (UnityEngine): vectors, time, input, application, stored
// preferences, web requests, logging and audio, with only what the scripts and the start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Only x and y are printed, unlike Unity's Vector3.ToString, which also prints z.
        /// </summary>
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Random
    {
        /// <summary>
        /// The seed is always 1, and Engine.Reset sets it back to 1, so every run draws the same
        /// numbers; Unity's seed differs from run to run.
        /// </summary>
        internal static System.Random state = new System.Random(1);
        /// <summary>Int form: max excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : state.Next(min, max); }
    }

    public static class Time
    {
        /// <summary>The fixed step times timeScale.</summary>
        public static float deltaTime = Engine.Step;
        /// <summary>Scaled time since the start.</summary>
        public static float time;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("" + message);
        }

        /// <summary>
        /// Nothing is drawn here, unlike Unity, which shows the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum KeyCode { None, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.KeyHeld(key); }
        public static bool GetKeyDown(KeyCode key) { return Engine.KeyDown(key); }
    }

    public static class Application
    {
        public static string lastOpenedURL;

        /// <summary>At the end of the frame every object not kept goes and the named scene is built.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        /// <summary>Nothing opens it here: the address is kept and printed.</summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    /// <summary>Kept in a plain text file, a key and its value a line, that the start names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (!File.Exists(path)) return;
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }

        public static int GetInt(string key) { return int.TryParse(GetString(key), out int v) ? v : 0; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }

        /// <summary>
        /// The whole file is rewritten on every set when a path is given; Unity keeps changes in
        /// memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (path == null) return;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(path, lines);
        }
    }

    /// <summary>An HTTP GET through HttpClient, which follows http_proxy; text is "" when it fails.</summary>
    public class WWW
    {
        static HttpClient client;
        public readonly string text;

        public WWW(string url)
        {
            if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            // The constructor blocks until the reply comes or the five-second timeout ends.
            // Unity's WWW downloads in the background, so its text is read only once isDone is
            // true.
            try { text = client.GetStringAsync(url).Result; }
            catch (Exception) { text = ""; }
        }
    }

    public class AudioClip : Object { }

    /// <summary>Nothing sounds here: the source keeps what it plays, loops, pauses or stops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public bool isPaused;
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; isPaused = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }
}
