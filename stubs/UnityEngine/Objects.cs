// Stand-in for the Unity engine: scene objects and their components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The scene: every GameObject made since the scene was last cleared by EngineLoop.
        /// </summary>
        internal static List<GameObject> scene = new List<GameObject>();

        private readonly List<Component> components = new List<Component>();

        public Transform transform;

        public bool isStatic;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, where an inactive object's behaviours stop getting
        /// Start and Update; EngineLoop here keeps calling them.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The active object with this name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.Find(go => go.activeSelf && go.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Vector3 localScale = new Vector3(1, 1, 1);
    }
}
