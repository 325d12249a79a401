// Stand-in for the Unity player, the host's side of the Unity stand-in: it loads the scenes that the
// host fills, plays frames (Awake, Start, Update, Invoke) and hands on the back key, button clicks and
// gizmo drawing. Nothing is rendered or simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static (string name, Action fill)[] scenes;
        internal static int? pendingScene;
        internal static float clock;
        internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>
        /// The loaded scene's objects, in the order they were made.
        /// </summary>
        public static List<GameObject> objects { get; private set; } = new List<GameObject>();
        public static int sceneIndex { get; private set; }
        public static string sceneName => scenes[sceneIndex].name;

        /// <summary>
        /// Set by Application.Quit: the player ends.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Takes the scenes in build order, each with the code that fills it, and loads scene 0.
        /// </summary>
        public static void Start(params (string name, Action fill)[] buildScenes)
        {
            scenes = buildScenes;
            Time.timeScale = 1;
            AudioListener.pause = false;
            quit = false;
            Load(0);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Wake();
            var scripts = Scripts();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                script.Call("Update");
            }
            clock += Time.deltaTime;
            foreach (var invoke in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                invoke.script.Call(invoke.method);
            }
            Input.down = null;
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(index);
            }
        }

        /// <summary>
        /// The key counts as pressed in the next frame only.
        /// </summary>
        public static void Press(KeyCode key) => Input.down = key;

        /// <summary>
        /// A button: calls the public method on the loaded scene's scripts that have it.
        /// </summary>
        public static void Click(string method, string arg)
        {
            foreach (var script in Scripts())
            {
                script.Call(method, BindingFlags.Public, arg);
            }
        }

        public static void DrawGizmos()
        {
            foreach (var script in Scripts())
            {
                script.Call("OnDrawGizmos");
            }
        }

        static void Load(int index)
        {
            invokes.Clear();
            objects = new List<GameObject>();
            sceneIndex = index;
            scenes[index].fill();
            Wake();
        }

        /// <summary>
        /// Awake runs once, when a script's object is first active.
        /// </summary>
        static void Wake()
        {
            foreach (var script in Scripts().Where(s => !s.awake))
            {
                script.awake = true;
                script.Call("Awake");
            }
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
