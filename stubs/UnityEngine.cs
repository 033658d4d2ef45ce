// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement), which can't be had
// here. It holds only the members that the scripts of src/, the start (example/) and the tests
// call; it draws nothing and has no frame loop or scenes of its own: the start does that part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// A script or other component on a GameObject.
    /// </summary>
    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class GameObject
    {
        // The objects that are alive, for FindWithTag.
        private static readonly List<GameObject> liveObjects = new List<GameObject>();
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public string name;
        public string tag;

        public GameObject(string name)
        {
            this.name = name;
            liveObjects.Add(this);
        }

        public MonoBehaviour AddComponent(Type type)
        {
            MonoBehaviour component = (MonoBehaviour)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : MonoBehaviour
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (MonoBehaviour component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        /// <summary>
        /// Calls the method of that name, public or private, on each component that has one, with
        /// value converted to the type of its one parameter. A component without it is passed over.
        /// An exception from the method reaches the caller as it was thrown.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) };
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            return liveObjects.Find(obj => obj.tag == tag);
        }

        public static void Destroy(GameObject obj)
        {
            liveObjects.Remove(obj);
        }
    }

    public static class Time
    {
        // Seconds since the last frame; the start sets it before each frame's Update.
        public static float deltaTime { get; set; }
    }

    /// <summary>
    /// Keeps the ints in memory for the life of the program; Save writes nothing.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void Save()
        {
        }
    }

    public static class Application
    {
        // There is no browser: the address asked for is kept here for the start to show.
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for last; the start switches to it after the frame.
        public static string requestedScene;

        public static void LoadScene(string sceneName)
        {
            requestedScene = sceneName;
        }
    }
}
