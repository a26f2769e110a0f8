// Stand-in for the Unity engine (not Unity itself): the player loop. The host program hands it a
// builder for the levels and drives it frame by frame, feeding input and reading what was drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 1f / 60;
        /// <summary>Where level loads, log lines, opened addresses, sounds and the quit are printed.</summary>
        public static TextWriter Out = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static List<Drawn> drawing = new List<Drawn>();
        internal static Vector2? click;
        internal static int? levelToLoad;
        internal static bool loading, quit;
        private static Action<int> build;
        private static int frame;
        private static readonly List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        public static bool Quit => quit;
        /// <summary>What the last frame drew, in order.</summary>
        public static IReadOnlyList<Drawn> LastFrame => drawing;
        /// <summary>The level's active objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        /// <summary>Starts a run afresh at level 0; levelBuilder makes a level's objects.</summary>
        public static void Start(Action<int> levelBuilder)
        {
            build = levelBuilder;
            quit = false;
            frame = 0;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.acceleration = Vector3.zero;
            Input.horizontal = 0;
            Input.fingers.Clear();
            click = null;
            Random.generator = new System.Random(0);
            LeanTween.Reset();
            PlayerPrefs.Load();
            Load(0);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quit; i++) Frame();
        }

        /// <summary>A click at a point measured from the top-left, as the GUI measures.</summary>
        public static void Click(Vector2 point) => click = point;
        public static void Axis(float horizontal) => Input.horizontal = horizontal;
        /// <summary>A finger down at a point measured from the bottom-left, as touches are.</summary>
        public static void Touch(Vector2 position) => Input.fingers.Add(new Touch { position = position, phase = TouchPhase.Began });

        public static void Release()
        {
            for (int i = 0; i < Input.fingers.Count; i++) Input.fingers[i] = new Touch { position = Input.fingers[i].position, phase = TouchPhase.Ended };
        }

        /// <summary>Removes an object and its children from the level, as a prefab stands outside it.</summary>
        public static GameObject Prefab(GameObject original)
        {
            objects.RemoveAll(original.Tree().ToHashSet().Contains);
            return original;
        }

        private static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Physics.Step(Time.deltaTime);
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => s.awoken && !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Call(script, "Start");
            }
            Each(scripts, "Update");
            foreach (Routine routine in routines.ToList())
                if (!routine.owner.gameObject.activeInHierarchy || routine.frame < frame && Time.time >= routine.until && !Advance(routine))
                    routines.Remove(routine);
            LeanTween.update();
            Each(scripts, "LateUpdate");
            drawing = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<GUITexture>())
                .Select(t => new Drawn { kind = "texture", name = t.name, rect = t.pixelInset }).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => s.started && s.gameObject.activeInHierarchy))
            {
                GUI.Begin();
                Call(script, "OnGUI");
            }
            click = null;
            Input.fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
            for (int i = 0; i < Input.fingers.Count; i++) Input.fingers[i] = new Touch { position = Input.fingers[i].position, phase = TouchPhase.Stationary };
            if (levelToLoad is int level) Load(level);
        }

        private static void Each(List<MonoBehaviour> scripts, string method)
        {
            foreach (MonoBehaviour script in scripts)
                if (script.started && script.gameObject.activeInHierarchy) Call(script, method);
        }

        /// <summary>Drops the level's objects and has the builder make the new ones, which then wake.</summary>
        private static void Load(int level)
        {
            levelToLoad = null;
            objects.Clear();
            routines.Clear();
            Physics.Reset();
            Print("level " + level);
            loading = true;
            build(level);
            loading = false;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Wake(root);
        }

        internal static void Wake(GameObject root)
        {
            foreach (GameObject o in root.Tree().ToList())
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                    if (o.activeInHierarchy) Wake(script);
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            if (script.gameObject.activeInHierarchy) Call(script, "OnEnable");
        }

        /// <summary>Calls a script's method by name, public or private, if it has one.</summary>
        internal static object Call(MonoBehaviour script, string method, object argument = null)
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        /// <summary>Runs to the first yield now; null and WWW wait a frame, WaitForSeconds game time.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            routine.frame = frame;
            routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static void Print(string line) => Out.WriteLine(line);
    }
}
