// Stand-in for the Unity engine, which cannot run outside the editor or a device: only the members that
// src/, the example and the tests call, with Unity's meaning. Engine.Frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        /// <summary>
        /// Gives true for any non-null object, unlike Unity, whose bool conversion also gives false
        /// for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object {
        public static List<GameObject> All = new List<GameObject>(); // the current scene
        public string name, tag;
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool active { get; set; } = true;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public void SetActiveRecursively(bool value) {
            active = value;
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(value);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A method name that no component has does nothing here, unlike Unity's SendMessage, which
        /// by default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (var c in components.ToList()) Call(c, methodName, value);
        }

        // Calls a script's method by name, public or private, as the engine does; what it throws is
        // printed as one line, as the engine's console would.
        internal static void Call(Component c, string methodName, object value = null) {
            var m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            try {
                m?.Invoke(m.IsStatic ? null : c, m.GetParameters().Length == 1 ? new[] { value } : null);
            } catch (TargetInvocationException e) {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    }

    public struct Vector3 {
        public float x, y, z;
    }

    public class Transform : Component, IEnumerable {
        Transform mParent;
        List<Transform> mChildren = new List<Transform>();
        public Vector3 position;
        public Transform parent {
            get => mParent;
            // Setting null throws here, unlike Unity, which makes the object a root. The old
            // parent also keeps this child in its list, which Unity does not.
            set { mParent = value; value.mChildren.Add(this); }
        }
        public IEnumerator GetEnumerator() => mChildren.GetEnumerator();
    }

    public class MonoBehaviour : Component {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public enum KeyCode { Escape = 27 }

    public static class Input {
        public static bool multiTouchEnabled;
        internal static KeyCode[] keysDown = { };
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        /// <summary>
        /// Nothing is written here, so values last only for the process, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time {
        public static float timeScale = 1;
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public static class Application {
        public static bool isEditor, hasQuit;
        public static string loadedLevelName;
        public static Action<string> buildScene; // set by the example, which builds each scene in code

        public static void Quit() => hasQuit = true;

        /// <summary>
        /// The scene is replaced at once, before this returns, unlike Unity, which loads it in the
        /// background over later frames.
        /// </summary>
        public static void LoadLevelAsync(string name) {
            GameObject.All.Clear();
            Engine.invokes.Clear();
            loadedLevelName = name;
            buildScene(name);
        }
    }

    // The engine's frame: Start on the scripts not yet started, Update on those whose objects were
    // active when it began, then game time (scaled by Time.timeScale), tweens and due Invokes, and Start
    // on what these activated or loaded.
    public static class Engine {
        public static double time;
        internal static List<(MonoBehaviour script, string method, double due)> invokes = new();

        static List<MonoBehaviour> Scripts() => GameObject.All.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void StartScripts() {
            foreach (var s in Scripts().Where(s => !s.started)) {
                s.started = true;
                GameObject.Call(s, "Start");
            }
        }

        public static void Frame(float seconds, params KeyCode[] keys) {
            Input.keysDown = keys;
            var scripts = Scripts();
            StartScripts();
            foreach (var s in scripts) GameObject.Call(s, "Update");
            Input.keysDown = new KeyCode[0];
            time += seconds * Time.timeScale;
            iTween.Advance(seconds * Time.timeScale);
            foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToList()) {
                invokes.Remove(i);
                GameObject.Call(i.script, i.method);
            }
            StartScripts();
        }
    }
}
