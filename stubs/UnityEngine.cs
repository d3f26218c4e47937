// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only what the game and its host call.
// No renderer, device or physics engine: the scene is a list of GameObjects, a frame runs Start, Update and
// the coroutines on simulated time, and sounds and Game Center calls write a line to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Unlike Unity, this stub copies no children, ignores the rotation and calls no Awake on
        /// the cloned components. The components are copied with a shallow MemberwiseClone, so any
        /// reference-type fields are shared with the original's components.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.position = position;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components) {
                copy.Attach((Component)c.MemberwiseClone());
            }
            return copy as T;
        }

        /// <summary>
        /// Unity destroys at the end of the frame and takes the children with it. This stub removes
        /// only the object itself, at once, and a Component passed in throws an
        /// InvalidCastException.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject g = (GameObject)obj;
            g.transform.SetParent(null);
            EngineHost.scene.Remove(g);
            g.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() {
            return EngineHost.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            EngineHost.scene.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        //Awake runs as the component is added
        public T AddComponent<T>() where T : Component, new() {
            // Awake is called here even when the object is inactive, whereas Unity defers it until
            // the object is activated.
            T c = new T();
            Attach(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        internal void Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// A component with no such method is silently skipped here, whereas Unity by default logs
        /// an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                b.Call(methodName, value);
            }
        }

        //active objects only; "a/b" is a path
        public static GameObject Find(string name) {
            string[] path = name.Split('/');
            return EngineHost.scene.FirstOrDefault(g => g.activeInHierarchy && g.isAt(path, path.Length - 1));
        }

        private bool isAt(string[] path, int i) {
            return name == path[i] && (i == 0 || transform.parent != null && transform.parent.gameObject.isAt(path, i - 1));
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        internal Transform parent;
        private List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) {
            return children[index];
        }

        //the first direct child, in sibling order, of that name
        public Transform Find(string n) {
            return children.Find(c => c.gameObject.name == n);
        }

        public void SetParent(Transform p) {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        //runs to its first yield at once
        public void StartCoroutine(IEnumerator routine) {
            EngineHost.Run(this, routine);
        }

        //Start, Update and messages are called by name, private ones too
        internal void Call(string method, params object[] args) {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Camera : Behaviour {
        public static Camera main {
            get { return EngineHost.scene.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>(); }
        }

        //a plain camera: a screen point is the same world x, y, cast along +z from the camera
        public Ray ScreenPointToRay(Vector3 pos) {
            return new Ray { origin = new Vector3(pos.x, pos.y, transform.position.z) };
        }
    }

    public struct Ray {
        public Vector3 origin;
    }

    public struct RaycastHit {
        public Collider collider;

        public Transform transform { get { return collider?.transform; } }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics {
        //the nearest active box on the masked layers that the ray along +z goes through
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            float nearest = 0;
            foreach (GameObject g in EngineHost.scene) {
                BoxCollider box = g.GetComponent<BoxCollider>();
                Vector3 p = g.transform.position;
                Vector3 s = g.transform.localScale;
                float distance = p.z - ray.origin.z;
                if (box != null && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0
                    && distance >= 0 && (hitInfo.collider == null ? distance <= maxDistance : distance < nearest)
                    && Math.Abs(ray.origin.x - p.x) <= box.size.x / 2 * s.x && Math.Abs(ray.origin.y - p.y) <= box.size.y / 2 * s.y) {
                    nearest = distance;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public Vector2 normalized {
            get {
                float length = (float)Math.Sqrt(x * x + y * y);
                return length > 0 ? new Vector2(x / length, y / length) : this;
            }
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion {
        public static Quaternion identity;
    }

    public static class Random {
        private static System.Random random = new System.Random();

        //the maximum is left out
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }
    }

    public static class Mathf {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) {
            return (float)Math.Atan2(y, x);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class LayerMask {
        //the project's layers: 8 is the game's Cube layer
        private static string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Cube" };

        public static int NameToLayer(string layerName) {
            return Array.IndexOf(layers, layerName);
        }
    }

    public static class Input {
        internal static bool pressed, down;

        public static Vector3 mousePosition { get; internal set; }

        //true in the one frame after the host's press
        public static bool GetMouseButtonDown(int button) {
            return button == 0 && down;
        }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame advances a fixed 0.01 seconds, unlike Unity, where deltaTime is the measured
        /// frame time.
        /// </summary>
        public static float deltaTime { get { return 0.01f; } }
    }

    //kept in PlayerPrefs.json in the working directory, written at each change
    public static class PlayerPrefs {
        private const string file = "PlayerPrefs.json";
        private static Dictionary<string, string> prefs = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") {
            return prefs.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) {
            prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value) {
            SetString(key, value.ToString());
        }

        public static void DeleteAll() {
            prefs.Clear();
            File.Delete(file);
        }
    }

    //no speaker here: a sound played is a line on the console
    public class AudioSource : Behaviour {
        public void Play() {
            Console.WriteLine("[sound] " + gameObject.name);
        }
    }

    //no Game Center here: every report fails
    public static class Social {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Console.WriteLine("[Social] no Game Center: achievement " + achievementID + " not reported");
            callback?.Invoke(false);
        }
    }

    //What Unity itself does for the host: the scene, the frames and the mouse.
    public static class EngineHost {
        internal static List<GameObject> scene = new List<GameObject>();
        private static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void NewScene() {
            foreach (GameObject g in scene) {
                g.destroyed = true;
            }
            scene.Clear();
            routines.Clear();
            Input.pressed = false;
        }

        public static void Press(Vector3 screenPoint) {
            Input.mousePosition = screenPoint;
            Input.pressed = true;
        }

        //one frame; true while a coroutine (a tween too) still runs
        public static bool Frame() {
            Input.down = Input.pressed;
            Input.pressed = false;
            Time.time += Time.deltaTime;
            foreach (GameObject g in scene.ToList()) {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
                    if (!g || !g.activeInHierarchy) { continue; }
                    if (!b.started) {
                        b.started = true;
                        b.Call("Start");
                    }
                    b.Call("Update");
                }
            }
            foreach (var r in routines.ToList()) {
                // A routine whose owner is only deactivated keeps running here, whereas Unity
                // stops a GameObject's coroutines when it is deactivated.
                if (!r.owner.gameObject || Time.time > r.resumeAt) {
                    routines.Remove(r);
                    if (r.owner.gameObject) { Run(r.owner, r.routine); }
                }
            }
            return routines.Count > 0;
        }

        /// <summary>
        /// Unlike Unity, a yielded IEnumerator or Coroutine is not run and waited for: any yielded
        /// value but WaitForSeconds resumes the routine on the next frame.
        /// </summary>
        internal static void Run(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext()) {
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }
}
