// A stand-in for the Unity engine's runtime services, not the engine: time, input, saved settings, scene loading,
// the application and the phone's Java side. What the engine would show or do on the phone becomes an output line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Ended }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The host queues a touch or a key release for each coming frame.
    public static class Input
    {
        public static readonly Queue<Touch> touches = new Queue<Touch>();
        public static readonly Queue<KeyCode> keysUp = new Queue<KeyCode>();
        static Touch? touch;
        static KeyCode? keyUp;

        internal static void Next()
        {
            touch = touches.Count > 0 ? touches.Dequeue() : (Touch?)null;
            keyUp = keysUp.Count > 0 ? keysUp.Dequeue() : (KeyCode?)null;
        }

        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => touch.Value;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
    }

    // Ints kept in a file in the working directory, so that the next run sees them.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public static class Application
    {
        public static bool runInBackground;

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public struct RaycastHit { }

    public struct Ray { }

    // The phone's Java side is not here: an object records the calls made on it, and startActivity prints the
    // intent that it is handed, with what was set on it.
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className) => this.className = className;

        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? className + "." + fieldName : (object)new AndroidJavaObject(className + "." + fieldName));

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Engine.Print("android: " + className + ".startActivity " + args[0]);
        }

        public override string ToString() => className + " " + string.Join(" ", calls);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene registered under the name is built at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
