// Stand-in for the Unity engine, which is not here: the frame loop, time, keys, scenes, and what a
// player would see or hear, printed as lines with the game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The host's side: it registers and loads scenes, runs frames and sets the keys.
    public static class Engine
    {
        class Routine
        {
            public IEnumerator body;
            public float until;
            public int frame;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int scene, next = -1;
        static int frame;
        static bool building;

        public static bool Quit { get; internal set; }

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            scenes.Clear();
            held.Clear();
            pressed.Clear();
            Shader.loaded.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Quit = false;
        }

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static Shader LoadShader(string name) => Shader.loaded[name] = new Shader { name = name };

        public static void Load(int buildIndex)
        {
            objects.Clear();
            routines.Clear();
            scene = buildIndex;
            next = -1;
            building = true;
            scenes[buildIndex]();
            building = false;
            Print($"scene {buildIndex} loaded");
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null)
                    o.Awaken();
        }

        public static void Key(KeyCode key, bool down)
        {
            if (!down)
                held.Remove(key);
            else if (held.Add(key))
                pressed.Add(key);
        }

        // One frame: Start for behaviours that have not started, FixedUpdate, Update, then the
        // coroutines; sound runs in real time, animation in scaled time.
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Live())
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            // FixedUpdate runs once a frame with the frame's deltaTime. Unity instead runs it zero
            // or more times a frame on a fixed timestep.
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var b in Live())
                    if (b.started)
                        b.Call(message);
            for (int i = 0; i < routines.Count; i++)
                if (!routines[i].done && routines[i].frame < frame && Time.time >= routines[i].until)
                    Step(routines[i]);
            routines.RemoveAll(r => r.done);
            foreach (var o in objects)
                if (o.activeInHierarchy)
                    foreach (var c in o.components)
                        if (c is AudioSource source)
                            source.Advance(seconds);
                        else if (c is Animation animation)
                            animation.Advance(Time.deltaTime);
            pressed.Clear();
            if (next >= 0)
                Load(next);
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled && b.gameObject.activeInHierarchy);

        // A coroutine runs to its first yield at once; null waits a frame, WaitForSeconds scaled time.
        internal static void StartRoutine(IEnumerator body)
        {
            var routine = new Routine { body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            routine.frame = frame;
            try
            {
                routine.done = !routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Print($"{e.GetType().Name} in a coroutine: {e.Message}");
                routine.done = true;
            }
            if (!routine.done)
                routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void Print(string text)
        {
            if (!building)
                Console.WriteLine($"[{Time.time:0.00}] {text}");
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { R, Escape, UpArrow, DownArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
    }

    public static class Application
    {
        public static void Quit()
        {
            // This only sets a flag that stops the host's waits and input loop. Unity closes the
            // player.
            Engine.Print("quit");
            Engine.Quit = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This prints with the game time and is silent while a scene builds. Unity logs every
        /// call.
        /// </summary>
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("vibrate");
    }

    public static class Cursor
    {
        /// <summary>
        /// This is a plain stored flag. In Unity it also shows or hides the pointer.
        /// </summary>
        public static bool visible { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // A scene is replaced after the frame with the one that the host registered under its index.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
        /// <summary>
        /// This returns nothing and loads at the end of the frame like LoadScene. Unity returns an
        /// AsyncOperation and loads in the background.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
    }
}
