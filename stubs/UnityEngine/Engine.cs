// Stands in for Unity's player loop: scenes, frames, messages called by name, coroutines,
// Time, Input, the camera, Debug and Application. The host (example/) builds the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static string sceneName, pending;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public WaitForSeconds wait;
        }

        public static void Reset()
        {
            foreach (GameObject body in objects.ToArray())
                Object.Destroy(body);
            routines.Clear();
            pending = null;
            quit = false;
            Time.timeScale = 1;
        }

        public static void Load(string name)
        {
            foreach (GameObject body in objects.ToArray())
                if (!body.kept)
                    Object.Destroy(body);
            sceneName = name;
            scenes[name]();
            foreach (GameObject body in objects.ToArray())
                Awake(body);
        }

        internal static void Awake(GameObject body)
        {
            foreach (Component part in body.components.ToArray())
            {
                if (!part.awoken && !part.destroyed)
                {
                    part.awoken = true;
                    Send(part, "Awake");
                }
            }
        }

        public static void Frame(float step, Action press)
        {
            Time.deltaTime = step * Time.timeScale;
            Routine[] running = routines.ToArray();
            foreach (Component part in Live())
            {
                if (!part.started && Alive(part))
                {
                    part.started = true;
                    Send(part, "Start");
                }
            }
            if (press != null)
                Call(press);
            if (Input.button == 0)
                Click();
            Broadcast("Update");
            Resume(running, step);
            Input.button = -1;
            Input.key = KeyCode.None;
            string scene = pending;
            pending = null;
            if (scene != null)
                Load(scene);
        }

        public static void Broadcast(string message)
        {
            foreach (Component part in Live())
                if (part.started && Alive(part))
                    Send(part, message);
        }

        static List<Component> Live()
        {
            List<Component> parts = new List<Component>();
            foreach (GameObject body in objects)
                parts.AddRange(body.components);
            return parts;
        }

        static bool Alive(Component part)
        {
            return !part.destroyed && part.gameObject.activeSelf;
        }

        // OnMouseDown goes to the object whose box is under the mouse, the one nearest the camera.
        static void Click()
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject hit = null;
            foreach (GameObject body in objects)
            {
                BoxCollider box = body.GetComponent<BoxCollider>();
                if (box != null && body.activeSelf && box.Contains(point) && (hit == null || body.transform.position.z < hit.transform.position.z))
                    hit = body;
            }
            if (hit != null)
                foreach (Component part in hit.components.ToArray())
                    Send(part, "OnMouseDown");
        }

        static void Send(Component target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                Call(() => method.Invoke(target, null));
        }

        static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception error)
            {
                Exception cause = error is TargetInvocationException ? error.InnerException : error;
                Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            bool more = false;
            Call(() => more = routine.body.MoveNext());
            if (more)
                routine.wait = routine.body.Current as WaitForSeconds;
            else
                routines.Remove(routine);
        }

        static void Resume(Routine[] running, float step)
        {
            foreach (Routine routine in running)
            {
                // Coroutines end here only when their owner is destroyed. Unlike Unity, which
                // stops them when the object is deactivated, the coroutines of an inactive object
                // keep running here.
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                    continue;
                }
                if (routine.wait != null)
                {
                    routine.wait.left -= routine.wait.realtime ? step : Time.deltaTime;
                    if (routine.wait.left > 0)
                        continue;
                }
                Advance(routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float left;
        internal bool realtime;

        public WaitForSeconds(float seconds)
        {
            left = seconds;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds)
        {
            realtime = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { None, Escape, P }

    // The host sets these; they hold for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int button = -1;
        public static KeyCode key;

        public static bool GetMouseButtonDown(int which)
        {
            return button == which;
        }

        public static bool GetKeyDown(KeyCode which)
        {
            return key == which;
        }
    }

    // An 800x600 screen at 100 pixels a world unit; pixel (400, 300) is world (0, 0).
    public class Camera : Component
    {
        public static Camera main;

        void Awake()
        {
            main = this;
        }

        /// <summary>
        /// The pixel's z is ignored and the camera's z is returned, whereas Unity treats z as the
        /// distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 pixel)
        {
            return new Vector3((pixel.x - 400) / 100f, (pixel.y - 300) / 100f, transform.position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// This prints and sets Engine.quit, which the host's loop and wait check, instead of
        /// closing the player as Unity does.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name)
        {
            Engine.pending = name;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}
