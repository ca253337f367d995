// Stand-in for the Unity engine's runtime services (UnityEngine): time, input, screen,
// application, logging, JSON, coroutine instructions and the attributes the scripts carry.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static double scaledTime;

        /// <summary>The last frame's length times the time scale.</summary>
        public static float deltaTime { get; private set; }
        /// <summary>Scaled time since the scene started.</summary>
        public static float time { get { return (float)scaledTime; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            scaledTime += deltaTime;
        }

        internal static void Reset()
        {
            scaledTime = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.KeysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Host.MouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && Host.MouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Host.MouseUp; }
        public static Vector3 mousePosition { get { return Host.MousePosition; } }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Application
    {
        /// <summary>The environment variable that names the save folder.</summary>
        public const string DataPathVariable = "GAME_DATA_PATH";

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The device the game runs on, set by the host; Android unless told.</summary>
        public static RuntimePlatform platform { get; set; }

        /// <summary>GAME_DATA_PATH, else ./saves/data; the folder is created.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "saves", "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>Public fields are written and read, as Unity's JsonUtility does for the save classes.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction { }

    /// <summary>Resumes the coroutine once this much scaled time has passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
