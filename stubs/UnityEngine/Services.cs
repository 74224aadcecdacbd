// Stand-in for the Unity engine's services as the game's scripts use them: Time, Screen, Debug,
// Input, Application, PlayerPrefs (kept in a file under persistentDataPath), Resources (read from
// the Resources folder beside the game) and WWW (a real HTTP GET; UNITY_WWW_REDIRECT may send every
// request to another scheme, host and port, keeping path and query).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>Scaled by timeScale; inside FixedUpdate it is the fixed step.</summary>
        public static float deltaTime { get { return EngineHost.inFixed ? fixedDeltaTime : EngineHost.frameDelta; } }
        public static float time { get { return EngineHost.time; } }
        public static int frameCount { get { return EngineHost.frameCount; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 in this stub, whereas Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Unity logs warnings and errors as their own log types; this stub prints them as plain
        /// log lines with a prefix.
        /// </summary>
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The input of the current frame, as the host sets it.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        internal static bool mouseDown, mouseHeld;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        /// <summary>
        /// Only button 0 ever reads as pressed in this stub, while Unity also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        /// <summary>
        /// Always empty in this stub, whereas Unity lists the touches of the current frame.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }

        internal static void EndFrame()
        {
            keysDown.Clear();
            keysHeld.Clear();
            mouseDown = mouseHeld = false;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return EngineHost.sceneName; } }
        public static string persistentDataPath { get { return EngineHost.DataPath; } }
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }
        /// <summary>Reports progress over a few frames, then loads and is done.</summary>
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadAsync(name); }

        /// <summary>Nothing is rendered: at the frame's end a blank PNG of that name is written into persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            EngineHost.AtEndOfFrame(() => File.WriteAllBytes(path, Convert.FromBase64String(BlankPng)));
        }

        const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";
    }

    /// <summary>Int, float and string values by key, kept in a file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file;

        static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (values == null || path != file)
                {
                    file = path;
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] part = line.Split('\t');
                            if (part.Length != 3) continue;
                            string key = Unescape(part[1]), text = Unescape(part[2]);
                            values[key] = part[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                                : part[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        internal static object Get(string key) { return Values.TryGetValue(key, out object v) ? v : null; }

        static void Set(string key, object value)
        {
            Values[key] = value;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
                text.Append(pair.Value is int ? "i" : pair.Value is float ? "f" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t')
                    .Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            // The whole file is rewritten on every Set, whereas Unity writes PlayerPrefs to disk
            // on Save or when the application quits.
            File.WriteAllText(file, text.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the Resources folder copied next to the game.</summary>
        public static Object Load(string path)
        {
            // Unity loads any asset type packed into the build. This stub only finds files on disk
            // and always returns their text as a TextAsset.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder))
                    if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    /// <summary>A real HTTP GET in the background, yielded until done.</summary>
    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task task;

        public WWW(string url)
        {
            string redirect = Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT");
            if (!string.IsNullOrEmpty(redirect))
                url = new Uri(new Uri(redirect), new Uri(url).PathAndQuery).ToString();
            System.Threading.Interlocked.Increment(ref EngineHost.webRequests);
            task = Fetch(url);
        }

        async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                text = "";
            }
            finally { System.Threading.Interlocked.Decrement(ref EngineHost.webRequests); }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get; private set; }
        public string text { get; private set; }

        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}
