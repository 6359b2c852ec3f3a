// Stand-in for Unity's engine services (Time, Debug, Application, PlayerPrefs, Input, Screen,
// Random, layers, scenes) and its components kept as plain state (rendering, animation, audio,
// particles, 2D physics bodies and colliders, camera).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        internal static void Advance(float dt) { frameCount++; unscaledDeltaTime = dt; deltaTime = dt * timeScale; time += deltaTime; }
        internal static void Reset() { frameCount = 0; time = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1; }
    }

    public static class Debug
    {
        static void Write(LogType type, object message) { Host.Log(type, message?.ToString()); }
        /// <summary>
        /// The context argument is dropped in this stub; Unity uses it to link the console entry to
        /// that object. LogWarning and LogError drop it the same way.
        /// </summary>
        public static void Log(object message, Object context = null) { Write(LogType.Log, message); }
        public static void LogWarning(object message, Object context = null) { Write(LogType.Warning, message); }
        public static void LogError(object message, Object context = null) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// A fixed string in this stub, unlike Unity, which returns the version set in the
        /// project's player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static bool Quitted { get; internal set; }
        public static string OpenedURL { get; internal set; }
        /// <summary>
        /// Only sets Quitted in this stub, where a Unity player shuts the application down; OpenURL
        /// likewise only records the address where Unity would open it.
        /// </summary>
        public static void Quit() { Quitted = true; }
        public static void OpenURL(string url) { OpenedURL = url; }
    }

    public static class Handheld
    {
        /// <summary>
        /// An empty body in this stub, unlike Unity, which plays the movie full screen on a mobile
        /// device.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { }
    }

    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, string> Read()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }
        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static string GetString(string key) { return Read().TryGetValue(key, out string value) ? value : ""; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        /// <summary>
        /// Each call rewrites the JSON file at once in this stub, unlike Unity, which keeps changes
        /// in memory until PlayerPrefs.Save or quitting writes them out.
        /// </summary>
        public static void SetString(string key, string value)
        {
            var all = Read();
            all[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(all));
        }
    }

    public struct Resolution { public int width; public int height; }

    public static class Screen
    {
        /// <summary>
        /// Writable fields fixed at a portrait 1080 by 1920 in this stub, unlike Unity, whose
        /// Screen.width and Screen.height are read-only and report the real window size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public static class Input
    {
        internal static readonly bool[] buttons = new bool[3], previous = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static DeviceOrientation deviceOrientation { get; internal set; }
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), previousKeys = new HashSet<KeyCode>();
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !previous[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && previous[button]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !previousKeys.Contains(key); }
        internal static void EndFrame()
        {
            Array.Copy(buttons, previous, 3);
            previousKeys.Clear();
            previousKeys.UnionWith(keys);
        }
    }

    public enum KeyCode { None, Escape }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    // Layer names come from the project settings data file Resources/ProjectSettings.json.
    public struct LayerMask
    {
        static readonly Dictionary<string, string[]> names = new Dictionary<string, string[]>();
        // Read once per kind.
        internal static string[] Names(string kind)
        {
            if (names.TryGetValue(kind, out string[] found)) return found;
            var settings = JsonDocument.Parse(System.IO.File.ReadAllText(Path.Combine(Assets.Root, "ProjectSettings.json"))).RootElement;
            return names[kind] = settings.GetProperty(kind).EnumerateArray().Select(e => e.GetString()).ToArray();
        }
        public static int NameToLayer(string layerName) { return Array.IndexOf(Names("layers"), layerName); }
    }

    public struct SortingLayer
    {
        public static int NameToID(string name) { return Array.IndexOf(LayerMask.Names("sortingLayers"), name); }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingLayerID;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.localScale)); } }
        public Vector3 size = Vector3.one;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 9f / 16f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Loop.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        // Perspective projection of a world point: x and y in 0..1 across the view, z the depth.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            return new Vector3(0.5f + local.x / (h * aspect) * 0.5f, 0.5f + local.y / h * 0.5f, local.z);
        }
    }

    public static class GeometryUtility
    {
        // The six planes of the camera's view, normals pointing inwards.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 p = t.position, f = t.rotation * Vector3.forward, u = t.rotation * Vector3.up, r = t.rotation * Vector3.right;
            float h = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * camera.aspect;
            return new[]
            {
                new Plane(Vector3.Cross(u, f - r * w).normalized, p),
                new Plane(Vector3.Cross(f + r * w, u).normalized, p),
                new Plane(Vector3.Cross(r, f + u * h).normalized, p),
                new Plane(Vector3.Cross(f - u * h, r).normalized, p),
                new Plane(f, p + f * camera.nearClipPlane),
                new Plane(-f, p + f * camera.farClipPlane),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal, e = bounds.extents;
                float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
                if (plane.GetDistanceToPoint(bounds.center) + reach < 0) return false;
            }
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
        public float normalizedTime;
        internal string stateName;
        public bool IsName(string name) { return stateName == name; }
    }

    // An event of the clip that a trigger starts (or, with no trigger, the default state's clip that
    // plays when the Animator is enabled): the method sent to the object after that time.
    [Serializable]
    public class AnimationClipEvent
    {
        public string trigger;
        public float seconds;
        public string method;
    }

    // Records its triggers and state, sends its clips' events and ends its cross fades; the host sets
    // the state it reports.
    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        public List<AnimationClipEvent> events;
        public AnimatorStateInfo State;
        AnimatorStateInfo nextState;
        void OnEnable() { SendEvents(""); }
        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            SendEvents(name);
        }
        void SendEvents(string trigger)
        {
            foreach (AnimationClipEvent e in events.Where(e => e.trigger == trigger)) Loop.Invoke(this, () => gameObject.SendMessage(e.method), e.seconds);
        }
        /// <summary>
        /// The state hash is ignored in this stub: only normalizedTime restarts and the current
        /// state keeps its name, unlike Unity, which switches to the state with that hash.
        /// </summary>
        public void Play(int stateNameHash) { State.normalizedTime = 0; }
        // The transition begins at the next update; after it (taken in seconds) the named state is
        // the current one.
        public void CrossFade(string stateName, float transitionDuration)
        {
            Loop.Invoke(this, () => nextState.stateName = stateName, 0);
            Loop.Invoke(this, () => { State.stateName = stateName; nextState = default; }, transitionDuration);
        }
        /// <summary>
        /// The layer index is ignored in this stub; Unity reports the state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return State; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return nextState; }
    }

    public class AudioClip : Object { public float length; }
    public class AudioListener : Behaviour { }

    // Plays for its clip's length (in scaled time).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        float endsAt = -1;
        public bool isPlaying { get { return endsAt >= 0 && (loop || Time.time < endsAt); } }
        public void Play() { endsAt = Time.time + (clip ? clip.length : 0); }
        public void Stop() { endsAt = -1; }
    }

    // Plays for its duration, from awake unless playOnAwake is off.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool playOnAwake = true;
        float endsAt = -1;
        void Awake() { if (playOnAwake) Play(); }
        public bool isPlaying { get { return endsAt >= 0 && Time.time < endsAt; } }
        public bool IsAlive() { return isPlaying; }
        public void Play(bool withChildren = true) { endsAt = Time.time + duration; }
        public void Stop(bool withChildren = true) { endsAt = -1; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        /// <summary>
        /// Mass, time step and mode are ignored in this stub: the force is added straight to
        /// velocity, unlike Unity, which divides by mass and, for ForceMode2D.Force, applies it
        /// over the physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += force; }
    }

    public enum ForceMode2D { Force, Impulse }

    public static class Physics2D { public static Vector2 gravity = new Vector2(0, -9.81f); }

    public class Collider : Behaviour { }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class BoxCollider2D : Collider2D { }

    public struct ContactPoint2D { public Vector2 point; public Vector2 normal; }

    // What the host hands to OnCollisionEnter2D when it delivers a contact.
    public class Collision2D
    {
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
        public Collider2D collider;
        public Rigidbody2D rigidbody { get { return collider.GetComponent<Rigidbody2D>(); } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }
    public enum LoadSceneMode { Single, Additive }

    // Loading a scene destroys every root object not kept with DontDestroyOnLoad at the end of the
    // frame, makes the scene active and raises sceneLoaded; the host builds its root objects.
    public static class SceneManager
    {
        internal const string Kept = "DontDestroyOnLoad";
        static string active = "";
        static string pending;
        static AsyncOperation operation;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string sceneName) { pending = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return operation = new AsyncOperation();
        }

        internal static void Reset() { active = ""; pending = null; sceneLoaded = null; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in Loop.Objects.ToArray())
                if (go.transform.parent == null && go.scene != Kept) Loop.DestroyNow(go);
            active = name;
            if (operation != null) { operation.progress = 1; operation.isDone = true; operation = null; }
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
