// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only what SplashyAdManager
// calls. AddComponent wakes the component as the engine does before the first frame. In a Unity
// project the real engine replaces this file.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Hides a field in the editor; nothing to do outside the engine.
    /// </summary>
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// A script attached to a GameObject.
    /// </summary>
    public class MonoBehaviour
    {
        /// <summary>
        /// The object this script is attached to.
        /// </summary>
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// An object in the scene.
    /// </summary>
    public class GameObject
    {
        public GameObject(string name)
        {
        }

        /// <summary>
        /// Attaches a new T, then calls its Awake and Start as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            Wake(component, "Awake");
            Wake(component, "Start");
            return component;
        }

        private static void Wake(MonoBehaviour component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, null);
            }
        }
    }

    namespace UI
    {
    }
}
