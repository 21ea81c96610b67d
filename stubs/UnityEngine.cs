// Stand-in for the Unity engine, not the engine itself: it lets the scripts of src/ build and run
// under .NET. It keeps the scene's objects and components in memory and runs their messages one
// frame per Engine.Step call. Nothing is drawn, and positions are world positions: moving a parent
// does not move its children. An exception in a script ends the frame and reaches the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object o) {
            return !IsNull(o);
        }

        static bool IsNull(Object o) {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// Destruction happens at once here, while Unity defers it to the end of the frame. A
        /// destroyed component also leaves its object's component list immediately.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is GameObject go) {
                go.DestroyTree();
            }
            else if (obj is Component c) {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static T FindObjectOfType<T>() where T : Component {
            return GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Only registers the component: it wakes on the next frame, or when its object is activated.
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag) {
            return this.tag == tag;
        }

        /// <summary>
        /// Deactivating sends no OnDisable here, whereas Unity sends it to the enabled components
        /// of an object that stops being active.
        /// </summary>
        public void SetActive(bool value) {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy) {
                Engine.Activated(this);
            }
        }

        // Calls the method on every component that has it: the host delivers physics events so.
        public void SendMessage(string methodName, object value) {
            foreach (Component c in components.ToList()) {
                Engine.Call(c, methodName, value);
            }
        }

        /// <summary>
        /// The name is matched whole here; Unity also treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) {
            return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        internal void DestroyTree() {
            foreach (Transform child in transform.children) {
                child.gameObject.DestroyTree();
            }
            destroyed = true;
            all.Remove(this);
            foreach (Component c in components) {
                c.destroyed = true;
            }
        }
    }

    public class Component : Object {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag) {
            return gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        // Calls the method after time seconds of scaled time.
        public void Invoke(string methodName, float time) {
            Engine.Schedule(this, methodName, time);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: Step runs one frame of the scene.
    /// </summary>
    public static class Engine {
        static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static float clock;

        public static void Step(float deltaTime) {
            Time.deltaTime = deltaTime * Time.timeScale;
            clock += Time.deltaTime;

            foreach (Component c in Live().Where(c => !c.awoken)) {
                Wake(c);
            }
            List<Component> pending;
            while ((pending = Live().Where(c => c.awoken && !c.started).ToList()).Count > 0) {
                foreach (Component c in pending.Where(Eligible)) {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            // FixedUpdate runs exactly once per Step, before Update and with the frame's scaled
            // deltaTime. Unity instead runs it on a fixed timestep, zero or more times a frame.
            foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" }) {
                foreach (Component c in Live().Where(c => c.started)) {
                    if (Eligible(c)) {
                        Call(c, message);
                    }
                }
            }
            while (invokes.Count > 0 && invokes[0].due <= clock) {
                var invoke = invokes[0];
                invokes.RemoveAt(0);
                if (!invoke.target.destroyed) {
                    Call(invoke.target, invoke.method);
                }
            }
            Input.EndFrame();
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay) {
            float due = clock + delay;
            int at = invokes.FindIndex(i => i.due > due);
            invokes.Insert(at < 0 ? invokes.Count : at, (target, method, due));
        }

        internal static void Activated(GameObject go) {
            foreach (Component c in go.components.ToList().Where(Eligible)) {
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToList()) {
                if (child.gameObject.activeSelf) {
                    Activated(child.gameObject);
                }
            }
        }

        static void Wake(Component c) {
            if (!c.awoken) {
                c.awoken = true;
                Call(c, "Awake");
            }
            Call(c, "OnEnable");
        }

        static bool Eligible(Component c) {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        static List<Component> Live() {
            return GameObject.all.ToList().SelectMany(g => g.components).Where(Eligible).ToList();
        }

        internal static void Call(object target, string method, params object[] args) {
            MethodInfo m = target.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
        }

        public void SetParent(Transform p) {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        public void LookAt(Transform target) {
            Vector3 d = target.position - position;
            double yaw = Math.Atan2(d.x, d.z), pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0f);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static void DeleteAll() {
            ints.Clear();
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The left mouse button only. The host feeds it with SetMouse before a frame; the movement
    /// counts for that frame alone.
    /// </summary>
    public static class Input {
        static bool held, wasHeld;
        static float moveX, moveY;

        public static Vector3 mousePosition { get; set; }

        public static void SetMouse(bool leftButton, float mouseX, float mouseY) {
            held = leftButton;
            moveX = mouseX;
            moveY = mouseY;
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && held && !wasHeld;
        }

        public static bool GetMouseButtonUp(int button) {
            return button == 0 && !held && wasHeld;
        }

        public static bool GetMouseButton(int button) {
            return button == 0 && held;
        }

        public static float GetAxis(string axisName) {
            return axisName == "Mouse X" ? moveX : axisName == "Mouse Y" ? moveY : 0f;
        }

        internal static void EndFrame() {
            wasHeld = held;
            moveX = moveY = 0f;
        }
    }

    public struct LayerMask {
        public int value;

        public static implicit operator int(LayerMask mask) {
            return mask.value;
        }

        public static implicit operator LayerMask(int value) {
            return new LayerMask { value = value };
        }
    }

    public struct RaycastHit {
        public float distance;
    }

    public static class Physics {
        // The nearest active BoxCollider, an axis-aligned box of its size, that the segment enters.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float nearest = float.MaxValue;
            foreach (GameObject go in GameObject.all.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)) {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) {
                    continue;
                }
                Vector3 min = go.transform.position - box.size / 2f, max = go.transform.position + box.size / 2f;
                float enter = float.MinValue, exit = float.MaxValue;
                Slab(start.x, d.x, min.x, max.x, ref enter, ref exit);
                Slab(start.y, d.y, min.y, max.y, ref enter, ref exit);
                Slab(start.z, d.z, min.z, max.z, ref enter, ref exit);
                if (enter <= exit && enter >= 0f && enter <= 1f && enter < nearest) {
                    nearest = enter;
                }
            }
            hitInfo.distance = nearest * d.magnitude;
            return nearest <= 1f;
        }

        static void Slab(float s, float d, float min, float max, ref float enter, ref float exit) {
            if (d == 0f) {
                if (s < min || s > max) {
                    exit = float.MinValue;
                }
                return;
            }
            float t1 = (min - s) / d, t2 = (max - s) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
        }
    }

    // A body of mass 1 without gravity, moved once a frame.
    public class Rigidbody : Component {
        public bool isKinematic;
        public bool freezeRotation;
        public Vector3 velocity;

        public void AddForce(float x, float y, float z) {
            velocity += new Vector3(x, y, z) * Time.deltaTime;
        }

        /// <summary>
        /// Only the velocity moves the body: it has no collisions and sends no OnTrigger or
        /// OnCollision messages, which Unity's physics would send.
        /// </summary>
        void FixedUpdate() {
            if (!isKinematic) {
                transform.position += velocity * Time.deltaTime;
            }
        }
    }

    public class Collider : Behaviour {
    }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Collision {
        public GameObject gameObject { get; }

        public Collision(GameObject other) {
            gameObject = other;
        }
    }

    public class MeshRenderer : Behaviour {
    }

    public class Camera : Behaviour {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) {
            parameters[name] = value;
        }

        public bool GetBool(string name) {
            return parameters.TryGetValue(name, out object value) && (bool)value;
        }

        public void SetFloat(string name, float value) {
            parameters[name] = value;
        }

        public float GetFloat(string name) {
            return parameters.TryGetValue(name, out object value) ? (float)value : 0f;
        }
    }

    public class Sprite : Object {
    }

    public class SerializeField : Attribute {
    }

    public class HideInInspector : Attribute {
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }

    public class SpaceAttribute : Attribute {
        public SpaceAttribute(float height) {
        }
    }

    public class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) {
        }
    }
}
