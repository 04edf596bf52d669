// Stand-in for the Unity engine, which can't be had here: a plain host with only the members that
// the game's scripts call, so that they build and run outside Unity. It is not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Marks the object destroyed at once and calls no OnDisable or OnDestroy, unlike Unity,
        /// which destroys after the current update loop and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (var c in g.components) c.destroyed = true;
                foreach (var t in g.transform.children.ToArray()) Destroy(t.gameObject);
                g.transform.parent = null;
                GameObject.all.Remove(g);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        // Unity calls its messages by name, private ones too.
        internal void Call(string method, params object[] args) => GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length)?.Invoke(this, args);
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scenes, in the order made.</summary>
        public static List<GameObject> all = new List<GameObject>();
        public Transform transform;
        public List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string iName)
        {
            name = iName;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        /// <summary>
        /// Deactivating here only clears the flag and never calls OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (activeInHierarchy) Enable();
        }

        void Enable()
        {
            foreach (var c in components.ToArray()) Wake(c);
            foreach (var t in transform.children.ToArray())
                if (t.gameObject.activeSelf) t.gameObject.Enable();
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            if (!m.awake) { m.awake = true; m.Call("Awake"); }
            m.Call("OnEnable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => components.OfType<T>()
            .Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string method, object value = null)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToArray())
                m.Call(method, value == null ? new object[0] : new[] { value });
        }
    }

    /// <summary>The frame loop: Start once, then Update, on active objects; a button press or release lasts one frame.</summary>
    public static class Loop
    {
        public static void Frame()
        {
            foreach (var m in Behaviours().Where(m => !m.started))
                if (m != null && m.gameObject.activeInHierarchy) { m.started = true; m.Call("Start"); }
            foreach (var m in Behaviours())
                if (m != null && m.gameObject.activeInHierarchy) m.Call("Update");
            Input.down = Input.up = false;
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    /// <summary>World position from the parents' positions and scales; rotation is ignored.</summary>
    public class Transform : Component
    {
        Transform par;
        public List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        public Transform parent
        {
            get => par;
            set { par?.children.Remove(this); par = value; value?.children.Add(this); }
        }

        public Vector3 lossyScale => par == null ? localScale : Mul(par.lossyScale, localScale);

        public Vector3 position
        {
            get => par == null ? localPosition : par.position + Mul(par.lossyScale, localPosition);
            set
            {
                var s = par == null ? new Vector3(1, 1, 1) : par.lossyScale;
                var d = par == null ? value : value - par.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Ignores the angles and returns a default quaternion, unlike Unity, which builds the
        /// rotation.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion();
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class ColorUtility
    {
        // #RRGGBBAA only.
        public static bool TryParseHtmlString(string s, out Color c)
        {
            c = default;
            if (s.Length != 9 || s[0] != '#' || !uint.TryParse(s.Substring(1), NumberStyles.HexNumber, null, out uint v)) return false;
            c = new Color((v >> 24) / 255f, (v >> 16 & 255) / 255f, (v >> 8 & 255) / 255f, (v & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        /// <summary>
        /// These are fixed values here, while Unity sets deltaTime each frame from the measured
        /// frame time.
        /// </summary>
        public static float deltaTime = 0.02f, unscaledDeltaTime = 0.02f, timeScale = 1f;
    }

    /// <summary>The host sets the pointer in world units and the left button's press or release.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool down, up;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public class Animator : Component
    {
        /// <summary>The state played last.</summary>
        public string state;
        /// <summary>
        /// Play only records the state name and Update does nothing, unlike Unity's Animator, which
        /// plays the animation.
        /// </summary>
        public void Play(string s) => state = s;
        public void Update(float deltaTime) { }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    // Nothing is drawn.
    public class ParticleSystem : Component
    {
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class AudioClip : Object { }

    /// <summary>No sound is made: each play is noted in played, as "source" or "source clip".</summary>
    public class AudioSource : Component
    {
        public static List<string> played = new List<string>();
        public float volume = 1f;
        public bool loop, isPlaying;
        public void Play() { played.Add(gameObject.name); isPlaying = true; }
        public void PlayOneShot(AudioClip clip) => played.Add(gameObject.name + " " + clip.name);
        public void Stop() => isPlaying = false;
    }

    public static class Application
    {
        /// <summary>
        /// Unity gives a per-platform user data folder, but here it is the working directory, so
        /// common.txt is written there.
        /// </summary>
        public static string persistentDataPath = ".";
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    /// <summary>Screen units are world units.</summary>
    public class Camera : Component
    {
        public static Camera main;
        public Camera() { main = this; }
        /// <summary>
        /// Returns the point unchanged, unlike Unity, which converts screen pixels through the
        /// camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 v) => v;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size;
    }

    public static class Physics2D
    {
        /// <summary>The collider of the last made active object whose box holds the point.</summary>
        public static BoxCollider2D OverlapPoint(Vector2 p) => GameObject.all.Where(g => g.activeInHierarchy).Reverse()
            .SelectMany(g => g.components.OfType<BoxCollider2D>()).FirstOrDefault(b =>
                Math.Abs(p.x - b.transform.position.x) * 2 <= b.size.x * b.transform.lossyScale.x &&
                Math.Abs(p.y - b.transform.position.y) * 2 <= b.size.y * b.transform.lossyScale.y);
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI { }

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Loading destroys every object and has the host's build make the scene.</summary>
    public static class SceneManager
    {
        public static Action<string> build;
        static string active;

        public static void LoadScene(string name)
        {
            // Destroys the old objects and builds the new scene at once, unlike Unity, where
            // LoadScene completes in the next frame.
            foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
            active = name;
            build(name);
        }

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
