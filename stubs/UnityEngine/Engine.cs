// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call.
// This file holds the objects, the components and the frame loop that the host drives.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the scene's objects and one frame of the engine at a time.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Start of what is new and active, Update, FixedUpdate, a physics step, then the coroutines.</summary>
        public static void Frame()
        {
            // Game time moves by a fixed 0.02 s per frame here, while in Unity deltaTime follows
            // the real length of each frame.
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Scripts())
            {
                if (!m.started && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (MonoBehaviour m in Scripts()) if (m.started && m.isActiveAndEnabled) Call(m, "Update");
            // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times per
            // frame on its own fixed timestep.
            foreach (MonoBehaviour m in Scripts()) if (m.started && m.isActiveAndEnabled) Call(m, "FixedUpdate");
            Physics.Step();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Time.time >= c.resumeAt) c.Step();
            }
        }

        /// <summary>Destroys every object, as when the scene is left.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
            coroutines.Clear();
            Time.time = 0;
            Input.touches = new Touch[0];
            Input.keysDown.Clear();
            Input.gyro.attitude = Quaternion.identity;
        }

        static MonoBehaviour[] Scripts() => components.OfType<MonoBehaviour>().ToArray();

        internal static IEnumerable<T> Active<T>() => components.Where(c => c.gameObject.activeInHierarchy).OfType<T>();

        // The engine finds these messages by name, private ones too.
        internal static void Call(MonoBehaviour m, string message, params object[] args) =>
            m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
    }

    public class Object
    {
        public string name;

        /// <summary>A copy of the object's name, tag and place, without its components.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the name, tag, active state and transform are copied, unlike Unity, which also
            // clones the components and children.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once and only for GameObjects; Unity finishes it at the end
            // of the frame and can also destroy a single component.
            if (obj is GameObject g && Engine.objects.Remove(g))
            {
                g.SetActive(false);
                foreach (Component c in g.components)
                {
                    Engine.components.Remove(c);
                    if (c is MonoBehaviour m) Engine.Call(m, "OnDestroy");
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// SetActive only sets the flag here, whereas Unity also calls OnEnable or OnDisable on the
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { owner = this };
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            return Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;

        // Runs to the next yield: a WaitForSeconds waits in game time, anything else one frame.
        internal void Step()
        {
            if (!routine.MoveNext()) Engine.coroutines.Remove(this);
            else resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        // As in the engine, the int form leaves out its maximum.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Saved values, kept in a file; the host may set its path.</summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        public static string path
        {
            get => file;
            set { file = value; prefs = null; }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (System.IO.File.Exists(file))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(file))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                    }
                }
                return prefs;
            }
        }

        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";
        /// <summary>
        /// GetInt parses whatever string is stored under the key, whereas Unity keeps int and
        /// string values apart and gives 0 for a key saved as a string.
        /// </summary>
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Every set writes the whole file at once, whereas Unity writes to disk on
            // PlayerPrefs.Save or on quit.
            System.IO.File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>The player's input for this frame, set by the host.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly List<string> keysDown = new List<string>();
        public static readonly Gyroscope gyro = new Gyroscope();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        // The default input maps the Jump button to the space key.
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && keysDown.Contains("space");
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
