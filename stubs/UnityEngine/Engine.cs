// Stand-in for the game engine (UnityEngine): values, assets, sound, time, preferences, input, the
// application and the device, written for this project from the game's calls. Sprites, sounds and
// animations are blank; the device is this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public AudioClip clip;
        public void Play() { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Integer preferences kept in a file, playerprefs.txt in the folder named here.</summary>
    public static class PlayerPrefs
    {
        public static string folder = "save";
        static Dictionary<string, int> values;
        static string FilePath => Path.Combine(folder, "playerprefs.txt");

        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        internal static void Reload() => values = null;
    }

    public enum TouchPhase { Began }
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>Fed by the player for one frame at a time.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>Reachable unless a test says otherwise.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool quitRequested;
        /// <summary>The player stands in for the Android device.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The device's Java bridge: every object it hands out is another bridge object, and every string
    /// it answers (the android_id) is this machine's id.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
        public T Call<T>(string methodName, params object[] args) => Answer<T>();
        public T GetStatic<T>(string fieldName) => Answer<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>();

        static T Answer<T>() => (T)(typeof(T) == typeof(string) ? MachineId() : new AndroidJavaObject());

        static object MachineId() => File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
