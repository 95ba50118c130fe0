// Stand-in for the Unity engine's player loop (UnityEngine): the host API that the example and the
// tests use in the engine's place. It registers scene builders, loads scenes, runs frames, begins
// and ends trigger contacts, sends collisions and sets input. Not part of Unity.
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
        public const float FixedStep = 0.02f;
        public static TextWriter Out = Console.Out;

        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<(GameObject trigger, GameObject other)> contacts = new List<(GameObject, GameObject)>();
        static List<MonoBehaviour> pendingWake;
        static string pendingScene;
        public static string SceneName { get; private set; }
        public static int SceneIndex { get; private set; } = -1;

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        internal static void RequestLoad(string name) => pendingScene = name;
        internal static void RequestLoad(int index) => pendingScene = scenes.First(s => s.Value.index == index).Key;

        public static void LoadScene(string name)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var scene)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            destroys.Clear();
            contacts.Clear();
            SceneName = name;
            SceneIndex = scene.index;
            Debug.Log("Scene loaded: " + name);
            pendingWake = new List<MonoBehaviour>();
            try { scene.build(); }
            finally
            {
                List<MonoBehaviour> wake = pendingWake;
                pendingWake = null;
                foreach (MonoBehaviour mb in wake) Wake(mb);
            }
        }

        /// <summary>Takes a built object out of the scene: it runs nothing and Find does not see it.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject g in root.Descendants(true).ToList())
            {
                g.isPrefab = true;
                objects.Remove(g);
            }
            return root;
        }

        public static Sprite BlankSprite(string name, float width = 1, float height = 1) =>
            new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };

        public static AudioClip BlankClip(string name, float length = 1) => new AudioClip { name = name, length = length };

        public static GameObject FindAny(string name) =>
            GameObject.Find(name) ?? objects.FirstOrDefault(g => g.name == name && !g.destroyed);

        public static IEnumerable<GameObject> ActiveObjects() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        internal static IEnumerable<T> Active<T>() where T : Object =>
            ActiveObjects().SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Wake(MonoBehaviour mb)
        {
            if (pendingWake != null) { pendingWake.Add(mb); return; }
            if (mb.awoken || mb.destroyed || mb.gameObject.isPrefab || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            // The root and the children it brings into (or out of) the hierarchy; inactive subtrees are untouched.
            foreach (GameObject g in root.transform.children.SelectMany(c => c.gameObject.Descendants(false)).Prepend(root).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive && !mb.awoken) Wake(mb);
                    else if (mb.awoken && mb.enabled) Call(mb, nowActive ? "OnEnable" : "OnDisable");
                    if (!nowActive) mb.coroutines.Clear();
                }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script's message method; an exception is logged and the loop goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null || mb.destroyed) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(mb, name, e.InnerException); }
        }

        static void LogException(MonoBehaviour mb, string where, Exception e) =>
            Debug.LogError(e.GetType().Name + " in " + mb.GetType().Name + "." + where + " on " + mb.name + ": " + e.Message);

        internal static void Step(MonoBehaviour mb, Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(mb, "coroutine", e); more = false; }
            if (!more) { mb.coroutines.Remove(c); return; }
            // Anything yielded other than WaitForSeconds, including a nested coroutine, resumes on
            // the next frame, unlike Unity, which waits for a yielded coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            // A component with no delay goes at once, unlike Unity, which removes it after the
            // current Update loop. Game objects and delayed destroys wait for the end of a frame
            // here.
            if (delay <= 0 && obj is Component) DestroyNow(obj);
            else destroys.Add((obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            var g = (GameObject)obj;
            foreach (GameObject d in g.Descendants(true).ToList())
            {
                d.destroyed = true;
                foreach (Component k in d.components) k.destroyed = true;
                objects.Remove(d);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        /// <summary>Copies an object with its children and components; references inside point at the copy.</summary>
        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool root = map.Count == 0;
            var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.ShallowCopy();
                k.gameObject = copy;
                k.ResetCopy();
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            if (!root) return copy;
            var copies = copy.Descendants(true).ToList();
            foreach (GameObject g in copies)
            {
                Register(g);
                foreach (Component k in g.components) Remap(k, map);
            }
            foreach (GameObject g in copies)
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            return copy;
        }

        static void Remap(Component k, Dictionary<Object, Object> map)
        {
            if (k is Transform) return;
            for (Type t = k.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(k);
                    if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(k, m);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) b.SetValue(n, i);
                        f.SetValue(k, b);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        var l = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object e in list) l.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
                        f.SetValue(k, l);
                    }
                }
        }

        /// <summary>Begins a trigger contact: OnTriggerEnter now, OnTriggerStay each fixed step.</summary>
        public static void BeginContact(GameObject trigger, GameObject other)
        {
            contacts.Add((trigger, other));
            Send(trigger, other, "OnTriggerEnter");
        }

        public static void EndContact(GameObject trigger, GameObject other)
        {
            contacts.RemoveAll(c => c.trigger == trigger && c.other == other);
            Send(trigger, other, "OnTriggerExit");
        }

        public static void Collide(GameObject a, GameObject b)
        {
            // Here and in Send only colliders are checked, unlike Unity, where a collision or
            // trigger message also needs a Rigidbody on at least one of the two objects.
            if (!HasCollider(a) || !HasCollider(b)) return;
            foreach (var (to, from) in new[] { (a, b), (b, a) })
                foreach (MonoBehaviour mb in Receivers(to))
                    Call(mb, "OnCollisionEnter", new Collision { gameObject = from, collider = from.GetComponent<Collider>() });
        }

        static void Send(GameObject trigger, GameObject other, string message)
        {
            // As in Unity, a contact needs an enabled collider on both objects.
            if (!HasCollider(trigger) || !HasCollider(other)) return;
            foreach (var (to, from) in new[] { (trigger, other), (other, trigger) })
                foreach (MonoBehaviour mb in Receivers(to)) Call(mb, message, from.GetComponent<Collider>());
        }

        static bool HasCollider(GameObject g) => g.components.OfType<Collider>().Any(c => c.enabled);

        /// <summary>
        /// Disabled scripts get no contact messages here, unlike Unity, which also sends trigger
        /// and collision messages to disabled scripts.
        /// </summary>
        static IEnumerable<MonoBehaviour> Receivers(GameObject g) =>
            g.destroyed || !g.activeInHierarchy ? Enumerable.Empty<MonoBehaviour>()
                : g.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList();

        public static void SetKey(KeyCode key) => Input.keys.Add(key);
        public static void SetAxis(string name, float value) { Input.axes[name] = value; CFInput.axes[name] = value; }
        public static void SetButton(string name) => CFInput.buttons.Add(name);

        /// <summary>Runs frames for the given game seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FixedStep));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs one frame; the host's input (a click, a contact) comes in once the frame's Starts have run.</summary>
        public static void Frame(Action input = null)
        {
            Time.frameCount++;
            // Each frame is exactly one fixed step of 0.02 s times timeScale, with one FixedUpdate
            // per frame, unlike Unity, where frame time varies and FixedUpdate may run zero or
            // several times in a frame.
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = Active<MonoBehaviour>().Where(m => m.awoken).ToList();
            foreach (MonoBehaviour mb in scripts.Where(m => m.enabled && !m.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            input?.Invoke();
            // Bodies move by their velocity before FixedUpdate and without gravity, unlike Unity,
            // which runs its physics step after FixedUpdate and pulls down bodies that have
            // useGravity set.
            foreach (Rigidbody rb in Active<Rigidbody>()) rb.transform.position += rb.velocity * Time.deltaTime;
            foreach (Rigidbody2D rb in Active<Rigidbody2D>()) rb.transform.position += (Vector3)rb.velocity * Time.deltaTime;
            // FixedUpdate still runs when timeScale is 0, unlike Unity, which stops calling it.
            Each(scripts, "FixedUpdate");
            foreach (var (trigger, other) in contacts.ToList()) Send(trigger, other, "OnTriggerStay");
            Each(scripts, "Update");
            foreach (Component c in Active<Component>()) c.Tick(Time.deltaTime);
            foreach (MonoBehaviour mb in scripts)
                foreach (Coroutine c in mb.coroutines.ToList())
                    if (c.steppedFrame < Time.frameCount && Time.time >= c.resumeAt - 1e-4f && mb.coroutines.Contains(c)) Step(mb, c);
            foreach (MonoBehaviour mb in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (var due in mb.invokes.Where(i => Time.time >= i.Value - 1e-4f).ToList())
                {
                    mb.invokes.Remove(due);
                    Call(mb, due.Key);
                }
            Each(scripts, "LateUpdate");
            foreach (var d in destroys.Where(d => Time.time >= d.at - 1e-4f).ToList())
            {
                destroys.Remove(d);
                if (!d.obj.destroyed) DestroyNow(d.obj);
            }
            Input.keys.Clear();
            CFInput.buttons.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message);
        }
    }
}
