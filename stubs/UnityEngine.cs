// A plain stand-in for the Unity engine: objects, components, messages, coroutines, scenes and the
// frame loop that the host (example/ or a test) drives, with only the members that src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>()
        {
            return GameObject.all.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the named method, public or not, on every component that has it, as the engine sends its
        // messages and animation events.
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no component has does nothing here, whereas Unity's SendMessage
            // by default logs an error when nothing receives it.
            foreach (var component in components.ToArray())
            {
                Call(component, methodName, value);
            }
        }

        internal static void Call(object target, string methodName, object value)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Any tag compares here; Unity logs an error when asked about a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles => rotation.eulerAngles;

        // Turns about the world axes.
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();

        // Writes to the player's log, which a built player keeps on standard error.
        public static void print(object message) => Console.Error.WriteLine(message);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((routine, Time.frameCount));
            }
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                // Whatever the routine yields, it resumes on the next frame here; Unity would wait
                // out a WaitForSeconds or a nested coroutine first.
                if (coroutine.frame < Time.frameCount && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }
    }

    // The host's side: each Frame starts the new behaviours of active objects, then updates them, then
    // resumes their coroutines.
    public static class Engine
    {
        public static void Frame(float deltaTime = 1f / 60)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            var behaviours = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                GameObject.Call(behaviour, "Start", null);
            }
            behaviours.ForEach(b => GameObject.Call(b, "Update", null));
            behaviours.ForEach(b => b.ResumeCoroutines());
            Input.buttonsDown.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The button counts as pressed down during the next frame only.
        public static void PressButton(string buttonName) => buttonsDown.Add(buttonName);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public static class Application
    {
        public static bool isPlaying { get; private set; } = true;

        public static void Quit() => isPlaying = false;
    }

    public class SerializeFieldAttribute : Attribute
    {
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Set by the host: the builder of each scene in the build, by build index.
        public static Action[] scenesInBuild = new Action[0];
        static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            // The old objects go and the new scene is built at once, while Unity finishes a
            // LoadScene only in the next frame.
            GameObject.all.Clear();
            activeScene = new Scene { buildIndex = sceneBuildIndex };
            scenesInBuild[sceneBuildIndex]();
        }
    }
}
