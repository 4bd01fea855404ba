// Stands in for the Unity engine, which these machines do not have: the frame loop that the host
// program drives, with time, input, the camera and the quit request.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<Object> doomed = new HashSet<Object>();
        internal static List<(MonoBehaviour owner, IEnumerator body, float until)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static string scene { get; private set; }

        /// <summary>
        /// Drops every object of the loaded scene and builds the named one with the host's builder.
        /// </summary>
        public static void Load(string name)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            scene = name;
            SceneManager.builders[name]();
        }

        /// <summary>
        /// Plays one frame: Awake then Start for new components, Update, coroutines, physics unless
        /// time stands still, then destroyed objects go and a requested scene is swapped in.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var fresh = Live<MonoBehaviour>().Where(c => !c.started).ToList();
            fresh.ForEach(c => Send(c, "Awake"));
            foreach (var c in fresh)
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (var c in Live<MonoBehaviour>())
            {
                if (c.started && c.gameObject.activeInHierarchy)
                {
                    Send(c, "Update");
                }
            }
            foreach (var r in routines.ToList())
            {
                bool running = r.owner && r.owner.gameObject.activeInHierarchy;
                if (running && Time.time < r.until)
                {
                    continue;
                }
                routines.Remove(r);
                if (running)
                {
                    Run(r.owner, r.body);
                }
            }
            if (Time.deltaTime > 0)
            {
                Live<Rigidbody2D>().ForEach(body => body.Step(Time.deltaTime));
            }
            foreach (var o in doomed)
            {
                o.destroyed = true;
                objects.Remove(o as GameObject);
            }
            doomed.Clear();
            Input.EndFrame();
            if (SceneManager.requested != null)
            {
                Load(SceneManager.requested);
                SceneManager.requested = null;
            }
        }

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        /// <summary>
        /// Calls a script's message by name, as the engine does, whether it is private or public.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add((owner, body, Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }
    }

    /// <summary>
    /// One frame is 1/60 s of real time.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => timeScale / 60;
        internal static float time;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// The host sets the pointer and the events; a release or a key counts on the next frame only.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, released;
        static KeyCode? pressedKey;

        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => released;
        public static bool GetKeyDown(KeyCode key) => pressedKey == key;

        public static void Press() => held = true;

        public static void Release()
        {
            held = false;
            released = true;
        }

        public static void PressKey(KeyCode key) => pressedKey = key;

        internal static void EndFrame()
        {
            released = false;
            pressedKey = null;
        }
    }

    /// <summary>
    /// An orthographic camera, 10 units high, over a fixed screen of 800 by 600 pixels.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 10f / 600;
            var c = transform.position;
            return new Vector3(c.x + (p.x - 400) * unit, c.y + (p.y - 300) * unit, c.z + p.z);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Read by the host, which ends its loop.
        /// </summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}
