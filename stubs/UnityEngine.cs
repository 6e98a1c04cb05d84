// Stand-in for the Unity engine (UnityEngine), the host program of the game's scripts, which
// can't run here. It holds only the types and members that src/ and the console start call.
// It keeps the objects of one scene and runs simulated frames (Awake, Start, Update, coroutines)
// when the start calls Engine.RunFrame; no time passes for real. What Unity or the OS would do in
// place of the screen it says on standard output, one line each. Positions are world positions:
// moving a parent does not move its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene and its frame loop, which the start drives in Unity's place.
    /// </summary>
    public static class Engine
    {
        public const float FrameLength = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static double time;
        internal static bool moved;

        /// <summary>True after a frame in which a coroutine was left or an object moved.</summary>
        public static bool Busy { get; private set; }

        public static void LoadNewScene()
        {
            objects.Clear();
            routines.Clear();
            destroyed.Clear();
        }

        public static void RunFrame()
        {
            moved = false;
            time += FrameLength;
            List<MonoBehaviour> behaviours = ActiveBehaviours();
            foreach (MonoBehaviour behaviour in behaviours) {
                behaviour.Awaken();
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.started)) {
                behaviour.Call("Update");
            }
            foreach (Routine routine in routines.ToList().Where(r => time >= r.resumeAt - 1e-6)) {
                routine.Step();
            }
            foreach (GameObject gameObject in destroyed) {
                gameObject.transform.SetParent(null);
                objects.RemoveAll(o => o == gameObject || o.IsChildOf(gameObject));
            }
            destroyed.Clear();
            Input.keysDown.Clear();
            Busy = routines.Count > 0 || moved;
        }

        internal static List<MonoBehaviour> ActiveBehaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }

    internal class Routine
    {
        private readonly IEnumerator body;
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal double resumeAt;

        internal Routine(IEnumerator body, MonoBehaviour owner, string methodName)
        {
            this.body = body;
            this.owner = owner;
            this.methodName = methodName;
        }

        internal void Step()
        {
            if (body.MoveNext()) {
                WaitForSeconds wait = body.Current as WaitForSeconds;
                // Any yielded value other than WaitForSeconds waits exactly one frame here,
                // whatever Unity would do with it.
                resumeAt = Engine.time + (wait == null ? Engine.FrameLength : wait.seconds);
                if (!Engine.routines.Contains(this)) {
                    Engine.routines.Add(this);
                }
            } else {
                Engine.routines.Remove(this);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its children and components; fields that point into the
        /// original's hierarchy point at the clone's counterparts.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, the clone keeps the original's name without "(Clone)", gets no Awake
            // until the next frame or activation, and receives all fields of its own classes, not
            // only the serialized ones.
            Dictionary<object, object> counterparts = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = original.Clone(null, counterparts);
            foreach (KeyValuePair<object, object> pair in counterparts) {
                if (pair.Key is Component && !(pair.Key is Transform)) {
                    CopyFields(pair.Key, pair.Value, counterparts);
                }
            }
            return clone;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> counterparts)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = field.GetValue(from);
                    if (value is Object[] items) {
                        Object[] copy = (Object[])items.Clone();
                        for (int i = 0; i < copy.Length; i++) {
                            copy[i] = (Object)Counterpart(items[i], counterparts);
                        }
                        value = copy;
                    }
                    field.SetValue(to, Counterpart(value, counterparts));
                }
            }
        }

        private static object Counterpart(object value, Dictionary<object, object> counterparts)
        {
            return value != null && counterparts.TryGetValue(value, out object clone) ? clone : value;
        }

        /// <summary>Takes a GameObject out of the scene at the end of the frame.</summary>
        public static void Destroy(GameObject gameObject)
        {
            Engine.destroyed.Add(gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, which runs Awake during AddComponent on an active object, this stub defers
        /// Awake to the next RunFrame, so fields set right after still reach Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Activating an object awakes the behaviours that it brings into the scene.</summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, no OnEnable or OnDisable is called, and deactivating an object does
            // not stop its coroutines, which keep stepping.
            activeSelf = value;
            if (value) {
                foreach (MonoBehaviour behaviour in Engine.ActiveBehaviours().Where(b => b.gameObject == this || b.gameObject.IsChildOf(this))) {
                    behaviour.Awaken();
                }
            }
        }

        internal bool IsChildOf(GameObject ancestor)
        {
            for (Transform parent = transform.parent; parent != null; parent = parent.parent) {
                if (parent.gameObject == ancestor) {
                    return true;
                }
            }
            return false;
        }

        internal GameObject Clone(Transform parent, Dictionary<object, object> counterparts)
        {
            GameObject clone = new GameObject(name);
            clone.activeSelf = activeSelf;
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            clone.transform.SetParent(parent);
            counterparts[this] = clone;
            counterparts[transform] = clone.transform;
            foreach (Component component in components.Where(c => !(c is Transform))) {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                counterparts[component] = copy;
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Clone(clone.transform, counterparts);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 currentPosition;
        private Quaternion currentRotation;

        public Transform parent { get; private set; }

        public Vector3 position {
            get { return currentPosition; }
            set { currentPosition = value; Engine.moved = true; }
        }

        public Quaternion rotation {
            get { return currentRotation; }
            set { currentRotation = value; Engine.moved = true; }
        }

        public Transform Find(string childName)
        {
            // Matches a direct child by name only, whereas Unity's Find also takes slash-separated
            // paths.
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the named IEnumerator method up to its first yield, then frame by frame.</summary>
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            new Routine((IEnumerator)method.Invoke(this, null), this, methodName).Step();
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }

        internal void Awaken()
        {
            if (!awoken) {
                awoken = true;
                Call("Awake");
            }
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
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

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
            if (distance == 0f || distance <= maxDistanceDelta) {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + toTarget.x * step, current.y + toTarget.y * step, current.z + toTarget.z * step);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        /// <summary>Equal when closer than 1e-5, as in Unity.</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 vector && this == vector;
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }

    /// <summary>A rotation held as Euler angles normalised to 0–360.</summary>
    public struct Quaternion
    {
        private Vector3 angles;

        public Vector3 eulerAngles => angles;

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { angles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }

        private static bool Same(float a, float b)
        {
            float difference = Math.Abs(a - b);
            return Math.Min(difference, 360f - difference) < 1e-3f;
        }

        /// <summary>
        /// Compares the stored Euler angles axis by axis, so one rotation written two ways, such as
        /// (180, 0, 0) and (0, 180, 180), is unequal here but equal in Unity.
        /// </summary>
        public static bool operator ==(Quaternion a, Quaternion b)
        {
            return Same(a.angles.x, b.angles.x) && Same(a.angles.y, b.angles.y) && Same(a.angles.z, b.angles.z);
        }

        public static bool operator !=(Quaternion a, Quaternion b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Quaternion rotation && this == rotation;
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// Ranges from 0 up to but not including 1, whereas Unity's Random.value can also return 1.
        /// </summary>
        public static float value => (float)generator.NextDouble();
    }

    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second, whereas Unity measures the last frame's real length.
        /// </summary>
        public static float deltaTime => Engine.FrameLength;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound here.</summary>
        public void Play()
        {
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Fixed in this stub, so Android-only branches never run here.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }

        /// <summary>
        /// Prints and raises quitting but does not end the process, unlike Unity; Program stops
        /// reading input instead.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitting?.Invoke();
        }
    }

    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Console.WriteLine("Screen.SetResolution: " + width + "x" + height + (fullscreen ? ", full screen" : ""));
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>The start presses a key; it is down for the next frame only.</summary>
        public static void PressKeyForOneFrame(KeyCode key)
        {
            keysDown.Add(key);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            Console.WriteLine("Android: " + className + "." + fieldName);
            // Returns a new stub object named after the field, whereas Unity reads the Java field.
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            // Only prints the call and returns the type's default, whereas Unity invokes the Java
            // method.
            Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>Kept in a plain text file beside the program, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        public static int GetInt(string key, int defaultValue)
        {
            return Values().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
        }

        /// <summary>
        /// Values reach the file only through Save, whereas Unity also writes them when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(path, Values().Select(pair => pair.Key + "=" + pair.Value));
        }

        private static Dictionary<string, int> Values()
        {
            if (values == null) {
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }
    }
}
