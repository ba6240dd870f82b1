// Stand-in for the Unity engine, which can't be had here: not the engine, only what the game's
// scripts call, holding its values, plus the frame step and the scene list that the host
// (example/) drives. What a player would see or hear outside the scene prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop, which no script calls: the host registers each scene with the code that
    /// builds it and steps the frames.
    /// </summary>
    public static class Engine
    {
        public const float FrameSeconds = 1 / 30f;
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static int LoadedScene;
        public static bool HasQuit;
        static float now;
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();

        internal static void After(float seconds, Action action)
        {
            timers.Add((now + seconds, action));
        }

        // Awake, then Start, once each before a behaviour's first Update; then what is due on
        // game time, which Time.timeScale slows or stops.
        public static void Frame()
        {
            foreach (var b in Running()) if (!b.awoken && Live(b)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in Running()) if (b.awoken && !b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Running()) if (b.started && Live(b)) Call(b, "Update");
            now += FrameSeconds * Time.timeScale;
            foreach (var timer in timers.Where(t => t.due <= now).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
        }

        static List<MonoBehaviour> Running()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Live(MonoBehaviour b)
        {
            return b != null && b.gameObject.activeInHierarchy;
        }

        // Calls a method by name, public or not, as the engine delivers its messages; an error
        // in a script prints its message and the game goes on.
        internal static void Call(Component target, string method, object argument = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            var parameters = m.GetParameters();
            try
            {
                m.Invoke(target, parameters.Length == 0 ? null : new[] { argument is IConvertible ? Convert.ChangeType(argument, parameters[0].ParameterType) : argument });
            }
            catch (Exception e)
            {
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        // Turns forward (z) to the direction: a turn about y after a tilt about x.
        public static Quaternion LookRotation(Vector3 forward)
        {
            double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
            return new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
                (float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // An active copy with copies of the original's components, at that position and rotation.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity keeps the original's active state and children in the copy; here the copy is
            // always active and childless.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(c.CopyTo(copy));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.After(t, () => Destroy(obj));
                return;
            }
            // Unity destroys at the end of the frame; here the object goes at once.
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Destroy(child.gameObject);
                Engine.Objects.Remove(g);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Unity calls OnEnable or OnDisable on a change; this only sets the flag.
            activeSelf = value;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs an added script's Awake at once on an active object; here it waits for
            // the next Frame.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method on each script of the object that has it: button clicks, animation
        // events and collisions reach the scripts this way.
        public void SendMessage(string methodName, object value = null)
        {
            // Unity logs an error when no script has the method; here nothing happens.
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool Gone => destroyed || gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.After(time, () => { if (this != null) Engine.Call(this, methodName); });
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class CanvasRenderer : Component
    {
        // Nothing is drawn here, so there is nothing to fade.
        public void SetAlpha(float alpha)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => state == name;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        // The state last played, which the host shows.
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        /// <summary>
        /// layerIndex is ignored, and SetBool and SetTrigger never move the state, unlike a Unity
        /// controller's transitions.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("sound " + gameObject.name);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string identifier => "com.example.game";
        public static int loadedLevel => Engine.LoadedScene;

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(Engine.Scenes[index].name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.HasQuit = true;
        }
    }

    // Saved in PlayerPrefs.txt in the working folder, a line key=value, so progress outlives a run.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys every object of the scene and builds the named one.
        public static void LoadScene(string sceneName)
        {
            // Unity finishes the load after the current frame; here the old scene goes and the new
            // one is built at once, mid-script.
            Console.WriteLine("scene " + sceneName);
            foreach (var o in Engine.Objects.ToList()) Object.Destroy(o);
            Engine.LoadedScene = Engine.Scenes.FindIndex(s => s.name == sceneName);
            Engine.Scenes[Engine.LoadedScene].build();
        }
    }
}

namespace UnityEngine.AI
{
    // Walks toward its destination on game time and halts at stoppingDistance from it.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed, stoppingDistance;
        Vector3? destination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
        }

        void Update()
        {
            if (destination == null) return;
            float left = Vector3.Distance(transform.position, destination.Value);
            float step = Math.Min(speed * Engine.FrameSeconds * Time.timeScale, left - stoppingDistance);
            if (step > 0) transform.position += (destination.Value - transform.position) * (step / left);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
    }
}
