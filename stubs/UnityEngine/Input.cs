// Stand-in for the Unity engine: input, time, random numbers, Application and Debug.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum KeyCode
    {
        None,
        Backspace,
        Escape,
        Question,
        Q,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// This frame's input, set by EngineLoop before the frame and cleared after it.
    /// </summary>
    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static bool mouseDown;
        internal static KeyCode keyDown;

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Vector3 mousePosition { get; internal set; }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// A whole number from minInclusive up to, but not including, maxExclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Stand-in only: what was asked of the application, each URL opened and "Quit" for each quit.
        /// </summary>
        public static List<string> asked = new List<string>();

        public static void OpenURL(string url)
        {
            System.Console.WriteLine("Application.OpenURL: " + url);
            asked.Add(url);
        }

        public static void Quit()
        {
            System.Console.WriteLine("Application.Quit: the game asks to quit");
            asked.Add("Quit");
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}
