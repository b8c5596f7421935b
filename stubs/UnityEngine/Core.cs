// Stand-in for the Unity engine runtime services: Debug, Time, Application, Screen, SystemInfo.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static ILogger logger { get; } = new Logger();

        static void Write(string prefix, object message)
        {
            Console.Out.WriteLine(prefix + (message ?? "Null"));
        }

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogWarning(object message, Object context) => Write("[Warning] ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("[Warning] ", string.Format(format, args));
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogError(object message, Object context) => Write("[Error] ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("[Error] ", string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write("[Error] ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("[Exception] ", exception);

        public static void Assert(bool condition, object message = null)
        {
            if (!condition)
            {
                Write("[Assert] ", message ?? "Assertion failed");
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f)
        {
        }
    }

    public static class Time
    {
        static long frames;
        static double scaled;

        public static float timeScale { get; set; } = 1f;
        public static float time => (float)scaled;
        public static float deltaTime => HeadlessEngine.FrameStep * timeScale;
        public static float unscaledDeltaTime => HeadlessEngine.FrameStep;
        /// <summary>
        /// This is frames times the frame step, so it tracks simulated frames and not wall-clock
        /// time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => frames * HeadlessEngine.FrameStep;
        public static float fixedDeltaTime => HeadlessEngine.FrameStep;
        public static int frameCount => (int)frames;

        internal static void Advance()
        {
            frames++;
            scaled += HeadlessEngine.FrameStep * timeScale;
        }

        internal static void ResetClock()
        {
            frames = 0;
            scaled = 0;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { English = 10 }

    public static class Application
    {
        internal static string DataFolder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Path.GetTempPath(), "tennis-game-data");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string persistentDataPath => DataFolder;
        /// <summary>
        /// The platform is always Android here; Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static string version => "1.0.0";
        public static string bundleIdentifier => "com.example.tennis";
        public static int targetFrameRate { get; set; } = 60;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            HeadlessEngine.QuitRequested = true;
            PlayerPrefs.Flush();
            Console.Out.WriteLine("Application.Quit");
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Headless Phone";

        /// <summary>
        /// This is a hash of the data folder's path, so it changes when GAME_DATA_DIR changes.
        /// Unity gives an identifier of the device.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(Path.GetFullPath(Application.DataFolder)));
                    return BitConverter.ToString(h).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }
}
