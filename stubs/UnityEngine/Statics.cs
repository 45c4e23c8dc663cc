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
        /// <summary>
        /// This stub returns the frame's unscaled time, so the value stays the same within a frame;
        /// Unity's realtimeSinceStartup keeps advancing with real time even inside one frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; internal set; }
    }

    public static partial class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// The context object is ignored in this stub; Unity uses it to select and highlight that
        /// object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception)
        {
            Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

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
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback registered;
        [ThreadStatic] static bool inLog;

        public static string temporaryCachePath { get { string p = Path.Combine(Engine.DataPath, "Cache"); Directory.CreateDirectory(p); return p; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        /// <summary>
        /// This is always Android in this stub, whatever machine it runs on; Unity reports the
        /// platform it is really running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static string version { get; set; } = "1.0";
        public static bool runInBackground { get; set; }

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void LoadLevel(int index) { Engine.LoadLevel(Engine.SceneName(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevelAsync(Engine.SceneName(index)); }
        /// <summary>
        /// The URL is only printed to standard output in this stub; Unity hands it to the system,
        /// which opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); Console.Out.Flush(); }
        public static void Quit() { Engine.Quit(); }
        public static void RegisterLogCallback(LogCallback handler) { registered = handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (inLog) return;   // a callback that logs does not call itself again
            inLog = true;
            try
            {
                registered?.Invoke(condition, stackTrace, type);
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
                // The ID is a SHA-1 of the machine name and the data path, so two data directories
                // on one machine give two IDs; Unity ties the identifier to the device itself.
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
        public static bool GetKeyDown(KeyCode key) { return Engine.keysNow.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Engine.keysNow.Contains(KeyCode.Mouse0 + button); }
    }

    // A stand-in GPS: running once started; it reads the position the host sets in Engine.Location.
    public partial class LocationService
    {
        bool started;
        public bool isEnabledByUser { get { return true; } }
        public LocationServiceStatus status { get { return started ? LocationServiceStatus.Running : LocationServiceStatus.Stopped; } }
        public LocationInfo lastData { get { return Engine.Location; } }
        /// <summary>
        /// Status goes straight from Stopped to Running in this stub, with no Initializing or
        /// Failed step; Unity's service can pass through Initializing first.
        /// </summary>
        public void Start() { started = true; }
        public void Stop() { started = false; }
    }

    public struct LocationInfo
    {
        public LocationInfo(float latitude, float longitude) { this.latitude = latitude; this.longitude = longitude; }
        public float latitude { get; }
        public float longitude { get; }
    }

    public static partial class Engine
    {
        // The phone's position (the Player's --gps setting); a fixed one unless set.
        public static LocationInfo Location { get; set; } = new LocationInfo(39.125f, -94.625f);
    }

    public static partial class Handheld
    {
        /// <summary>
        /// Nothing is played in this stub: the path is printed and true is returned.
        /// </summary>
        public static bool PlayFullScreenMovie(string path) { Console.Out.WriteLine("Handheld: PlayFullScreenMovie " + path); return true; }
    }

    public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

    // No on-screen keyboard is ever shown: typing comes from the host through UIInput values.
    public partial class TouchScreenKeyboard
    {
        public static bool visible { get { return false; } }
        public static bool hideInput { get; set; }
        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get { return !active; } }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default,
            bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
        {
            // The keyboard starts out inactive, so done is already true when Open returns; Unity
            // shows a keyboard that remains active until the user finishes.
            return new TouchScreenKeyboard { text = text, active = false };
        }
    }

    public static partial class AudioListener
    {
        public static bool pause { get; set; }
    }
}
