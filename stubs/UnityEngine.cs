// Stand-in for the Unity engine's core (UnityEngine): no Unity runs on this machine, so this does
// the part of it that the game's scripts rely on, the way Unity does it: objects, components and
// their hierarchy, script callbacks called by name, coroutines and invokes, a frame loop with a fixed
// time step, scenes, and 2D triggers. Engine is the stand-in's own entry for the program that plays
// Unity's part (the host example, tests): it registers the scenes, starts, steps frames and quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject is cloned in this stub: a component passed in reaches Clone as
            // null and throws the null-object ArgumentException, unlike Unity, which copies the
            // component's whole object and returns the copied component.
            return (T)(Object)Engine.Clone(original as GameObject);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, whose Transform has no rotation, unlike
        /// Unity, which gives the clone that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            (clone as GameObject).transform.position = position;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // A component passed here is queued as null and DestroyNow skips it, so nothing is
            // removed, unlike Unity, which destroys that component.
            Engine.doomed.Add(new KeyValuePair<GameObject, double>(obj as GameObject, Engine.time + t));
        }

        /// <summary>The components of the type on active objects, in the order they were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.components.OfType<T>().Where(c => (c as Component).gameObject.inScene).ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? (target as Component).gameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, live = true, destroyed, kept;
        public Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, unlike Unity, where a new GameObject
            // gets a plain Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => live && !destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Refresh(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
        }

        /// <summary>Active objects only, by name, as in Unity.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.inScene);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the world position and makes this the parent's last child.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                Engine.Refresh(gameObject);
            }
        }

        public Vector3 position
        {
            // The world position is only the sum of local positions up the parents, and parent
            // scale and rotation play no part, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }

        internal bool Active => gameObject.inScene && enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;

        /// <summary>Calls Awake, OnEnable or OnDisable when the script's activity has changed.</summary>
        internal void Refresh()
        {
            if (gameObject == null || Active == running) return;
            if (running)
            {
                running = false;
                Engine.Call(this, "OnDisable");
                Engine.StopRoutines(this);
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            running = true;
            Engine.Call(this, "OnEnable");
        }

        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns a Coroutine; as in Unity, the
        /// routine runs to its first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Members).Invoke(this, null));
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        /// <summary>As in Unity, a method that takes parameters is not called and an error is logged.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo method = GetType().GetMethod(methodName, Engine.Members, null, Type.EmptyTypes, null);
            if (method == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                StartCoroutine(Invoking(method, time, repeatRate));
        }

        IEnumerator Invoking(MethodInfo method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Run(() => method.Invoke(this, null));
                if (repeatRate < 0) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Engine
    {
        /// <summary>The fixed game time of one frame (16 frames a second).</summary>
        public static float deltaTime = 1 / 16f;
        internal static double time;
        internal static int frame;
        public static string scene;
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int sceneToLoad = -1;
        static bool building;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public bool endOfFrame, stopped;
        }

        /// <summary>Registers a scene's builder; the order of registration is the build order.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Reads the saved PlayerPrefs and loads scene 0, as the player does at launch.</summary>
        public static void Start()
        {
            PlayerPrefs.Load();
            Load(0);
        }

        internal static void LoadScene(int index)
        {
            sceneToLoad = index;
        }

        internal static void LoadScene(string name)
        {
            sceneToLoad = scenes.FindIndex(s => s.Key == name);
            if (sceneToLoad < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        static void Load(int index)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                DestroyNow(root);
            scene = scenes[index].Key;
            building = true;
            scenes[index].Value();
            building = false;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
                Refresh(root);
        }

        /// <summary>Marks an object built for a scene as a prefab: it is not in the scene and gets no callbacks.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            Each(obj, o => o.live = false);
            return obj;
        }

        /// <summary>One frame: Start, triggers, Update, coroutines, animators, end of frame, destroys, scene load.</summary>
        public static void Step()
        {
            List<MonoBehaviour> scripts = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
                if (script.running && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            Physics();
            foreach (MonoBehaviour script in scripts)
                if (script.running && script.started) Call(script, "Update");
            Resume(false);
            foreach (Animator animator in components.OfType<Animator>().ToList())
                if (animator.Active) animator.Tick();
            Resume(true);
            foreach (var entry in doomed.ToList())
                if (entry.Value <= time + 1e-6)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key);
                }
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                Load(index);
            }
            time += deltaTime;
            frame++;
            Input.keyDown = KeyCode.None;
        }

        /// <summary>Leaves the app as Unity does on Android: pause, quit, every object disabled and destroyed, prefs saved.</summary>
        public static void Quit()
        {
            List<MonoBehaviour> scripts = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
                if (script.running) Call(script, "OnApplicationPause", true);
            foreach (MonoBehaviour script in scripts)
                if (script.running) Call(script, "OnApplicationQuit");
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(root);
            PlayerPrefs.Save();
        }

        static void Each(GameObject obj, Action<GameObject> action)
        {
            action(obj);
            foreach (Transform child in obj.transform.children.ToList())
                Each(child.gameObject, action);
        }

        internal static void Refresh(GameObject obj)
        {
            if (building || obj == null) return;
            Each(obj, o =>
            {
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                    script.Refresh();
            });
        }

        static void DestroyNow(GameObject obj)
        {
            if (obj == null || obj.destroyed) return;
            Each(obj, o => o.destroyed = true);
            Refresh(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.gameObject.destroyed);
        }

        /// <summary>Copies the object's hierarchy with its components' field values, then wakes the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject clone = Copy(original, null);
            clone.name = original.name + "(Clone)";
            Each(clone, o => o.live = true);
            Refresh(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { active = original.active, live = false };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Skip(1))
            {
                // MemberwiseClone is shallow, so a copied script's fields that point at objects or
                // components inside the original hierarchy still point at the originals, unlike
                // Unity, which redirects such references to the copies.
                Component part = (Component)component.GetType().GetMethod("MemberwiseClone", Members).Invoke(component, null);
                if (part is MonoBehaviour script) script.awoken = script.started = script.running = false;
                copy.Attach(part);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Calls a script callback by name, private ones included; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour script, string name, params object[] args)
        {
            var key = (script.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = script.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method != null) Run(() => method.Invoke(script, args));
        }

        /// <summary>Sends a message to every active script on the object.</summary>
        internal static void Send(GameObject obj, string name, params object[] args)
        {
            foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
                if (script.running) Call(script, name, args);
        }

        /// <summary>Runs game code as Unity does: an exception is logged like the console shows it, and play goes on.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Routine routine in routines.Where(r => r.owner == owner))
                routine.stopped = true;
            routines.RemoveAll(r => r.stopped);
        }

        static void Advance(Routine routine)
        {
            bool more = false;
            Run(() => more = routine.steps.MoveNext());
            if (!more || routine.stopped)
            {
                routine.stopped = true;
                routines.Remove(routine);
                return;
            }
            object wait = routine.steps.Current;
            routine.endOfFrame = wait is WaitForEndOfFrame;
            routine.resumeAt = time + (wait is WaitForSeconds seconds ? seconds.seconds : deltaTime / 2);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToList())
                if (!routine.stopped && routine.endOfFrame == endOfFrame && (endOfFrame || routine.resumeAt <= time + 1e-6))
                    Advance(routine);
        }

        /// <summary>A pair that stops overlapping gets OnTriggerExit2D first, then each pair of active colliders that overlap gets OnTriggerStay2D.</summary>
        static void Physics()
        {
            List<Collider2D> colliders = components.OfType<Collider2D>().Where(c => c.Active).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 distance = a.transform.position - b.transform.position;
                    if (Math.Abs(distance.x) >= (a.size + b.size) / 2 || Math.Abs(distance.y) >= (a.size + b.size) / 2) continue;
                    now.Add((a, b));
                }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair)))
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            foreach (var (a, b) in now)
            {
                Send(a.gameObject, "OnTriggerStay2D", b);
                Send(b.gameObject, "OnTriggerStay2D", a);
            }
            touching = now;
        }
    }
}
