// Stand-in for the Unity engine (UnityEngine): the frame loop, the lifecycle messages, time and the device's
// output lines. Engine is the stand-in's own control panel for the host and the tests; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building, stepping;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Where every device line goes, one WriteLine each.
        /// </summary>
        public static TextWriter Output { get; set; } = Console.Out;

        public static void Print(string line) => Output.WriteLine(line);

        /// <summary>
        /// A fresh engine: raises Application.quitting, destroys every object (DontDestroyOnLoad ones too),
        /// forgets the scenes, and resets time, coroutines, reachability and the random seed.
        /// </summary>
        public static void Reset()
        {
            Application.RaiseQuitting();
            foreach (GameObject gameObject in Roots())
                gameObject.DestroyTree();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            colliderY.Clear();
            SceneManager.Clear();
            building = stepping = false;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Random.InitState(Random.DefaultSeed);
        }

        /// <summary>
        /// One frame: time advances, pending Start calls, physics, coroutines, end-of-frame resumes, then a
        /// scene load asked for during the frame.
        /// </summary>
        public static void Step()
        {
            if (stepping)
                return;
            stepping = true;
            try
            {
                Time.frameCount++;
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                    if (behaviour.awoken && !behaviour.started && behaviour.enabled && Alive(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                StepPhysics();
                StepCoroutines();
            }
            finally
            {
                stepping = false;
            }
            SceneManager.LoadPending();
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
                Step();
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (behaviour.enabled && Alive(behaviour))
                    Send(behaviour, "OnApplicationPause", paused, typeof(bool));
        }

        /// <summary>
        /// The live root objects, scene and DontDestroyOnLoad ones, in creation order.
        /// </summary>
        public static GameObject[] Roots() => objects.Where(gameObject => gameObject.transform.parentRef == null).ToArray();

        internal static bool Alive(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken)
                return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        /// <summary>
        /// Awake for every live behaviour that is active and has not had it, in creation order.
        /// </summary>
        internal static void AwakePass()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                if (!behaviour.awoken && Alive(behaviour))
                    Awake(behaviour);
        }

        /// <summary>
        /// After an object was activated, deactivated, reparented or cloned: what became inactive loses its
        /// coroutines and collider positions; what became active gets Awake (unless a scene is being built).
        /// </summary>
        internal static void ActivationChanged(GameObject root)
        {
            List<GameObject> tree = root.Tree().ToList();
            foreach (GameObject gameObject in tree.Where(gameObject => !gameObject.activeInHierarchy))
                ForgetColliders(gameObject);
            StopOrphanCoroutines();
            if (building)
                return;
            foreach (GameObject gameObject in tree)
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (Alive(behaviour))
                        Awake(behaviour);
        }

        /// <summary>
        /// Calls the message if the behaviour's class chain declares it (the most derived wins); an
        /// IEnumerator result runs as a coroutine. Exceptions become error lines.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, object argument = null, Type argumentType = null)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                Type[] parameters = argumentType == null ? Type.EmptyTypes : new[] { argumentType };
                for (Type declaring = type; method == null && declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
                    method = declaring.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                if (method.Invoke(behaviour, argumentType == null ? null : new[] { argument }) is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
            catch (Exception exception)
            {
                LogException(exception);
            }
        }

        /// <summary>
        /// [error] TYPE: MESSAGE at the first frame outside the engine and the .NET libraries.
        /// </summary>
        internal static void LogException(Exception exception)
        {
            while (exception is TargetInvocationException && exception.InnerException != null)
                exception = exception.InnerException;
            string frame = (exception.StackTrace ?? "").Split('\n').Select(line => line.Trim())
                .Where(line => line.StartsWith("at ")).Select(line => Regex.Replace(line.Substring(3), @" in .*$", ""))
                .FirstOrDefault(line => !line.StartsWith("UnityEngine.") && !line.StartsWith("System."));
            frame = frame == null ? "" : " at " + Regex.Replace(frame, @"<(\w+)>d__\d+\.MoveNext\(\)", "$1()");
            Print($"[error] {exception.GetType().Name}: {exception.Message}{frame}");
        }
    }

    /// <summary>
    /// Engine time: a fixed 1/30 s frame; the scaled and real clocks advance alike.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 1f / 30;
        public static float unscaledDeltaTime => deltaTime;
        public static int frameCount { get; internal set; }
        public static float time => (float)(frameCount / 30.0);
        public static float unscaledTime => time;
        public static float realtimeSinceStartup => time;
        public static float timeScale { get; set; } = 1;
    }
}
