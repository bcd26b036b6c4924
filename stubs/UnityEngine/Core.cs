// Stand-in for the game engine (not the engine itself): its object model and frame loop, written from
// what src/ calls. The host (the example or a test) plays the engine's part through Engine, Input and
// Physics. Nothing is rendered and no physics is simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum Space { World, Self }

    /// <summary>Base of everything the engine owns; a destroyed one is == null and false.</summary>
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, null) ? !Alive(b) : ReferenceEquals(b, null) ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject, or the object of a component and returns the copy's matching component.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only this object's components are copied, with no child objects, whereas Unity's
            // Instantiate copies the whole hierarchy below the original.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(position, rotation);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // At the end of the frame only this object and its components are marked destroyed,
            // and no OnDestroy is sent, while Unity also destroys the children of a GameObject and
            // sends OnDestroy.
            if (obj) Engine.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.world.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string tag) => owner.CompareTag(tag);
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: switching it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name (private ones too) once time seconds have passed.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly bool isPrefab;
        bool active = true;
        /// <summary>
        /// Any string is accepted here, while Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = new Transform { owner = this, awoken = true };
            components.Add(transform);
            if (!prefab) Engine.world.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            // Here, and in AddComponent, only Awake is sent; Unity also sends OnEnable when an
            // object becomes active and OnDisable when it is deactivated.
            if (activeInHierarchy) foreach (Component c in components.ToList()) Engine.Awake(c);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        Component AddComponent(Type type, bool awake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (awake && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        /// <summary>
        /// The name is matched whole, while Unity reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.world.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>A live copy with the same components and field values; references to the original's own parts point at the copy's.</summary>
        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, active = active };
            var map = new Dictionary<Object, Object> { [this] = copy, [transform] = copy.transform };
            foreach (Component c in components.Skip(1)) map[c] = copy.AddComponent(c.GetType(), false);
            foreach (Component c in components.Skip(1))
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every other field is copied, private unserialized ones included, and
                        // arrays get a shallow copy, whereas Unity carries over only serialized
                        // data.
                        if (f.IsInitOnly) continue;
                        object value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                        else if (value is Array array) value = array.Clone();
                        f.SetValue(map[c], value);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) foreach (Component c in copy.components) Engine.Awake(c);
            return copy;
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;

        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        /// <summary>Keeps the world position and rotation; from then on it moves with the parent.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            this.parent = parent;
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    /// <summary>The host's side of the engine: frames, prefabs, the scene build order and serialized fields.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        public const float FrameTime = 0.02f;

        /// <summary>An object kept out of the world, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void SetBuildOrder(params string[] scenes) => SceneManagement.SceneManager.buildOrder = scenes;

        /// <summary>Sets a field as the engine does from a scene, private [SerializeField] ones too.</summary>
        public static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// Each frame sends only Start, Update, due Invokes and LateUpdate, never FixedUpdate,
        /// unlike Unity's player loop.
        /// </summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.unscaledTime += FrameTime;
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                Input.NextFrame();
                List<MonoBehaviour> scripts = world.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
                foreach (MonoBehaviour s in scripts.Where(s => !s.started && Runs(s)))
                {
                    s.started = true;
                    Send(s, "Start");
                }
                foreach (MonoBehaviour s in scripts) if (s.started && Runs(s)) Send(s, "Update");
                foreach (var due in invokes.Where(v => v.time <= Time.time).ToList())
                {
                    invokes.Remove(due);
                    if (due.target) Send(due.target, due.method);
                }
                foreach (MonoBehaviour s in scripts) if (s.started && Runs(s)) Send(s, "LateUpdate");
                foreach (Object o in destroyQueue)
                {
                    if (o is GameObject g)
                    {
                        MarkDestroyed(g);
                        world.Remove(g);
                    }
                    else
                    {
                        o.destroyed = true;
                        ((Component)o).gameObject.components.Remove((Component)o);
                    }
                }
                destroyQueue.Clear();
                invokes.RemoveAll(v => !v.target);
            }
        }

        /// <summary>Empties the world and resets time, input, the scene and the engine's settings.</summary>
        public static void Reset()
        {
            world.ForEach(MarkDestroyed);
            world.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            SceneManagement.SceneManager.active = default;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Screen.Reset();
            QualitySettings.SetQualityLevel(0);
            Application.QuitRequested = false;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
        }

        static bool Runs(MonoBehaviour s) => s && s.enabled && s.gameObject && s.gameObject.activeInHierarchy;

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour) Send(c, "Awake");
        }

        /// <summary>Calls a script's message method if it has one; like the engine, an exception is logged and the frame goes on.</summary>
        internal static void Send(Component target, string method, object argument = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
