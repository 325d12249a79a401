// Stand-in for the Unity engine: a plain host, not the engine. It holds only the members that the
// game's scripts call, each doing what the scripts rely on, and renders or simulates nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public readonly Transform transform;

        /// <summary>
        /// A new object belongs to the scene being filled.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: unlike Unity, no OnEnable or OnDisable runs here, and Awake waits
        /// for the host's next frame or scene load.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake on a new component of an active object during AddComponent, but
            // here it runs only when the host next wakes the scene.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// An active object of the loaded scene, else null.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Unlike Unity, whose matrix folds in rotation and every parent's transform, this one uses
        /// only the object's own position and scale.
        /// </summary>
        public Matrix4x4 localToWorldMatrix => new Matrix4x4 { position = position, scale = localScale };
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        /// <summary>
        /// Calls the named method, public or not, after that much scaled time.
        /// </summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.clock + time));

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>
        /// Calls the method if the script has it; an exception is printed and play goes on.
        /// </summary>
        internal void Call(string method, BindingFlags access = BindingFlags.Public | BindingFlags.NonPublic, string arg = null)
        {
            var found = GetType().GetMethod(method, BindingFlags.Instance | access);
            if (found == null)
            {
                return;
            }
            try
            {
                found.Invoke(this, found.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            catch (Exception e)
            {
                e = e.InnerException ?? e;
                Console.WriteLine($"{GetType().Name}.{method}: {e.GetType().Name}: {e.Message}");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Application
    {
        public static int loadedLevel => Host.sceneIndex;

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        /// <summary>
        /// Prints the address instead of opening it in a browser, as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opens " + url);

        /// <summary>
        /// Only sets the host's flag, so the player ends after the current command, where Unity
        /// closes the application.
        /// </summary>
        public static void Quit() => Host.quit = true;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working directory, one key=value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= !File.Exists(FileName) ? new Dictionary<string, int>() :
            File.ReadAllLines(FileName).Where(l => l.Contains('=')).Select(l => l.Split('=')).ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        /// <summary>
        /// Prints in general number format, such as (0, 0, 50), where Unity's Vector3 and Color
        /// print a fixed number of decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
    }

    /// <summary>
    /// A position and a scale; the stand-in's transforms have no rotation.
    /// </summary>
    public struct Matrix4x4
    {
        internal Vector3 position, scale;

        internal Vector3 MultiplyPoint(Vector3 v) => new Vector3(position.x + scale.x * v.x, position.y + scale.y * v.y, position.z + scale.z * v.z);

        internal Vector3 MultiplyVector(Vector3 v) => new Vector3(scale.x * v.x, scale.y * v.y, scale.z * v.z);
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix;
        public static Color color;

        /// <summary>
        /// Prints the cube it would draw, in world terms.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) =>
            Console.WriteLine($"Gizmo cube at {matrix.MultiplyPoint(center)} size {matrix.MultiplyVector(size)} colour {color}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scene changes at the end of the frame, so code after the call still runs first.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>
        /// A name missing from the build list gives index -1, which fails only when the frame loads
        /// it, where Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(Host.scenes, s => s.name == sceneName));

        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Prints the placement instead of showing an ad.
        /// </summary>
        public static void Show(string placementId) => Console.WriteLine("Ad: Unity ad shows, placement " + placementId);
    }
}
