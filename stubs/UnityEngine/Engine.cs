// Stand-in for the Unity player loop, which Unity itself runs and this project has to: the host
// registers a builder for each scene and drives frames. Awake runs when a component first becomes
// active in the hierarchy (after the whole scene is built on load), Start once before its first
// Update, then Update, Invoke and coroutines each frame in scaled time; Destroy and scene loads
// take effect at the end of the frame. A script's exception is printed and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> routines = new List<Pending>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static string activeScene = "";
        internal static string pendingScene;

        /// <summary>Every object of the loaded scene, active or not, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        /// <summary>A new run: no scene, no saved prefs, time at its start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            toDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            pendingScene = null;
            activeScene = "";
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.clock = 0;
            PlayerPrefs.DeleteAll();
            Application.quitting = false;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.clock += Time.deltaTime;
            RunStarts();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.started && b.enabled && !b.destroyed && go.activeInHierarchy)
                        Call(b, "Update", null);
            invokes.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Pending p in invokes.ToArray())
            {
                if (p.owner.destroyed)
                    invokes.Remove(p);
                else if (Time.clock >= p.due - 1e-6)
                {
                    invokes.Remove(p);
                    Call(p.owner, p.method, null);
                }
            }
            foreach (Pending p in routines.ToArray())
            {
                if (p.owner.destroyed || !p.owner.gameObject.activeInHierarchy)
                    routines.Remove(p);
                else if (Time.clock >= p.due - 1e-6)
                {
                    routines.Remove(p);
                    Step(p);
                }
            }
            EndOfFrame();
        }

        /// <summary>Start for each awake, active, enabled behaviour that has not started yet.</summary>
        public static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (GameObject go in objects.ToArray())
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken && !b.started && b.enabled && !b.destroyed && go.activeInHierarchy)
                        {
                            b.started = again = true;
                            Call(b, "Start", null);
                        }
            }
        }

        public static void EndOfFrame()
        {
            foreach (Object o in toDestroy.ToArray())
            {
                if (o is GameObject go)
                    DestroyNow(go);
                else if (o is Component c && !c.destroyed)
                {
                    c.gameObject.components.Remove(c);
                    Kill(c);
                }
            }
            toDestroy.Clear();
            if (pendingScene == null)
                return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            invokes.Clear();
            routines.Clear();
            if (!builders.ContainsKey(scene))
            {
                Console.WriteLine("Scene '" + scene + "' couldn't be loaded: no builder registered");
                return;
            }
            activeScene = scene;
            building = true;
            builders[scene]();
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    Awaken(go);
        }

        internal static void Awaken(GameObject go)
        {
            if (building || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            for (int i = 0; i < go.transform.childCount; i++)
                if (go.transform.GetChild(i).gameObject.activeSelf)
                    Awaken(go.transform.GetChild(i).gameObject);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            while (go.transform.childCount > 0)
                DestroyNow(go.transform.GetChild(0).gameObject);
            go.transform.parent = null;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                Kill(c);
        }

        static void Kill(Component c)
        {
            if (c is Behaviour b && b.awoken)
                Call(c, "OnDestroy", null);
            c.destroyed = true;
        }

        internal static void Step(Pending p)
        {
            if (p.routine.MoveNext())
            {
                p.due = Time.clock + (p.routine.Current is WaitForSeconds w ? w.seconds : 0f);
                routines.Add(p);
            }
        }

        /// <summary>Calls a script's method by name, private too, with the argument where it takes one; false when the script has no such method.</summary>
        public static bool Call(Component c, string method, object arg)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
                methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(type.Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }
    }
}
