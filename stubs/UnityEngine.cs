// Stand-in for the Unity engine: the members the game calls, and a loop where one Frame() is one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z = 0)
    {
        public static readonly Vector3 zero = new Vector3(0, 0), forward = new Vector3(0, 0, 1), back = new Vector3(0, 0, -1),
            right = new Vector3(1, 0), left = new Vector3(-1, 0);
        internal float[] Axes => new[] { x, y, z };

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a - b).Axes.Sum(d => d * d));
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 1/64 s per frame here, where Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 1 / 64f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down, up;

        /// <summary>
        /// The button argument is ignored here, so every mouse button shares one state; Unity
        /// tracks each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static void SetMouseButton(bool pressed) => (down, up, held) = (pressed && !held, !pressed && held, pressed);
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed && (o is not Component c || c.gameObject);
        /// <summary>
        /// Takes effect at once here; Unity destroys an object only after the current Update loop,
        /// so the object still tests true until then.
        /// </summary>
        public static void Destroy(Object o) => o.destroyed = true;
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => GameObject.all.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        internal bool kept;
        public Transform transform;
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = components.Contains(typeof(RectTransform)) ? AddComponent<RectTransform>() : AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(all.Where(g => g.transform.parent == transform && g.activeSelf).SelectMany(g => g.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.GetComponentInParent<T>());
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, while Unity's position applies them.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal static List<(MonoBehaviour owner, IEnumerator steps)> routines = new();
        internal HashSet<string> called = new();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((this, routine));
        }

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        internal void Call(string method, params object[] arguments) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);
    }

    public class WaitForSeconds(float seconds)
    {
        internal readonly float until = Time.time + seconds;
    }

    public static class PlayerLoop
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new();

        public static void Frame()
        {
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (string message in new[] { "Awake", "Start", "Update" })
                foreach (MonoBehaviour b in behaviours.Where(b => b && b.gameObject.activeInHierarchy && (message == "Update" || b.called.Add(message))))
                    b.Call(message);

            BoxCollider[] colliders = Object.FindObjectsOfType<BoxCollider>();
            var now = colliders.Where(t => t.isTrigger).SelectMany(t => colliders.Where(o => o != t && t.Overlaps(o)).Select(o => (t, o))).ToHashSet();
            foreach (var (trigger, other) in touching.Union(now).Where(p => p.Item1).ToList())
                trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(now.Contains((trigger, other)) ? "OnTriggerStay" : "OnTriggerExit", other));
            touching = now;

            foreach (var routine in MonoBehaviour.routines.ToList())
                if (routine.owner && !((routine.steps.Current as WaitForSeconds)?.until > Time.time) && !routine.steps.MoveNext())
                    MonoBehaviour.routines.Remove(routine);
            MonoBehaviour.routines.RemoveAll(r => !r.owner);
            Time.time += Time.deltaTime;
            Input.SetMouseButton(Input.GetMouseButton(0));
        }

        public static void Reset()
        {
            GameObject.all.ForEach(Object.Destroy);
            Time.time = 0;
        }
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The attribute does nothing here; in Unity, AddComponent also adds the required
        /// component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Renderer : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float startTime;

        public float time => Time.time - startTime;
        public void Play() => startTime = Time.time;
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats[name];
    }

    public class Camera : Component
    {
        public int pixelWidth, pixelHeight;

        /// <summary>
        /// Returns the first Camera found, whereas Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>
        /// Casts a straight-down ray offset one world unit per pixel from screen centre, ignoring
        /// rotation and projection, unlike Unity's perspective ray.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) =>
            new Ray(transform.position + new Vector3(point.x - pixelWidth / 2f, 0, point.y - pixelHeight / 2f), new Vector3(0, -1));
    }

    public record struct Ray(Vector3 origin, Vector3 direction);

    public record struct RaycastHit(Collider collider);

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other) =>
            (transform.position - other.transform.position).Axes.Zip(((size + other.size) * 0.5f).Axes).All(p => Math.Abs(p.First) < p.Second);
    }

    public struct LayerMask
    {
        public static string[] names;

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) =>
            BoxCast(ray.origin, Vector3.zero, ray.direction, out hit, Quaternion.identity, maxDistance, layerMask);

        // The nearest collider the axis-aligned box reaches counts, not one it starts in.
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hit,
                                   Quaternion orientation, float maxDistance, int layerMask)
        {
            hit = default;
            foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>().Where(c => (layerMask >> c.gameObject.layer & 1) == 1))
            {
                // The orientation argument is unused, so the box stays axis-aligned, whereas Unity
                // rotates it.
                float[] o = (center - c.transform.position).Axes, d = direction.Axes, e = (c.size * 0.5f + halfExtents).Axes;
                var slabs = Enumerable.Range(0, 3).Select(i => ((-e[i] - o[i]) / d[i], (e[i] - o[i]) / d[i]));
                float enter = slabs.Max(s => Math.Min(s.Item1, s.Item2)), exit = slabs.Min(s => Math.Max(s.Item1, s.Item2));
                if (enter >= 0 && enter < exit && enter <= maxDistance)
                    (maxDistance, hit.collider) = (enter, c);
            }
            return hit.collider != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static Action[] scenes;
        static int activeIndex;

        public static Scene GetActiveScene() => new Scene(activeIndex);

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.all.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            GameObject.all.RemoveAll(g => !g);
            activeIndex = sceneBuildIndex;
            // The scene is built immediately here; Unity finishes LoadScene in the next frame.
            scenes[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;

        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
