// Stand-in for the Unity engine's core: objects and components, the frame loop (Awake, Start,
// Update), coroutines, Invoke, Destroy and scene loads. Unity is not rebuilt; the host drives
// this loop with Engine.Frame and builds each scene when SceneManager.sceneLoaded is raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed objects are only flagged, and this Object has no == overload, so unlike Unity a
    /// destroyed object never compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when a tag not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>Calls the named method, whatever its access, on every component that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // When no component has the method nothing happens in this stub, while Unity logs an
            // error by default; the object's active state is not checked either, though Unity
            // sends no messages to inactive objects.
            foreach (Component component in components.ToArray())
            {
                if (Engine.Method(component.GetType(), methodName) != null)
                {
                    Engine.Call(component, methodName, value);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Live().FirstOrDefault(o => o.tag == tag);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => c != transform))
            {
                clone.components.Add(component.CopyTo(clone));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable in this stub, unlike Unity; the loop
        /// never calls those messages.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        }

        /// <summary>Stops this behaviour's coroutines started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutine(this, methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer(this, methodName, Engine.time + time, Engine.frame));
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>
    /// The engine's loop, run by the host: Frame runs one frame of Step seconds of unscaled time.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<string> loads = new List<string>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static int frame;
        static bool building;

        internal sealed record Timer(Object target, string method, double at, int frame);

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string name;
            public double at;
            public int frame;
            public AsyncOperation operation;
        }

        /// <summary>Every object of the loaded scenes, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Forgets every object, timer, saved preference and setting, as a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Remove(go);
            }
            timers.Clear();
            routines.Clear();
            doomed.Clear();
            loads.Clear();
            operations.Clear();
            SceneManager.sceneLoaded = null;
            PlayerPrefs.DeleteAll();
            Billing.Store.paid = false;
            Input.mousePosition = default;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            RenderSettings.skybox = null;
            Time.timeScale = 1f;
            time = 0;
            frame = 0;
        }

        /// <summary>Runs frames for the given unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++)
            {
                Frame();
            }
        }

        /// <summary>One frame; input from the host is handled after Start and before Update, as the engine's events are.</summary>
        public static void Frame(Action input = null)
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (Runs(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (frame >= routine.frame && time >= routine.at && (routine.operation == null || routine.operation.isDone))
                {
                    Advance(routine);
                }
            }
            foreach (Timer timer in timers.ToArray())
            {
                if (time >= timer.at && frame > timer.frame)
                {
                    timers.Remove(timer);
                    if (timer.target.destroyed)
                    {
                        continue;
                    }
                    if (timer.method == null)
                    {
                        doomed.Add(timer.target);
                    }
                    else
                    {
                        Call(timer.target, timer.method);
                    }
                }
            }
            foreach (AsyncOperation operation in operations.ToArray())
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = Math.Min(operation.progress + 0.3f, 0.9f);
                }
                else if (operation.allowSceneActivation)
                {
                    operations.Remove(operation);
                    operation.progress = 1f;
                    operation.isDone = true;
                    loads.Add(operation.scene);
                }
            }
            Input.EndFrame();
            foreach (Object obj in doomed.ToArray())
            {
                Remove(obj);
            }
            doomed.Clear();
            foreach (string scene in loads.ToArray())
            {
                loads.Remove(scene);
                Load(scene);
            }
        }

        internal static void LoadScene(string name)
        {
            loads.Add(name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation { scene = name };
            operations.Add(operation);
            return operation;
        }

        /// <summary>Destroys what DontDestroyOnLoad did not keep, lets the host build the scene, then wakes it.</summary>
        static void Load(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Remove(go);
            }
            building = true;
            try
            {
                SceneManager.OnLoaded(name);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
            {
                Wake(go);
            }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.activeInHierarchy);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Runs);
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.awoken && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Awake, once, for each component of an active object, unless its scene is still being built.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (delay > 0)
            {
                timers.Add(new Timer(obj, null, time + delay, frame));
            }
            else
            {
                doomed.Add(obj);
            }
        }

        /// <summary>
        /// Removal sends no OnDisable or OnDestroy message in this stub, unlike Unity.
        /// </summary>
        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            objects.Remove(go);
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps, string name = null)
        {
            Routine routine = new Routine { owner = owner, steps = steps, name = name };
            routines.Add(routine);
            Advance(routine);
            return new Coroutine();
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(routine => routine.owner == owner && routine.name == name);
        }

        /// <summary>Runs a coroutine to its next yield and sets when it resumes.</summary>
        static void Advance(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Report(routine.owner, e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds and AsyncOperation are waited on in this stub; any other yielded
            // value, including the Coroutine of a nested StartCoroutine, resumes the routine next
            // frame, whereas Unity waits for a yielded Coroutine to finish.
            object current = routine.steps.Current;
            routine.frame = frame + 1;
            routine.at = time + (current is WaitForSeconds wait ? wait.seconds : 0);
            routine.operation = current as AsyncOperation;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a method by name, whatever its access, if the object has it. An exception is
        /// printed and play goes on, as in Unity.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = Method(target.GetType(), name);
            try
            {
                return method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(target, e.InnerException);
                return null;
            }
        }

        static void Report(object target, Exception e)
        {
            Console.WriteLine(e.GetType().Name + " in " + target.GetType().Name + ": " + e.Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>Loads complete at the end of the frame; the host builds each scene in sceneLoaded.</summary>
    public static class SceneManager
    {
        /// <summary>
        /// In this stub a plain public field rather than an event as in Unity, so code outside can
        /// assign or clear it, as Engine.Reset does.
        /// </summary>
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        internal static void OnLoaded(string name)
        {
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}
