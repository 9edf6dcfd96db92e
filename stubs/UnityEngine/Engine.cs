// A plain stand-in for the Unity engine: the object model, the player loop, Invoke, coroutines and
// scene loading, with only the members that the game's scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            if (component is Transform)
            {
                components.RemoveAll(c => c is Transform);
            }
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awake, started;

        public bool enabled
        {
            get { return isEnabled; }
            // Only enabling sends a message in this stub; Unity also sends OnDisable when a
            // behaviour is disabled, which this stub never does.
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                if (value && !wasEnabled && awake)
                {
                    Engine.Send(this, "OnEnable");
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first Camera in creation order, enabled or not and whatever its tag; Unity's
        /// Camera.main gives the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;

        internal void Step()
        {
            if (routine.MoveNext())
            {
                resumeAt = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? Engine.frameTime);
            }
            else
            {
                Engine.coroutines.Remove(this);
            }
        }
    }

    /// <summary>
    /// What the start drives: registered scenes, the frame loop on game time, key presses and the
    /// application messages.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances game time by exactly this step, unlike Unity, where frame length
        /// varies.
        /// </summary>
        internal const float frameTime = 0.01f;
        const double late = 1e-6;
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene, pendingScene;
        static KeyCode? pressed;
        internal static KeyCode? down;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeatRate;
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>Registers a scene by name; build creates its objects and sets their inspector fields.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Reads PlayerPrefs from their file and builds the first scene, as a launch does.</summary>
        public static void Start(string scene)
        {
            PlayerPrefs.Load();
            time = 0;
            pendingScene = null;
            Load(scene);
        }

        static void Load(string scene)
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            activeScene = scene;
            scenes[scene]();
            foreach (Behaviour behaviour in Behaviours())
            {
                Send(behaviour, "Awake");
                behaviour.awake = true;
                if (behaviour.enabled)
                {
                    Send(behaviour, "OnEnable");
                }
            }
        }

        static List<Behaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();
        }

        public static void Run(float seconds)
        {
            double end = time + seconds;
            while (time + late < end)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start, Update, due invokes and coroutines, then a requested scene load; true when
        /// it loaded one.
        /// </summary>
        public static bool Frame()
        {
            time += frameTime;
            down = pressed;
            pressed = null;
            List<Behaviour> behaviours = Behaviours();
            foreach (Behaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (Behaviour behaviour in behaviours.Where(b => b.enabled))
            {
                Send(behaviour, "Update");
            }
            foreach (Invocation invocation in invokes.Where(i => i.due <= time + late).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(invocation))
                {
                    continue;
                }
                if (invocation.repeatRate < 0)
                {
                    invokes.Remove(invocation);
                }
                else
                {
                    invocation.due += invocation.repeatRate;
                }
                Send(invocation.owner, invocation.method);
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.resumeAt <= time + late).ToList())
            {
                if (coroutines.Contains(coroutine))
                {
                    coroutine.Step();
                }
            }
            down = null;
            if (pendingScene == null)
            {
                return false;
            }
            string scene = pendingScene;
            pendingScene = null;
            Load(scene);
            return true;
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed = key;
        }

        public static void Pause(bool paused)
        {
            foreach (Behaviour behaviour in Behaviours())
            {
                Send(behaviour, "OnApplicationPause", paused);
            }
        }

        public static void Quit()
        {
            foreach (Behaviour behaviour in Behaviours())
            {
                Send(behaviour, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Send(Component target, string message, params object[] arguments)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
        public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
        public override bool Equals(object other) { return other is Scene scene && scene == this; }
        public override int GetHashCode() { return name == null ? 0 : name.GetHashCode(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }

        /// <summary>A scene that is not loaded comes back invalid, with no name.</summary>
        public static Scene GetSceneByName(string name)
        {
            return name == Engine.activeScene ? GetActiveScene() : new Scene();
        }

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadScene(string sceneName)
        {
            // Unity finishes such a load in the next frame instead.
            Engine.pendingScene = sceneName;
        }
    }
}
