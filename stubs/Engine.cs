// Stand-in for the game engine's core (UnityEngine): objects, components, the frame loop,
// invokes, time, random numbers, saved settings and the log. It is not the engine: it holds only
// what the game's scripts call, plus the frame loop that the example and the tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            if (obj is Component c && c.gameObject != null)
            {
                c.gameObject.components.Remove(c);
                EngineLoop.invokes.RemoveAll(i => i.target == c);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, which also serves as its plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : class
        {
            return GetComponent(typeof(T)) as T;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public IEnumerable<Component> GetComponents()
        {
            return components.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Calls the named method of this script after time seconds of game time, then every
        /// repeatRate seconds, or once when repeatRate is 0.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo m = EngineLoop.Method(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            EngineLoop.invokes.Add(new EngineLoop.Invoke { target = this, method = m, due = EngineLoop.clock + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// The frame loop: the example and the tests call Frame; it starts and updates the scripts,
    /// runs due invokes and loads a requested scene at the end of the frame.
    /// </summary>
    public static class EngineLoop
    {
        internal class Invoke
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public double due;
            public float rate;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static double clock;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The script's own method of that name with no parameters, looked up once a type.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            return methods[(type, name)] = found;
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        public static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        static void Call(MonoBehaviour target, MethodInfo m)
        {
            Call(() => m.Invoke(target, null));
        }

        static bool Running(MonoBehaviour b)
        {
            return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        /// <summary>Calls Start, or Update, of each running script that has started or not yet.</summary>
        static void CallAll(string name, bool started)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.GetComponents())
                {
                    if (c is MonoBehaviour b && b.started == started && Running(b))
                    {
                        b.started = true;
                        MethodInfo m = Method(b.GetType(), name);
                        if (m != null) Call(b, m);
                    }
                }
            }
        }

        /// <summary>One frame of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            // Rounded so that fifty frames of 0.02 s make one second.
            clock = Math.Round(clock + Time.deltaTime, 6);
            CallAll("Start", false);
            CallAll("Update", true);
            while (true)
            {
                Invoke next = null;
                foreach (Invoke i in invokes)
                {
                    if (i.due <= clock && (next == null || i.due < next.due)) next = i;
                }
                if (next == null) break;
                if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
                Call(next.target, next.method);
            }
            if (SceneManagement.SceneManager.pending != null)
            {
                foreach (GameObject go in objects) go.destroyed = true;
                objects.Clear();
                invokes.Clear();
                SceneManagement.SceneManager.Build();
                CallAll("Start", false);
            }
        }

        /// <summary>Runs the game for the given seconds in frames of 1/50 s.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 50f);
            for (int i = 0; i < frames; i++) Frame(0.02f);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>An int from min to max, max left out.</summary>
        public static int Range(int min, int max)
        {
            if (min > max) { int t = min; min = max; max = t; }
            return min == max ? min : random.Next(min, max);
        }

        /// <summary>A float from min to max, both ends included.</summary>
        public static float Range(float min, float max)
        {
            if (min > max) { float t = min; min = max; max = t; }
            return min + (float)(random.Next(0, 1000001) / 1000000.0) * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    /// <summary>Saved settings, in memory and, when file is set, in that file.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                if (p[0] == "i") values[p[1]] = int.Parse(p[2]); else values[p[1]] = p[2];
            }
        }

        static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                lines.Add((kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value);
            }
            File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public enum SystemLanguage { English, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        /// <summary>The machine's language, from LC_ALL, LC_MESSAGES or LANG.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = null;
                foreach (string v in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
                {
                    lang = Environment.GetEnvironmentVariable(v);
                    if (!string.IsNullOrEmpty(lang)) break;
                }
                lang = (lang ?? "").ToLowerInvariant();
                if (lang.StartsWith("ru")) return SystemLanguage.Russian;
                if (lang.StartsWith("pt")) return SystemLanguage.Portuguese;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                if (lang.StartsWith("en")) return SystemLanguage.English;
                return SystemLanguage.Unknown;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }
}
