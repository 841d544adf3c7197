// Stand-in for the Unity engine (namespace UnityEngine), which cannot run here: scene objects, their
// life cycle, scaled time, PlayerPrefs and the other members the game's scripts call, and no more.
// Engine is not a Unity class: it is what the example drives to play the engine's part (load the
// scenes it builds, run frames, press keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object (of a scene that was unloaded) tests false, as in Unity.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // Sees only objects active in the hierarchy; a disabled script on an active object is found.
        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Private methods too; comes due on scaled time. A missing method is reported when it comes due.
        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () =>
        {
            if (!Engine.Call(this, methodName)) Debug.LogError(GetType().Name + "." + methodName + " could not be invoked");
        });

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Turns the position by angle degrees about the axis through point (Rodrigues' rotation).
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 k = axis * (1 / axis.magnitude), v = position - point;
            float cos = (float)Math.Cos(angle * Math.PI / 180), sin = (float)Math.Sin(angle * Math.PI / 180);
            position = point + v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public static class Time
    {
        public static float timeScale = 1;
        // Scaled seconds since the start; a frame is 0.02 s of real time.
        public static float time;
        public static float deltaTime => 0.02f * timeScale;
    }

    // Kept in PlayerPrefs.txt in the working folder, a "key<TAB>value" line each.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        public static Dictionary<string, string> all => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            all.TryGetValue(key, out var value) && int.TryParse(value, out int number) ? number : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            all[key] = value;
            File.WriteAllLines(path, all.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static void DeleteAll()
        {
            all.Clear();
            File.Delete(path);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel => Engine.scenes.IndexOf(Engine.scene);
        // Takes effect when the current handler or frame ends.
        public static void LoadLevel(string name) => Engine.pending = name;
        public static void LoadLevel(int index) => Engine.pending = Engine.scenes[index];
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => FindObjectOfType<Camera>();
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Collider : Component { }

    public class Rigidbody : Component { }

    public class MeshRenderer : Behaviour { }

    public class Texture : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Not a Unity class: the engine's part that the example drives.</summary>
    public static class Engine
    {
        // Scene names in build order, and what builds a scene's objects by name.
        public static List<string> scenes = new List<string>();
        public static Action<string> build;
        public static string scene, pending;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<(float at, MonoBehaviour owner, Action action)> due = new List<(float, MonoBehaviour, Action)>();
        static bool loading;

        public static IEnumerable<GameObject> roots => objects.Where(o => o.transform.parent == null);

        // The key goes down for the next frame.
        public static void PressKey(KeyCode key) => keys.Add(key);

        // Loads the scene LoadLevel asked for, if any: the old scene's objects are gone, and all the new
        // one's exist before any Awake runs. Static fields and Time.timeScale stay.
        public static bool LoadPending()
        {
            if (pending == null) return false;
            foreach (var o in objects)
            {
                o.destroyed = true;
                foreach (var component in o.components) component.destroyed = true;
            }
            objects.Clear();
            due.Clear();
            scene = pending;
            pending = null;
            loading = true;
            build(scene);
            loading = false;
            foreach (var root in roots.ToList()) if (root.activeSelf) Activate(root);
            return true;
        }

        // Awake (once) and OnEnable when an object becomes active in the hierarchy, then its children.
        internal static void Activate(GameObject o)
        {
            if (loading) return;
            foreach (var script in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
                if (script.enabled) Call(script, "OnEnable");
            }
            for (int i = 0; i < o.transform.childCount; i++)
                if (o.transform.GetChild(i).gameObject.activeSelf) Activate(o.transform.GetChild(i).gameObject);
        }

        // One frame: Start where it is due, FixedUpdate while time runs, Update, then what Invoke and
        // coroutines have come due; a scene that LoadLevel asked for is loaded at its end.
        public static bool Frame()
        {
            var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(Runs)) if (!s.started) { s.started = true; Call(s, "Start"); }
            if (Time.timeScale > 0) foreach (var s in scripts.Where(s => Runs(s) && s.started)) Call(s, "FixedUpdate");
            foreach (var s in scripts.Where(s => Runs(s) && s.started)) Call(s, "Update");
            keys.Clear();
            Time.time += Time.deltaTime;
            foreach (var d in due.Where(d => d.at <= Time.time).ToList())
            {
                due.Remove(d);
                if (d.owner) d.action();
            }
            return LoadPending();
        }

        static bool Runs(MonoBehaviour s) => s.enabled && !s.destroyed && s.gameObject.activeInHierarchy;

        internal static void Schedule(MonoBehaviour owner, float delay, Action action) => due.Add((Time.time + delay, owner, action));

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
        }

        // Calls a script's method by name, public or private, if it has one. An exception is printed,
        // as Unity's console would, and the game goes on.
        public static bool Call(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(script, m.GetParameters().Length == 0 ? null : args); }
            catch (Exception e) { Console.WriteLine(e.InnerException ?? e); }
            return true;
        }
    }
}
