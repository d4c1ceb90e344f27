// A plain stand-in for the Unity engine: the frame loop that the host drives, and the engine's
// static services (time, input, randomness, the log and PlayerPrefs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        static List<(Object obj, float at)> doomed = new List<(Object obj, float at)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float time;

        // One frame: Starts, the bodies' moves and FixedUpdate, the host's mouse events, Update, its
        // button events (as the UI's event system, after the scripts), then the destroys that are due;
        // a mouse press lasts this one frame.
        public static void Step(float dt, Action mouse = null, Action buttons = null)
        {
            Time.deltaTime = dt;
            time += dt;
            Run("Start", true);
            foreach(var body in Live<Rigidbody2D>()){
                body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
            }
            Run("FixedUpdate");
            mouse?.Invoke();
            Run("Update");
            buttons?.Invoke();
            foreach(var d in doomed.FindAll(d => d.at <= time)){
                doomed.Remove(d);
                Kill(d.obj);
            }
            Input.pressed = false;
        }

        // Empties the scene before a fresh load; PlayerPrefs are read again from their file.
        public static void Clear()
        {
            scene.Clear();
            doomed.Clear();
            time = 0;
            Input.pressed = false;
            PlayerPrefs.values = null;
        }

        // Takes an object and its children out of the scene: a prefab is never found or updated.
        public static void Prefab(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach(var child in prefab.transform.children){
                Prefab(child.gameObject);
            }
        }

        internal static T[] Live<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        static void Run(string method, bool start = false)
        {
            foreach(var b in Live<MonoBehaviour>()){
                if(b.started == start || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, method);
            }
        }

        internal static void Call(Component c, string method, object value = null)
        {
            var key = (c.GetType(), method);
            if(!methods.TryGetValue(key, out var m)){
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try{
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch(TargetInvocationException e){
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Doom(Object obj, float t)
        {
            if(obj is not null) doomed.Add((obj, time + t));
        }

        static void Kill(Object obj)
        {
            if(obj is not GameObject g) return;
            g.destroyed = true;
            scene.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
            foreach(var child in g.transform.children.ToArray()){
                Kill(child.gameObject);
            }
            g.transform.p?.children.Remove(g.transform);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        // Set by the host, in screen pixels, for the frame of a press.
        public static Vector3 mousePosition;
        public static bool pressed;

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int RandomRange(int min, int max) => Range(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept as KEY=VALUE lines in a plain file, so a second launch reads what the first saved.
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }
}
