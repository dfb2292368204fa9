// Stand-in for the Unity engine: only the members these scripts call. It draws nothing, plays
// no sound and runs no frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go == null) return;
            GameObject.live.Remove(go);
            go.transform.SetParent(null, true);
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform) Destroy(child.gameObject);
        }

        /// <summary>
        /// In this stub the delay is wall-clock time on a thread-pool thread, unlike Unity, which
        /// counts game time and destroys on the main thread.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Task.Delay(TimeSpan.FromSeconds(t)).ContinueWith(task => Destroy(obj));
        }

        /// <summary>
        /// This stub also returns components on inactive GameObjects, which Unity's
        /// FindObjectOfType skips.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.live.SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        /// <summary>
        /// Unity runs OnEnable or OnDisable here and counts the parent's state; this stub only
        /// stores the flag.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Unity reports an error when no component has the method; this stub skips such components
        /// without notice.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPosition;
        public Quaternion rotation;

        /// <summary>
        /// Only the parent's position is added here; Unity also applies the parent's rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
            set { localPosition = parentTransform ? value - parentTransform.position : value; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            if (parentTransform) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent) newParent.children.Add(this);
            if (worldPositionStays) position = worldPosition;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Unity derives bounds from the rendered mesh; this stub always gives a unit cube centred
        /// on the transform.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(1, 1, 1)); } }
    }

    public class AudioSource : Component
    {
        public float minDistance, maxDistance, volume, spatialBlend;
        public AudioClip clip;
        public bool loop, playOnAwake;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Sprite : Object { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public struct Quaternion { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt(((Vector3)a - b).sqrMagnitude); }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static float Angle(Vector3 a, Vector3 b)
        {
            return (float)(Math.Atan2(Math.Sqrt(Cross(a, b).sqrMagnitude), a.x * b.x + a.y * b.y + a.z * b.z) * 180 / Math.PI);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }

        public void Encapsulate(Bounds bounds)
        {
            Vector3 low = new Vector3(Math.Min(min.x, bounds.min.x), Math.Min(min.y, bounds.min.y), Math.Min(min.z, bounds.min.z));
            Vector3 high = new Vector3(Math.Max(max.x, bounds.max.x), Math.Max(max.y, bounds.max.y), Math.Max(max.z, bounds.max.z));
            center = (low + high) / 2;
            size = high - low;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static Vector2 insideUnitCircle
        {
            get
            {
                double radius = Math.Sqrt(random.NextDouble()), angle = random.NextDouble() * 2 * Math.PI;
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }
    }

    public struct NavMeshHit { public Vector3 position; }

    public static class NavMesh
    {
        /// <summary>
        /// With no baked mesh, this stub treats the plane y = 0 as the whole walkable area and
        /// ignores areaMask.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            if (Math.Abs(sourcePosition.y) > maxDistance) return false;
            hit.position = new Vector3(sourcePosition.x, 0, sourcePosition.z);
            return true;
        }
    }

    /// <summary>
    /// Unity keeps prefs in platform storage and writes them on Save or quit; this stub rewrites a
    /// text file in the working folder on every SetInt.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";

        private static Dictionary<string, int> Load()
        {
            if (!File.Exists(path)) return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() { File.Delete(path); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }

    public class ToggleGroup : Component { internal readonly List<Toggle> toggles = new List<Toggle>(); }

    public class Toggle : Component
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public readonly ToggleEvent onValueChanged = new ToggleEvent();
        private ToggleGroup toggleGroup;
        private bool on;

        /// <summary>
        /// Unity removes the toggle from its old group and accepts null; this stub only adds, and
        /// throws on null.
        /// </summary>
        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { toggleGroup = value; value.toggles.Add(this); }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                // Unity applies the group only while toggle and group are active, and refuses to
                // turn the last toggle off unless the group allows it; this stub does neither.
                if (on == value) return;
                on = value;
                if (value && toggleGroup)
                {
                    foreach (Toggle other in toggleGroup.toggles) if (other != this) other.isOn = false;
                }
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }
}
