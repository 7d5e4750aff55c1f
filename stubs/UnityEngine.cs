// Stand-in for the Unity engine: only the members the scripts in src/ call, and the host's
// frame loop and contacts (Host) that example/ uses to play the game. Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public enum KeyCode { R, Escape, Space, Mouse0 }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(); //keys held down
        public static HashSet<KeyCode> down = new HashSet<KeyCode>(); //keys pressed this frame
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f; //one fixed step for both loops
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        static string path = Path.Combine(Path.GetTempPath(), "climber");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            // This setter exists only in the stub; in Unity persistentDataPath is read-only.
            set { path = value; }
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }
        public static void FromJsonOverwrite(string json, object obj)
        {
            if (json != "") //an empty text leaves the object as it is
            {
                JsonConvert.PopulateObject(json, obj);
            }
        }
    }

    public class Object
    {
        /// <summary>
        /// The rotation argument is ignored, and each component is a shallow copy, so a field that
        /// refers to another component of the original still refers to that one; Unity sets the
        /// rotation and points such references at the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.components = source.components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.position = position;
            Object result = original is GameObject ? copy : copy.components[source.components.IndexOf((Component)(Object)original)];
            return (T)result;
        }
        /// <summary>
        /// Only GameObjects can be passed here, and with t of 0 the object leaves the scene at
        /// once; Unity also destroys single components and always delays destruction until after
        /// the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t == 0)
            {
                Host.objects.Remove((GameObject)obj); //at once
                ((GameObject)obj).destroyed = true;
            }
            else
            {
                Host.doomed.Add(((GameObject)obj, Host.time + t));
            }
        }
        // As in Unity, a destroyed object and its parts equal null.
        public static bool operator ==(Object a, Object b) { return Equals(Live(a), Live(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        static Object Live(Object o) { return ((o as Component)?.gameObject ?? o as GameObject)?.destroyed == true ? null : o; }
        /// <summary>
        /// Inactive objects are searched too, unlike Unity's FindObjectOfType, which skips them.
        /// </summary>
        public static T FindObjectOfType<T>() { return Host.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault(); }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        public List<Component> components = new List<Component>();
        public GameObject(string name = "")
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this); //new objects go into the running scene
        }
        public Transform transform { get { return GetComponent<Transform>(); } }
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal Component CopyTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        Vector3 p;
        public Vector3 position { get { return gameObject.destroyed ? throw new ObjectDisposedException(gameObject.name) : p; } set { p = value; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject; //the other object
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// The force is added straight to the velocity with no mass or time step, while Unity's
        /// default force mode changes the velocity by force divided by mass times the physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true after Play, since there is no clip to end, unlike Unity, where it
        /// goes false when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    // The host's part: the scenes by name, the frame loop and the contacts physics would report.
    public static class Host
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        internal static float time;

        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Behaviours().ForEach(b => Send(b, "FixedUpdate"));
            foreach (GameObject o in objects.Where(o => o.activeSelf && o.GetComponent<Rigidbody2D>() != null))
            {
                Vector2 v = o.GetComponent<Rigidbody2D>().velocity;
                o.transform.position += new Vector3(v.x, v.y, 0) * Time.deltaTime;
            }
            Behaviours().ForEach(b => Send(b, "Update"));
            Behaviours().ForEach(b => Send(b, "LateUpdate"));
            time += Time.deltaTime;
            doomed.Where(d => d.at <= time).ToList().ForEach(d => { Object.Destroy(d.obj); doomed.Remove(d); });
            Input.down.Clear();
            if (SceneManager.next != null) //a scene load takes effect at the end of the frame
            {
                objects.Clear();
                doomed.Clear();
                SceneManager.active = new Scene { name = SceneManager.next };
                SceneManager.next = null;
                scenes[SceneManager.active.name]();
            }
        }

        // Sends OnCollisionEnter2D (or OnCollisionExit2D) to both objects.
        public static void Collide(GameObject a, GameObject b, bool enter = true)
        {
            string message = enter ? "OnCollisionEnter2D" : "OnCollisionExit2D";
            Send(a, message, new Collision2D { gameObject = b });
            Send(b, message, new Collision2D { gameObject = a });
        }

        // Sends OnTriggerEnter2D with the other's Collider2D to both objects.
        public static void Trigger(GameObject a, GameObject b)
        {
            Send(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
            Send(b, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(GameObject obj, string message, object arg)
        {
            obj.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, arg));
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            //private methods are called by name, as Unity does
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene();
        internal static string next;
        public static void LoadScene(string name) { next = name; }
        public static Scene GetActiveScene() { return active; }
    }
}
