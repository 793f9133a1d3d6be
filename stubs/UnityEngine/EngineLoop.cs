// Stand-in for the Unity engine: the frame loop that Unity runs. The start program and the tests
// drive the game through it: they give a frame's input, then run the frame.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Empties the scene, the input and what was asked of Application.
        /// </summary>
        public static void Clear()
        {
            GameObject.scene.Clear();
            behaviours.Clear();
            started.Clear();
            ClearInput();
            Application.asked.Clear();
        }

        /// <summary>
        /// A mouse click at screen pixel (x, y) in the next frame.
        /// </summary>
        public static void Click(float x, float y)
        {
            Input.mouseDown = true;
            Input.mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>
        /// A touch at screen pixel (x, y), in the given phase, in the next frame.
        /// </summary>
        public static void Touch(float x, float y, TouchPhase phase)
        {
            Input.touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
        }

        /// <summary>
        /// A key pressed in the next frame.
        /// </summary>
        public static void Key(KeyCode key)
        {
            Input.keyDown = key;
        }

        /// <summary>
        /// One frame: Start once for each behaviour not yet started, then Update, then the input is cleared.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Call(behaviour, "Update");
            }
            ClearInput();
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Call(behaviour, "Awake");
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, anyMethod, null, System.Type.EmptyTypes, null);
            if (info != null)
            {
                info.Invoke(behaviour, null);
            }
        }

        private static void ClearInput()
        {
            Input.touches.Clear();
            Input.mouseDown = false;
            Input.keyDown = KeyCode.None;
        }
    }
}
