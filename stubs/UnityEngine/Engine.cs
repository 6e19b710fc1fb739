// A stand-in for the Unity engine, not the engine: the host's part that the scripts need, in plain code.
// It keeps the objects of the world, runs the frames, loads the registered scenes and prints the output lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> Output = Console.WriteLine;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly HashSet<Object> doomed = new HashSet<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string nextScene;
        static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> born;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
            public int frame;
        }

        public static void Print(string line) => Output(line);

        // Empties the world, as a new run of the program would find it.
        public static void Reset()
        {
            objects.Clear(); kept.Clear(); doomed.Clear(); invokes.Clear(); starts.Clear(); routines.Clear(); Scenes.Clear();
            Physics2D.touching.Clear(); Input.touches.Clear(); Input.keysUp.Clear();
            nextScene = null; quit = false; frame = 0;
            Time.now = 0; Time.timeScale = 1; AudioListener.volume = 1; PlayerPrefs.values = null;
        }

        // Destroys every object not kept, builds the scene, then wakes what it built.
        public static void Load(string scene)
        {
            Print("scene " + scene);
            foreach (var o in objects.Where(o => !kept.Contains(o))) o.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            born = new List<Component>();
            Scenes[scene]();
            var built = born;
            born = null;
            foreach (var c in built.Where(c => !c.gameObject.prefab)) Wake(c);
        }

        // Takes a template out of the world: it never runs and serves Instantiate.
        public static GameObject Prefab(GameObject template)
        {
            template.prefab = true;
            objects.Remove(template);
            return template;
        }

        public static void Frame()
        {
            frame++;
            // Every frame is a fixed 0.02 s times timeScale, and FixedUpdate runs once per frame,
            // while Unity varies frame time and may run FixedUpdate zero or several times in one
            // frame.
            Time.now += 0.02 * Time.timeScale;
            Input.Next();
            var starting = starts.ToArray();
            starts.Clear();
            foreach (var mb in starting.Where(mb => mb))
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            foreach (var i in invokes.ToArray())
                if (!i.owner) invokes.Remove(i);
                else if (Time.time >= i.due && invokes.Remove(i)) Call(i.owner, i.method);
            foreach (var r in routines.ToArray())
                if (!r.owner) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.due) Step(r);
            foreach (var a in Live<Animator>()) a.Step();
            foreach (var o in doomed)
            {
                o.destroyed = true;
                if (o is GameObject g && objects.Remove(g)) kept.Remove(g);
            }
            doomed.Clear();
            if (nextScene != null)
            {
                var scene = nextScene;
                nextScene = null;
                Load(scene);
            }
        }

        internal static List<T> Live<T>() => objects.ToArray().SelectMany(o => o.components.OfType<T>()).ToList();

        static void Each(string method)
        {
            // The enabled flag is not checked, so a disabled script still gets its messages; Unity
            // skips Update and FixedUpdate for disabled behaviours.
            foreach (var mb in Live<MonoBehaviour>()) Call(mb, method);
        }

        internal static void Added(Component c)
        {
            if (born != null) born.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Call(mb, "Awake");
                starts.Add(mb);
            }
            if (c is AudioSource source && source.playOnAwake && source.clip) source.Play();
        }

        // Calls a script's message by name, as the engine does; a fault is printed and the frame goes on.
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Print("error: " + e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            try
            {
                if (r.body.MoveNext())
                {
                    r.frame = frame;
                    // Any yielded value other than WaitForSeconds resumes on the next frame; Unity
                    // resumes WaitForEndOfFrame later in the same frame.
                    r.due = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Print("error: " + e);
            }
            routines.Remove(r);
        }

        // A live copy of a template whose references to the template's own parts point at the copy's.
        internal static GameObject Copy(GameObject template)
        {
            var copy = new GameObject(template.name + "(Clone)") { tag = template.tag, layer = template.layer };
            copy.components.Clear();
            var map = new Dictionary<Object, Object> { [template] = copy };
            foreach (var c in template.components)
            {
                var own = c.Clone();
                map[c] = own;
                copy.Attach(own);
            }
            foreach (var c in copy.components)
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mine)) f.SetValue(c, mine);
            foreach (var c in copy.components.ToArray()) Wake(c);
            return copy;
        }
    }
}
