// Stand-in for the Unity engine: the player loop. The host registers the scenes of the build and
// runs frames; each frame calls Start, trigger messages, Update, coroutines, OnAudioFilterRead and
// OnGUI, then carries out destroys and a requested scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Action> scenes = new List<Action>();
        internal static int activeScene = -1;
        internal static AsyncOperation pendingLoad;
        static bool building;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<RunningCoroutine> coroutines = new List<RunningCoroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class RunningCoroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int frame;
        }
        static int frameCount;

        // Registers the builder of the next build index.
        public static void RegisterScene(Action build) { scenes.Add(build); }

        // Forgets every object, scene, input, saved value and the time.
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            behaviours.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            touching.Clear();
            activeScene = -1;
            pendingLoad = null;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
            PlayerPrefs.DeleteAll();
        }

        // Runs one frame of deltaTime seconds.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frameCount++;
            Input.NextFrame();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            Triggers();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.started) Send(mb, "Update");
            }

            foreach (RunningCoroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.frame == frameCount || Waiting(c)) continue;
                Step(c);
            }

            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is ParticleSystem ps) ps.Advance(deltaTime);
                    if (c is AudioSource source && source.isPlaying)
                    {
                        source.Advance(deltaTime);
                        int channels = 2;
                        float[] data = new float[Math.Max(1, (int)Math.Round(AudioSettings.outputSampleRate * deltaTime)) * channels];
                        SendToObject(go, "OnAudioFilterRead", data, channels);
                        source.output = data;
                        source.outputChannels = channels;
                    }
                }
            }

            GUI.labels.Clear();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.started) Send(mb, "OnGUI");
            }

            foreach (Object obj in toDestroy.ToArray()) Remove(obj);
            toDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);

            if (pendingLoad != null) Load();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        internal static void Added(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (!building && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void Awaken(GameObject go)
        {
            if (building) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Awake(mb);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeInHierarchy) Awaken(child.gameObject);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) Remove(child.gameObject);
                // Only flags and unlinks, so no OnDisable or OnDestroy message is sent, unlike
                // Unity.
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Load()
        {
            AsyncOperation op = pendingLoad;
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keptOnLoad) Remove(go);
            }
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            activeScene = op.sceneBuildIndex;
            building = true;
            try { scenes[op.sceneBuildIndex](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && go.activeInHierarchy) Awaken(go);
            }
            op.isDone = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            RunningCoroutine c = new RunningCoroutine { owner = owner, routine = routine, frame = frameCount };
            coroutines.Add(c);
            Step(c);
            return new Coroutine();
        }

        static bool Waiting(RunningCoroutine c)
        {
            object current = c.routine.Current;
            if (current is WaitForSeconds) return Time.time < c.resumeAt;
            if (current is AsyncOperation op) return !op.isDone;
            // Any other value, including the Coroutine from a nested StartCoroutine, resumes next
            // frame, whereas Unity waits for that nested coroutine to finish.
            return false;
        }

        static void Step(RunningCoroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            if (c.routine.Current is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
        }

        // Colliders overlap as boxes; a pair with at least one trigger gets the trigger messages.
        static void Triggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled) colliders.Add(col);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Bounds[] bounds = colliders.ConvertAll(c => c.bounds).ToArray();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // No Rigidbody is needed, unlike Unity, which sends trigger messages only when
                    // one of the pair has a Rigidbody.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && bounds[i].Overlaps(bounds[j]))
                        now.Add((colliders[i], colliders[j]));
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (now.Contains((a, b))) continue;
                if (!Valid(a) || !Valid(b)) continue;
                Trigger("OnTriggerExit", a, b);
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (!Valid(a) || !Valid(b)) continue;
                Trigger(touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
            }
            touching = now;
        }

        static bool Valid(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static void Trigger(string message, Collider a, Collider b)
        {
            SendToObject(a.gameObject, message, b);
            SendToObject(b.gameObject, message, a);
        }

        // To every script on the object, enabled or not, as the engine sends these messages.
        static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, args);
            }
        }

        // Messages reach private methods too, as in the engine.
        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length == args.Length) { method = m; break; }
                    }
                }
                messages[(type, message)] = method;
            }
            if (method == null) return;
            // An exception ends only this message and is logged, as in the engine.
            try
            {
                object result = method.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneBuildIndex;

        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        /// <summary>
        /// Always true here, whereas in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Keeps values in memory for the run, and in the file the host names with Load: a line a
    // value, its kind, key and value parted by tabs.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // Reads the values saved in the file, if it is there, and writes them there from now on.
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!System.IO.File.Exists(path)) return;
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t', 3);
                values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2]) : parts[2];
            }
        }

        static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values) lines.Add((pair.Value is int ? "int" : "string") + "\t" + pair.Key + "\t" + pair.Value);
            System.IO.File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity writes to disk only on
        /// PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // Loads a build index by running the builder the host registered, at the end of the frame.
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Count; } }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count)
            {
                Console.Error.WriteLine("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build");
                return null;
            }
            Engine.pendingLoad = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };
            return Engine.pendingLoad;
        }
    }
}
