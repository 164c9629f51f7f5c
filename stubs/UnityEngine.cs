// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement):
// only the members that the game's scripts and the host call. Engine is not Unity's: it is the host's hook to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Pending { public MonoBehaviour owner; public IEnumerator routine; public bool invoke; public double due; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> pending = new List<Pending>();
        internal static double time, realTime;

        public static void Reset()
        {
            objects.Clear();
            pending.Clear();
            time = realTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.prefs.Clear();
            QualitySettings.level = 0;
            Input.held.Clear();
            SceneManagement.SceneManager.loaded = null;
        }

        // Awake and OnEnable of what is new, Start, Update, then time moves and due coroutines and invokes run.
        public static void Frame(float dt)
        {
            foreach (var b in Behaviours()) if (!b.awoken) b.Enable();
            foreach (var b in Behaviours()) if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in Behaviours()) if (b.started) b.Call("Update");
            time += dt * Time.timeScale;
            realTime += dt;
            foreach (var p in pending.ToArray())
                if (p.due <= time + 1e-4 && pending.Remove(p)) Resume(p.owner, p.routine, p.invoke);
            Input.down.Clear();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine, bool invoke = false)
        {
            if (routine.MoveNext())
                pending.Add(new Pending { owner = owner, routine = routine, invoke = invoke, due = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0) });
        }

        internal static void Stop(Func<MonoBehaviour, IEnumerator, bool, bool> match) =>
            pending.RemoveAll(p => match(p.owner, p.routine, p.invoke));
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
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable in this stub, unlike Unity, which calls OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Enable();
        }

        internal void Enable()
        {
            if (!activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>()) b.Enable();
            foreach (var child in transform.children) child.gameObject.Enable();
        }

        // the engine calls Awake when the scene's first frame runs, not here
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too in this stub, unlike Unity, whose default search
        /// skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            foreach (var c in components) copy.components.Add(c.CopyTo(copy));
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field here that does not follow the parent, unlike Unity, where a child's world
        /// position moves with its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);

        internal void Enable()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            Call("OnEnable");
        }

        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = c.started = false;
            return c;
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = original.Copy(null);
            copy.Enable();
            return copy;
        }

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.Stop((o, r, i) => r == routine);

        public void Invoke(string method, float delay) => Engine.Resume(this, Delay(method, delay), true);

        IEnumerator Delay(string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            Call(method);
        }

        public void CancelInvoke() => Engine.Stop((o, r, i) => o == this && i);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// max itself is never returned here, unlike Unity's float Range, which can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) => prefs.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // the host's hook: a key goes down or up
        public static void Set(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size in this stub, unlike Unity, where it is the real screen or window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public class AudioClip
    {
        public readonly string name;
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double start;

        public bool isPlaying => playing && (loop || Engine.realTime < start + clip.length);

        public void Play()
        {
            playing = true;
            start = Engine.realTime;
            Console.WriteLine($"sound: {clip.name}");
        }

        // a source that isn't playing has nothing to stop
        public void Stop()
        {
            if (isPlaying) Console.WriteLine($"sound stopped: {clip.name}");
            playing = false;
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip.name}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the scene asked for last; Home and Weapon are not in this repository
        public static string loaded;

        /// <summary>
        /// Only records and prints the name in this stub, unlike Unity, which replaces the current
        /// scene; here the level keeps running.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            loaded = sceneName;
            Console.WriteLine($"scene loaded: {sceneName}");
        }
    }
}
