// A plain stand-in for Unity's static services: Time, Debug, Screen, Application, SystemInfo, Input (+GPS), Handheld, TouchScreenKeyboard, AudioListener.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static partial class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception)
        {
            Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        static void Write(LogType type, object message)
        {
            Emit(type, message == null ? "Null" : message.ToString(), "");
        }
        // The host's standard output is kept for what the Player prints, so the log goes to standard error.
        static void Emit(LogType type, string text, string stack)
        {
            Console.Error.WriteLine("[Unity " + type + "] " + text + (type == LogType.Exception ? "\n" + stack : ""));
            Application.RaiseLog(text, stack, type);
        }
    }

    public static partial class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
    }

    public static partial class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback registered;
        public static event LogCallback logMessageReceived;
        [ThreadStatic] static bool inLog;

        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string temporaryCachePath { get { string p = Path.Combine(Engine.DataPath, "Cache"); Directory.CreateDirectory(p); return p; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static int levelCount { get { return Engine.Scenes.Count; } }
        public static bool isLoadingLevel { get { return Engine.LoadPending; } }
        public static string version { get; set; } = "1.0";
        public static string bundleIdentifier { get; set; } = "com.garsavik.app";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void LoadLevel(int index) { Engine.LoadLevel(Engine.SceneName(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevelAsync(Engine.SceneName(index)); }
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); Console.Out.Flush(); }
        public static void Quit() { Engine.Quit(); }
        public static void RegisterLogCallback(LogCallback handler) { registered = handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { registered = handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (inLog) return;   // a callback that logs does not call itself again
            inLog = true;
            try
            {
                registered?.Invoke(condition, stackTrace, type);
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e) { Console.Error.WriteLine("[Unity Exception] in log callback: " + e); }
            finally { inLog = false; }
        }
    }

    public static partial class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Engine.DataPath));
                return string.Concat(h.Select(b => b.ToString("x2")));
            }
        }
        public static string deviceModel { get { return "Stand-in " + RuntimeInformation.OSArchitecture; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static bool supportsVibration { get { return false; } }
        public static bool supportsLocationService { get { return true; } }
        public static bool supportsAccelerometer { get { return false; } }
    }

    public static partial class Input
    {
        static readonly LocationService gps = new LocationService();
        public static LocationService location { get { return gps; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool anyKeyDown { get { return Engine.keysNow.Count > 0; } }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysNow.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keysNow.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keysNow.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Engine.keysNow.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
    }

    public partial struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
        public float altitude { get; internal set; }
        public float horizontalAccuracy { get; internal set; }
        public float verticalAccuracy { get; internal set; }
        public double timestamp { get; internal set; }
    }

    // A stand-in GPS: its status and position come from Engine.LocationStatus / Latitude / Longitude.
    public partial class LocationService
    {
        bool started;
        public bool isEnabledByUser { get { return true; } }
        public LocationServiceStatus status { get { return started ? Engine.LocationStatus : LocationServiceStatus.Stopped; } }
        public LocationInfo lastData
        {
            get
            {
                return new LocationInfo { latitude = Engine.Latitude, longitude = Engine.Longitude, horizontalAccuracy = 10f, verticalAccuracy = 10f,
                    timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 };
            }
        }
        public void Start() { started = true; }
        public void Start(float desiredAccuracyInMeters) { started = true; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { started = true; }
        public void Stop() { started = false; }
    }

    public static partial class Handheld
    {
        public static void Vibrate() { Console.Out.WriteLine("Handheld: Vibrate"); }
        public static bool PlayFullScreenMovie(string path) { Console.Out.WriteLine("Handheld: PlayFullScreenMovie " + path); return true; }
        public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path); }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

    // No on-screen keyboard is ever shown: typing comes from the host through UIInput values.
    public partial class TouchScreenKeyboard
    {
        public static bool visible { get { return false; } }
        public static bool hideInput { get; set; }
        public static bool isSupported { get { return true; } }
        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get { return !active; } }
        public bool wasCanceled { get { return false; } }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
            bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
        {
            return new TouchScreenKeyboard { text = text, active = false };
        }
    }

    public static partial class AudioListener
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}
