// A stand-in for Unity's UnityEngine: the engine's own part of running the scripts (the frame
// loop, lifecycle messages, timers, time, input, scene loading), driven by the host. No renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float step = 0.02f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static Action[] builders = new Action[0];
        internal static int sceneIndex = -1, pendingScene = -1;
        static bool building;
        static readonly List<(MonoBehaviour owner, float left, Action run)> timers =
            new List<(MonoBehaviour, float, Action)>();

        internal static void Reset()
        {
            scene.Clear();
            timers.Clear();
            Input.axes.Clear();
            Input.tapped.Clear();
            // Two frames with no taps leave no key down or up.
            Input.NextFrame();
            Input.NextFrame();
            Time.timeScale = 1;
            Application.quit = false;
            sceneIndex = pendingScene = -1;
        }

        // The scene's objects go but for those kept, and the registered builder makes the new one.
        internal static void Load(int index)
        {
            foreach (var gameObject in scene.Where(g => !g.kept).ToList())
                gameObject.LeaveScene();
            sceneIndex = index;
            pendingScene = -1;
            building = true;
            builders[index]();
            building = false;
            foreach (var gameObject in scene.ToList())
                Wake(gameObject);
        }

        // One frame of a fixed step; returns whether a scene was loaded at its end.
        internal static bool Step()
        {
            Input.NextFrame();
            foreach (var behaviour in Behaviours().Where(b => !b.started))
                if (Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (var component in scene.Where(g => g.active).SelectMany(g => g.components).ToList())
                    component.Tick(Time.deltaTime);
            }
            Each("Update");
            var due = timers.ToList();
            timers.Clear();
            foreach (var (owner, left, run) in due)
                if (!owner.gameObject.inScene)
                    continue;
                else if (left > Time.deltaTime)
                    timers.Add((owner, left - Time.deltaTime, run));
                else
                    run();
            if (pendingScene < 0)
                return false;
            Load(pendingScene);
            return true;
        }

        // Awake, once, for the behaviours of an active object in the scene.
        internal static void Wake(GameObject gameObject)
        {
            if (building || !gameObject.active || !gameObject.inScene)
                return;
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void After(MonoBehaviour owner, float seconds, Action run) => timers.Add((owner, seconds, run));

        // Runs a coroutine to its next yield; a WaitForSeconds resumes it in scaled time.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                After(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(owner, routine));
        }

        // Lifecycle and message methods are found by name, private ones too; an exception is logged.
        internal static void Call(Component component, string methodName, params object[] args)
        {
            var method = component.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            try
            {
                method?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour behaviour) => behaviour.gameObject.active && behaviour.gameObject.inScene;

        static void Each(string methodName)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
                if (Live(behaviour))
                    Call(behaviour, methodName);
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => Engine.step * timeScale;
    }

    public enum KeyCode { E, Escape, Mouse0 }

    // Axes hold until set again; a tapped key is down in one frame and up in the next.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void NextFrame()
        {
            up = down;
            down = new HashSet<KeyCode>(tapped);
            tapped.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        internal static bool quit;
        public static void Quit() => quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination; there is no navmesh.
    public class NavMeshAgent : Behaviour
    {
        const float speed = 3.5f;
        Vector3 target;
        bool hasDestination;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasDestination = true;
            }
        }
        public bool pathPending => false;
        public float remainingDistance => hasDestination ? Vector3.Distance(transform.position, target) : 0;

        internal override void Tick(float deltaTime)
        {
            var left = target - transform.position;
            float stride = speed * deltaTime;
            if (hasDestination)
                transform.position = left.magnitude <= stride ? target : transform.position + left.normalized * stride;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { }
}
