// Stand-in for Unity's engine API (UnityEngine): the engine services — Debug, Time, Input (fed by
// Host), Application (levels, platform, language, Quit), AsyncOperation, Screen, SystemInfo,
// PlayerPrefs (a JSON file), WWW (a real HTTP GET), and the Android bridge (logs its calls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    // One line on standard output per call.
    public static class Debug
    {
        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Unity keeps a message's line breaks and adds a stack trace. Here each call stays on
            // one line, with no trace, and its breaks become " | ".
            Console.WriteLine(prefix + text.Replace("\r\n", " | ").Replace("\n", " | "));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }

    // Simulated time: Host.Step advances it by one frame of 1/30 s.
    public static class Time
    {
        public static float timeScale = 1f;
        public static float maximumDeltaTime = 1f / 3f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float unscaled)
        {
            frameCount++;
            realtimeSinceStartup += unscaled;
            deltaTime = Math.Min(unscaled, maximumDeltaTime) * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            maximumDeltaTime = 1f / 3f;
            deltaTime = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Keypad1 = 257,
        Keypad2 = 258,
        F10 = 291
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    // A key pressed through Host.PressKey is down (and held) during the next frame and up in the one
    // after; touches set through Host.SetTouches last one frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static Touch[] pendingTouches = new Touch[0];
        private static Touch[] frameTouches = new Touch[0];

        internal static void NextFrame()
        {
            up = down;
            down = new HashSet<KeyCode>(pending);
            pending.Clear();
            frameTouches = pendingTouches;
            pendingTouches = new Touch[0];
        }

        internal static void Reset()
        {
            pending.Clear();
            down.Clear();
            up.Clear();
            pendingTouches = frameTouches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// A key pressed through Host in two frames running reads as down in both. Unity's
        /// GetKeyDown is true only in the first frame of a hold.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount => frameTouches.Length;
        public static Touch GetTouch(int index) { return frameTouches[index]; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        Android = 11
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal string levelName;
    }

    public static class Application
    {
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; } = "";
        private static AsyncOperation loading;

        // Setting UNITY_PLATFORM (a RuntimePlatform name); Android by default.
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                string s = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                return s != null && Enum.TryParse(s, out p) ? p : RuntimePlatform.Android;
            }
        }

        public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
        /// <summary>
        /// Every culture other than Chinese reports English, where Unity would report the user's
        /// own language.
        /// </summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;
        public static bool isLoadingLevel => loading != null;

        // The level loads at the end of the current frame.
        public static void LoadLevel(string name)
        {
            loading = new AsyncOperation { levelName = name, progress = 0.9f };
        }

        // The progress rises over a few frames; then the level loads and the operation is done.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            loading = new AsyncOperation { levelName = levelName };
            return loading;
        }

        internal static void EndOfFrame()
        {
            if (loading == null)
            {
                return;
            }
            if (loading.progress < 0.9f)
            {
                // Starting from 0, progress reads 0.3, 0.6 and 0.9 at three frame ends, and the
                // level loads at the fourth, whatever the level holds. Unity's progress follows
                // the actual loading work.
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                return;
            }
            AsyncOperation op = loading;
            loading = null;
            Loader.LoadScene(op.levelName);
            op.progress = 1f;
            op.isDone = true;
        }

        internal static void Reset()
        {
            loading = null;
            loadedLevelName = "";
        }

        // OnApplicationQuit on every MonoBehaviour, then the host is told to stop.
        public static void Quit()
        {
            // Unity ignores Quit in the editor. Here it runs even when UNITY_PLATFORM names an
            // editor platform.
            if (Host.QuitRequested)
            {
                return;
            }
            foreach (MonoBehaviour mb in Scene.Behaviours())
            {
                Scene.Invoke(mb, "OnApplicationQuit", null);
            }
            Host.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 960;
        public static int height => 640;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        // A stable id for this machine and user: a hex MD5, the form Unity gives on Android.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    // Kept in <Folder>/PlayerPrefs.json, written on every Set and on Save.
    public static class PlayerPrefs
    {
        private static string folder;
        private static Dictionary<string, object> data;

        public static string Folder
        {
            get
            {
                if (folder == null)
                {
                    folder = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "game-standin");
                }
                return folder;
            }
            set
            {
                folder = value;
                data = null;
            }
        }

        private static string FilePath => Path.Combine(Folder, "PlayerPrefs.json");

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (JProperty p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                        {
                            data[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value
                                : p.Value.Type == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
                        }
                    }
                }
                return data;
            }
        }

        internal static void Forget() { data = null; }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        private static void Set(string key, object value)
        {
            Data[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Data.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }

    // An HTTP GET in the background; a coroutine that yields it resumes when it is done.
    public class WWW
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task<byte[]> task;
        private string failure;
        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url));
        }

        private async Task<byte[]> Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage r = await http.GetAsync(address))
                {
                    if (!r.IsSuccessStatusCode)
                    {
                        failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                    return await r.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                return new byte[0];
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromImage(bytes); } }
    }

    // No Java here: each call is logged and gives the default value.
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log(GetType().Name + "(" + className + ")");
        }

        private void Logged(string kind, string name, object[] args)
        {
            Debug.Log(className + "." + kind + "(" + name + (args.Length > 0 ? ", " + string.Join(", ", args) : "") + ")");
        }

        public void Call(string methodName, params object[] args) { Logged("Call", methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Logged("CallStatic", methodName, args); }
        public T GetStatic<T>(string fieldName) { Logged("GetStatic", fieldName, new object[0]); return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// No Java thread is involved; 0, JNI's success code, comes back on every call.
        /// </summary>
        public static int AttachCurrentThread() => 0;
    }
}
