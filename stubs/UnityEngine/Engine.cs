// Stand-in for the Unity engine: the host's side. It holds the scene's objects and runs frames in
// Unity's order; the host (the example, the tests) builds a scene, calls Frame and delivers contacts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        internal static AsyncOperation loading;
        internal static bool running;
        internal static double time;
        static int frame;

        // The active scene's name: the host names the scene it builds; a finished load sets it.
        public static string scene;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool keep, done;
            public double until;
            public int frame;
        }

        // An empty scene, time at 0 and at scale 1, PlayerPrefs cleared, Random seeded anew.
        public static void Reset()
        {
            Clear();
            scene = null;
            loading = null;
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Random.numbers = new System.Random(0);
            SetScreen(1280, 720);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // One frame: objects built since the last one wake, then Start, FixedUpdate and the bodies
        // (not while time is at scale 0), Update, coroutines and Invoke, LateUpdate; what was
        // destroyed goes, and a scene load moves on.
        public static void Frame()
        {
            running = true;
            time += Time.deltaTime;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) go.Wake(false);
            StartAll();
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                foreach (GameObject go in objects.ToArray())
                {
                    Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                    if (body != null && body.live && go.activeInHierarchy) body.Step(Time.deltaTime);
                }
            }
            StartAll();
            Send("Update");
            foreach (Routine r in routines.ToArray())
                if (!r.done && frame >= r.frame && time >= r.until - 1e-4) Step(r);
            routines.RemoveAll(r => r.done);
            Send("LateUpdate");

            foreach (Object o in toDestroy.ToArray())
            {
                if (o is GameObject go) Remove(go);
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            toDestroy.Clear();
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = System.Math.Min(loading.progress + 0.3f, 0.9f);
                else
                {
                    // The scene is switched: the current one's objects are gone.
                    Clear();
                    scene = loading.scene;
                    loading.progress = 1;
                    loading.isDone = true;
                    loading = null;
                }
            }
            frame++;
            running = false;
        }

        static void StartAll()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.live && !m.started && m.activeAndEnabled)
                    {
                        m.started = true;
                        m.Send("Start", null);
                    }
        }

        static void Send(string message)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.started && m.activeAndEnabled) m.Send(message, null);
        }

        // A coroutine runs at once up to its first yield.
        internal static void Start(MonoBehaviour owner, IEnumerator body, bool keep)
        {
            var r = new Routine { owner = owner, body = body, keep = keep };
            Step(r);
            if (!r.done) routines.Add(r);
        }

        static void Step(Routine r)
        {
            try
            {
                // Stop may have ended it while it ran.
                if (!r.body.MoveNext()) r.done = true;
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine(r.owner.GetType().Name + ": " + e);
                r.done = true;
            }
            if (r.done) return;
            // WaitForSeconds counts scaled time; anything else waits one frame.
            if (r.body.Current is WaitForSeconds wait) r.until = time + wait.seconds;
            else r.frame = frame + 1;
        }

        // Deactivating an object stops its coroutines; destroying it also its Invokes.
        internal static void Stop(GameObject go, bool invokes)
        {
            foreach (Routine r in routines)
                if (r.owner.gameObject == go && (invokes || !r.keep)) r.done = true;
        }

        static void Remove(GameObject go)
        {
            foreach (GameObject g in go.Tree())
            {
                Stop(g, true);
                objects.Remove(g);
                Gone(g);
            }
            go.transform.parent = null;
        }

        // Unity's null from now on, for the object and its components.
        static void Gone(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        static void Clear()
        {
            foreach (GameObject go in objects) Gone(go);
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
        }
    }
}
