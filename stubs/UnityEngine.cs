// A plain stand-in for the Unity engine, not Unity: only the members that the scripts in src/
// call, doing their work simply. Engine, its own part, holds the build order and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public record struct Color(float r, float g, float b)
    {
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
        public override string ToString() => $"RGB({r:0.##}, {g:0.##}, {b:0.##})";
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool alive => !destroyed;
        public static implicit operator bool(Object o) => o != null && o.alive;

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, this marks the object destroyed
        /// and drops a GameObject from the scene list at once; a component is marked but stays in
        /// its object's list.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            Engine.objects.Remove(o as GameObject);
        }

        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        public string tag;
        public readonly Transform transform;
        public readonly GameObject parent;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name, GameObject parent = null, string tag = "Untagged")
        {
            this.name = name;
            this.parent = parent;
            this.tag = tag;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && alive && (parent == null || parent.activeInHierarchy);
        public void SetActive(bool a) => active = a;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // A new script gets Awake at once, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m)
                Engine.Call(m, "Awake");
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 angles;
        /// <summary>
        /// This is always world up, whatever the rotation, unlike Unity's.
        /// </summary>
        public Vector3 up => new Vector3(0, 1, 0);

        // Angles are kept between 0 and 360, as Unity reports them.
        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(value.x, (value.y % 360 + 360) % 360, value.z);
        }

        /// <summary>
        /// Turns the direction by the y angle alone, where Unity applies the whole rotation.
        /// </summary>
        public Vector3 TransformDirection(Vector3 d)
        {
            double a = angles.y * Math.PI / 180;
            return new Vector3((float)(d.x * Math.Cos(a) + d.z * Math.Sin(a)), d.y, (float)(d.z * Math.Cos(a) - d.x * Math.Sin(a)));
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>
        /// Unlike Unity's projection, the ray starts at the camera shifted by the screen point's x
        /// and y, and it always points along world z, whatever the camera's rotation.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position + new Vector3(p.x, p.y, 0), Vector3.forward);
    }

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        // Distance along the ray to where it enters the box, or -1 where it misses or starts inside.
        internal float Enter(Vector3 o, Vector3 d)
        {
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float min = transform.position[i] - size[i] / 2, max = transform.position[i] + size[i] / 2;
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < min || o[i] > max)
                        return -1;
                    continue;
                }
                float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : -1;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.MaxValue);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            // Only enabled box colliders count, and only as boxes aligned to the axes; Unity also
            // tests other collider shapes and rotated boxes.
            foreach (BoxCollider b in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled))
            {
                float t = b.Enter(origin, direction);
                if (t >= 0 && t <= best)
                {
                    best = t;
                    hit.collider = b;
                }
            }
            return hit.collider != null;
        }
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Adds the motion with no collision, unlike Unity, which stops the controller at
        /// colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public enum KeyCode { Escape }

    // What the player did in this frame; Engine.Frame clears the press, release and key after it.
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up;
        internal static KeyCode? key;
        /// <summary>
        /// Only button 0 ever reports here; Unity reports buttons 1 and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public static class Time
    {
        internal static float frame;
        public static float timeScale = 1;
        public static float deltaTime => frame * timeScale;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => Engine.scenes[loadedLevel].name;
        public static void LoadLevel(string name) => LoadLevel(Engine.scenes.FindIndex(s => s.name == name), name);

        public static void LoadLevel(int index, string name = null)
        {
            if (index >= 0 && index < Engine.scenes.Count)
                Engine.next = index;
            else
                Console.WriteLine($"Scene '{name ?? index.ToString()}' couldn't be loaded: it is not in the build order.");
        }

        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing here, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // The engine's own part: the build order, the objects of the scene, and the frame loop.
    public static class Engine
    {
        public static List<(string name, Action make)> scenes;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int next = -1;
        public static bool quit;

        // A fresh run: nothing kept, nothing saved, then scene 0.
        public static void Start(List<(string name, Action make)> buildOrder)
        {
            scenes = buildOrder;
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            PlayerPrefs.ints.Clear();
            Time.timeScale = AudioListener.volume = 1;
            quit = false;
            Load(0);
        }

        static void Load(int index)
        {
            foreach (GameObject o in objects.Where(o => !o.kept).ToList())
                Object.Destroy(o);
            Application.loadedLevel = index;
            scenes[index].make();
        }

        // One frame of the given seconds: Start for new scripts, then Update for each script on an
        // active object, then a pending scene load.
        public static void Frame(float seconds)
        {
            Time.frame = seconds;
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live.Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (MonoBehaviour m in live.Where(m => m.gameObject.activeInHierarchy))
                Call(m, "Update");
            Input.down = Input.up = false;
            Input.key = null;
            if (next >= 0)
                Load(next);
            next = -1;
        }

        // Unity calls a script's messages by name, private ones too.
        internal static void Call(MonoBehaviour m, string message) =>
            m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(m, null);
    }
}
