// Stand-in for the Unity engine (UnityEngine): the log, the application and the device. What the device would
// do outside the game (log, open a link, call Android) is printed as a line through Engine.Print.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Log lines: messages as they are (trailing newlines trimmed), warnings as [warning], errors as [error].
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Engine.Print(Line(message));
        public static void LogWarning(object message) => Engine.Print("[warning] " + Line(message));
        public static void LogError(object message) => Engine.Print("[error] " + Line(message));

        static string Line(object message) => (message?.ToString() ?? "Null").TrimEnd('\n', '\r');
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Online by default; the host sets it to play offline.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// GAME_DATA_PATH if set, else asthma-game in the temporary folder; created when asked for.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetTempPath(), "asthma-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Raised by Engine.Reset, as the app's end.
        /// </summary>
        public static event Action quitting;

        public static void OpenURL(string url) => Engine.Print("[url] " + url);

        internal static void RaiseQuitting()
        {
            foreach (Action listener in quitting?.GetInvocationList() ?? Array.Empty<Delegate>())
                try { listener(); }
                catch (Exception exception) { Engine.LogException(exception); }
        }
    }

    /// <summary>
    /// A portrait phone screen.
    /// </summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>
    /// Calls print [android] METHOD(ARGUMENTS), a Java object shown as its class and constructor arguments.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly object[] arguments;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            arguments = args ?? Array.Empty<object>();
        }

        public void Call(string methodName, params object[] args) =>
            Engine.Print($"[android] {methodName}({string.Join(", ", args ?? Array.Empty<object>())})");

        /// <summary>
        /// For AndroidJavaObject, a new object named after the field; default for any other type.
        /// </summary>
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;

        public void Dispose() { }

        public override string ToString() => string.Join(" ", arguments.Prepend(className));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
