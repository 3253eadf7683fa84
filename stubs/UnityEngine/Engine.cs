// Stand-in for the Unity player loop (not a Unity API): what Unity does around the scripts.
// It keeps the scenes the start registers, loads them, runs frames (Start, FixedUpdate, triggers,
// Update, coroutines, destroys, scene load) and sends the scripts their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        static bool loading;
        internal static string pendingScene;
        public static long frameCount;
        public static string SceneName { get; private set; }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Clears every object, coroutine, key and the clock, as at a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            keys.Clear();
            keysBefore.Clear();
            pendingScene = null;
            SceneName = null;
            frameCount = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Random.state = new System.Random(1);
        }

        /// <summary>Loads a registered scene at once (the first scene, or the end of a frame's load).</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            }
            SceneName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in SceneObjects().Where(o => o.transform.parent == null).ToArray()) Activate(go);
        }

        /// <summary>Takes an object out of the scene, as a prefab held in a field.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.isPrefab && !go.destroyed);
        }

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key); else keys.Remove(key);
        }

        internal static bool KeyHeld(KeyCode key) { return keys.Contains(key); }
        internal static bool KeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }

        /// <summary>Awake for every script of an object (and its children) that has just become active.</summary>
        internal static void Activate(GameObject go)
        {
            if (loading || go.isPrefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (script.awoken || script.destroyed) continue;
                script.awoken = true;
                // Only Awake is sent here. Unity follows Awake with OnEnable on an enabled script.
                Send(script, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void StopCoroutinesBelow(GameObject go)
        {
            foreach (Coroutine c in coroutines)
            {
                if (IsBelow(c.owner.gameObject, go)) c.done = true;
            }
        }

        internal static bool IsBelow(GameObject go, GameObject top)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (ReferenceEquals(t.gameObject, top)) return true;
            }
            return false;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message on one script; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = FindMethod(script.GetType(), message);
            if (method == null) return;
            try { method.Invoke(script, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.ToString()); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { routine = routine, methodName = name, owner = owner };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.Log(e.ToString());
                return;
            }
            c.waiting = c.routine.Current;
            c.readyFrame = frameCount + 1;
            if (c.waiting is WaitForSeconds wait) c.readyTime = Time.time + wait.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (frameCount < c.readyFrame) return false;
            if (c.waiting is WaitForSeconds) return Time.timeScale > 0 && Time.time >= c.readyTime;
            // Any other value yielded, such as another Coroutine, resumes on the next frame here.
            // Unity waits for a yielded coroutine to finish first.
            return true;
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject go in SceneObjects().ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (script.enabled && script.awoken && !script.destroyed && go.activeInHierarchy) yield return script;
                }
            }
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Running()) Begin(script);
            // Exactly one FixedUpdate runs per frame with a fixed Step. Unity runs zero or several
            // per frame, depending on the time that has passed.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour script in Running()) Begin(script, "FixedUpdate");
            }
            Physics2D.SendTriggers();
            foreach (MonoBehaviour script in Running()) Begin(script, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            keysBefore.Clear();
            keysBefore.UnionWith(keys);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Start before a script's first FixedUpdate or Update, even when it woke during the frame.</summary>
        static void Begin(MonoBehaviour script, string message = null)
        {
            if (!script.started)
            {
                script.started = true;
                Send(script, "Start");
            }
            if (message != null) Send(script, message);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component component)
            {
                // No OnDisable or OnDestroy is sent to the scripts of what is destroyed, while
                // Unity calls both.
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)o;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            StopCoroutinesBelow(go);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.SetParentLocal(null);
            objects.Remove(go);
        }
    }
}
