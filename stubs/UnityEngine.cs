// Stand-in for the Unity engine (UnityEngine), which can't run here. It is not Unity: it holds only
// the members that the game's scripts call, and Host does a frame the way the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Takes a Component only: a GameObject argument, which Unity accepts, fails the cast here.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((Component)target).gameObject.kept = true; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Matches the whole name only; Unity also resolves a path with '/' through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake is sent at once even on an inactive object, where Unity waits until it becomes
            // active; OnEnable is never sent.
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string method, object value = null)
        {
            // A message that no component handles passes silently, where Unity's SendMessage by
            // default logs an error.
            foreach (Component component in components.ToList())
                component.Send(method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        // Calls the script's method of that name, as the engine does; an exception is logged, as Unity does.
        internal void Send(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Plain fields: moving a parent does not move its children, unlike Unity's world position.
        /// </summary>
        public Vector3 position, eulerAngles;
        public Transform parent;
        public Transform FindChild(string name) { return GameObject.all.FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// Deactivating the object does not stop the routine here, as it does in Unity; only
        /// destroying the owner drops it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Host.Run(this, routine); }
        public void Invoke(string method, float time) { Host.At(Time.time + time, this, () => Send(method)); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
        public Color color = new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 0.5f };
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : Component
    {
        public string text;
        public int fontSize;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { Debug.Log("AudioSource.Play " + clip?.name); }
        public void Stop() { Debug.Log("AudioSource.Stop"); }
    }

    public struct Vector2 { public float x, y; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public struct Color { public float r, g, b, a; }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Screen { public static int width, height; }
    public static class Time { public static float time; }
    public static class Mathf { public static int CeilToInt(float f) { return (int)Math.Ceiling(f); } }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    // The device's saved settings, kept in memory; each change prints one line.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        static void Set(string key, object value) { prefs[key] = value; Debug.Log("PlayerPrefs " + key + " = " + value); }
    }

    public enum KeyCode { Escape }

    // The host sets the player's input for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static KeyCode? key;
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(KeyCode code) { return key == code; }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        internal static string next;
        public static void LoadLevel(string name) { next = name; }
        /// <summary>
        /// Same as LoadLevel: the switch comes whole at the end of this frame, not spread over
        /// several frames.
        /// </summary>
        public static void LoadLevelAsync(string name) { next = name; }
    }

    public class WWW
    {
        public string text, error;
        public WWW(string url)
        {
            // The whole download runs in the constructor and blocks, so a yield on it resumes on
            // the next frame; Unity's WWW downloads in the background.
            try { text = url.StartsWith("file://") ? File.ReadAllText(url.Substring(7)) : new HttpClient().GetStringAsync(url).Result; }
            catch (Exception e) { error = e.GetBaseException().Message; }
            Debug.Log("WWW " + url + ": " + (error ?? "loaded"));
        }
    }

    public class TextAsset : Object { public string text; }

    public static class Resources
    {
        // Loads a file of the output's Resources/ folder by its name without extension.
        public static Object Load(string path)
        {
            // A missing Resources folder throws here, where Unity's Load gives null; any file
            // found comes back as a TextAsset.
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    // Not Unity's API: the entry through which the host (example/, tests/) runs the engine.
    public static class Host
    {
        static List<Tuple<float, MonoBehaviour, Action>> timers = new List<Tuple<float, MonoBehaviour, Action>>();

        // Runs the action at that time, on a later frame than this one; dropped when its owner is destroyed.
        internal static void At(float time, MonoBehaviour owner, Action action) { timers.Add(Tuple.Create(time, owner, action)); }

        // A device's or service's answer: it comes half a second later, never inside the call.
        internal static void Later(Action action) { At(Time.time + 0.5f, null, action); }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                At(Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), owner, () => Run(owner, routine));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        public static void Frame(float seconds)
        {
            List<Tuple<float, MonoBehaviour, Action>> due = timers.ToList();
            Time.time += seconds;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            if (Input.mouseDown)
                foreach (GameObject g in GameObject.all.ToList())
                    if (g.activeInHierarchy && g.guiTexture && g.guiTexture.GetScreenRect().Contains(Input.mousePosition))
                        g.SendMessage("OnMouseDown");
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.destroyed))
                b.Send("Update");
            foreach (var timer in due.Where(t => t.Item1 <= Time.time))
            {
                timers.Remove(timer);
                if (timer.Item2 is null || !timer.Item2.destroyed)
                    timer.Item3();
            }
            Input.mouseDown = false;
            Input.key = null;
            if (Application.next != null)
            {
                Unload(false);
                Application.loadedLevelName = Application.next;
                Application.next = null;
                Debug.Log("Application.LoadLevel " + Application.loadedLevelName);
            }
        }

        static void Unload(bool kept)
        {
            foreach (GameObject g in GameObject.all.Where(g => kept || !g.kept).ToList())
            {
                g.SendMessage("OnDestroy");
                GameObject.all.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }

        // A fresh start of the app on a new device: no objects, no saved settings, no one signed in.
        public static void Reset()
        {
            Unload(true);
            timers.Clear();
            PlayerPrefs.prefs.Clear();
            Time.time = 0;
            Application.next = null;
            Prime31.PlayGameServices.signedIn = false;
            Prime31.GPGManager.authenticationSucceededEvent = null;
        }
    }
}
