// A plain stand-in for the Unity engine, the host of the game's scripts. It holds only the members
// that src/ calls, and in the class Host the least that a host needs to create objects, attach the
// scripts, step frames, set input and report contacts. It simulates no physics, draws nothing,
// plays no sound and loads no scene.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                Host.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name);

        /// <summary>Attaches a new component; a script's Awake runs now.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Host.Call(behaviour, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method, public or not, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Host.Call(behaviour, methodName, value);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Renderer renderer => gameObject.renderer;
        public Collider2D collider2D => gameObject.collider2D;
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public AudioSource audio => GetComponent<AudioSource>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the named method once, when the time has moved on by the given seconds.</summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Transform parent { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class Material : Object
    {
        public Color color { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }

        /// <summary>Changes the velocity as one fixed step (0.02 s) of the force would on a mass of 1.</summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    /// <summary>A contact, seen from one side: its members are the other side's.</summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D other) => collider = other;
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 1, 0, 1);
        public static bool operator ==(Color l, Color r) => l.r == r.r && l.g == r.g && l.b == r.b && l.a == r.a;
        public static bool operator !=(Color l, Color r) => !(l == r);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum KeyCode { Return, C }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool anyKey => keysDown.Count > 0;
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    /// <summary>
    /// There is no build list of scenes: a load by index records the index, one by name the name.
    /// As in Unity, the load happens at the end of the frame, and it unloads every object.
    /// </summary>
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(int index) => Host.AskLoad(() => loadedLevel = index);
        public static void LoadLevel(string name) => Host.AskLoad(() => loadedLevelName = name);
    }

    public static class Physics2D
    {
        /// <summary>An enabled collider whose object is on a layer in the mask and lies within the radius.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var o in Host.objects)
            {
                var collider = o.collider2D;
                Vector2 p = o.transform.position;
                float dx = p.x - point.x, dy = p.y - point.y;
                if (collider != null && collider.enabled && (layerMask & 1 << o.layer) != 0 && dx * dx + dy * dy <= radius * radius)
                    return collider;
            }
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The host's part, which Unity does itself and which has no member there.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static Action pendingLoad;

        /// <summary>How many level loads the game has asked for since the scene was opened.</summary>
        public static int LoadsAsked { get; private set; }

        /// <summary>Opens an empty scene at this build index, dropping the objects, Invokes and input of the last.</summary>
        public static void Open(int level)
        {
            objects.Clear();
            invokes.Clear();
            ClearInput();
            Input.axes.Clear();
            pendingLoad = null;
            LoadsAsked = 0;
            Application.loadedLevel = level;
            Application.loadedLevelName = null;
        }

        /// <summary>
        /// One frame: time moves on; Start for scripts not started yet, then FixedUpdate and Update of
        /// every live script, then the Invokes that are due. The input of the frame is then spent, and
        /// a level load asked for during it unloads every object.
        /// </summary>
        public static void Step(float seconds = 0.02f)
        {
            Time.time += seconds;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var method in new[] { "FixedUpdate", "Update" })
                foreach (var b in behaviours.Where(b => b)) Call(b, method, null);
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.behaviour) Call(invoke.behaviour, invoke.method, null);
            }
            ClearInput();
            if (pendingLoad == null) return;
            pendingLoad();
            pendingLoad = null;
            objects.ToList().ForEach(Object.Destroy);
        }

        /// <summary>Holds an axis at this value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>The button goes down in the next frame.</summary>
        public static void PressButton(string buttonName) => Input.buttonsDown.Add(buttonName);

        /// <summary>The button goes up in the next frame.</summary>
        public static void ReleaseButton(string buttonName) => Input.buttonsUp.Add(buttonName);

        /// <summary>The key goes down in the next frame, so a key is pressed.</summary>
        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>
        /// Two objects' enabled colliders meet: a trigger enter to both if either is a trigger, else a
        /// collision enter to both, each told of the other side.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.collider2D, cb = b.collider2D;
            if (!ca.enabled || !cb.enabled) return;
            if (ca.isTrigger || cb.isTrigger)
            {
                a.SendMessage("OnTriggerEnter2D", cb);
                b.SendMessage("OnTriggerEnter2D", ca);
            }
            else
            {
                a.SendMessage("OnCollisionEnter2D", new Collision2D(cb));
                b.SendMessage("OnCollisionEnter2D", new Collision2D(ca));
            }
        }

        internal static void AskLoad(Action load)
        {
            LoadsAsked++;
            pendingLoad = load;
        }

        internal static void Call(MonoBehaviour behaviour, string method, object value)
        {
            var m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        static void ClearInput()
        {
            Input.buttonsDown.Clear();
            Input.buttonsUp.Clear();
            Input.keysDown.Clear();
        }
    }
}
