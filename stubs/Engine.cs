// Stand-in for Unity's player loop, scene loading, Time, Random, Screen and Application. Not the
// engine: the host registers the scenes it builds in code and calls Frame for each 1/60 s frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances exactly this step times timeScale, unlike Unity, where deltaTime is
        /// the real time the frame took.
        /// </summary>
        public const float STEP = 1f / 60;
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Action> later = new List<Action>();
        internal static bool building;
        internal static int loaded, pending = -1, frame;

        // Clears everything, resets the clocks and loads scene 0.
        public static void Start()
        {
            foreach (GameObject g in roots.ToList()) Object.DestroyImmediate(g);
            doomed.Clear(); invokes.Clear(); routines.Clear(); later.Clear();
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            pending = -1;
            Load(0);
        }

        // A prefab lies outside the scene: it gets no messages and is found by no search.
        public static void Prefab(GameObject go) => roots.Remove(go);

        public static void Frame()
        {
            frame++;
            Time.deltaTime = STEP * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += STEP;
            foreach (Action a in later.ToList()) { later.Remove(a); a(); }
            List<MonoBehaviour> all = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all)
                if (b && b.enabled && !b.started) { b.started = true; b.Send("Start"); }
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.Send(i.method);
            }
            Resume(false);
            // Start, LateUpdate and OnGUI are sent but never Update, unlike Unity, which calls
            // Update on every enabled behaviour each frame.
            foreach (MonoBehaviour b in all) if (b && b.enabled) b.Send("LateUpdate");
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in all) if (b && b.enabled) b.Send("OnGUI");
            Resume(true);
            foreach (Object o in doomed.ToList()) Object.DestroyImmediate(o);
            doomed.Clear();
            if (pending >= 0) Load(pending);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToList())
            {
                object wait = c.routine.Current;
                bool ready = wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && (wait is WaitForSecondsRealtime w ? Time.unscaledTime >= w.until : c.frame < frame);
                if (!ready) continue;
                routines.Remove(c);
                Step(c);
            }
        }

        // Runs a coroutine to its next yield; one whose owner is destroyed stops.
        internal static void Step(Coroutine c)
        {
            // A coroutine here keeps running when its object is deactivated; Unity stops it then.
            if (!c.owner || !c.routine.MoveNext()) return;
            c.frame = frame;
            routines.Add(c);
        }

        // Destroys all but the objects kept across loads, builds the scene, then wakes it.
        static void Load(int index)
        {
            pending = -1;
            foreach (GameObject g in roots.Where(g => !g.keep).ToList()) Object.DestroyImmediate(g);
            loaded = index;
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject g in roots.ToList()) Wake(g);
        }

        internal static void Wake(GameObject go)
        {
            Transform top = go.transform;
            while (top.parent) top = top.parent;
            if (!go.activeInHierarchy || !roots.Contains(top.gameObject)) return;
            var list = new List<GameObject>();
            Walk(go, list);
            foreach (MonoBehaviour b in list.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
        }

        internal static List<GameObject> Live()
        {
            var list = new List<GameObject>();
            foreach (GameObject g in roots.ToList()) Walk(g, list);
            return list;
        }

        static void Walk(GameObject g, List<GameObject> list)
        {
            if (!g.activeSelf) return;
            list.Add(g);
            foreach (Transform t in g.transform.children) Walk(t.gameObject, list);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float value => (float)random.NextDouble();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which reports the actual window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loaded;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.SceneManagement
{
    // The load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int index) => Engine.pending = index;
        public static void LoadScene(string name) => LoadScene(Engine.scenes.FindIndex(s => s.name == name));
    }
}
