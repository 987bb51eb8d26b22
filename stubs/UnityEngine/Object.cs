// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): a plain hierarchy that runs the scripts' messages as Unity does. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The object model the scripts run on. An Object that is null or destroyed converts to false
    /// and equals null. A GameObject holds its Transform as its first component and, unless it is a
    /// prefab, joins the scene's object list. Find, lookups, messages, invokes and coroutines all
    /// work from those component lists and that object list, through the scene's helpers.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        internal bool dontDestroy;
        string ownName;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t)
        {
            if (!o) return;
            if (t <= 0) Scene.pendingDestroy.Add(o);
            else Scene.timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, o));
        }
        public static void DestroyImmediate(Object o) { Scene.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Scene.Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Scene.Clone(original);
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Clone(original); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Scene.objects.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) found.Add(go);
                else found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (!prefab) Scene.objects.Add(this);
        }
        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (!was && now) Scene.Activate(this);
            else if (was && !now) Scene.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Scene.FillSerializedFields(c);
            if (activeInHierarchy) Scene.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Scene.Walk(this, g => { if (includeInactive || g.activeInHierarchy) list.AddRange(g.components.OfType<T>()); });
            return list.ToArray();
        }

        /// <summary>
        /// The options argument is ignored here. With RequireReceiver, Unity logs an error when no
        /// component has the method; this stub only tries each component.
        /// </summary>
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Component c in components.ToArray()) Scene.Call(c, method, value);
        }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessageUpwards(string method, SendMessageOptions options)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(method, null, options);
        }
        /// <summary>
        /// The options argument is ignored here as well, so RequireReceiver never reports a missing
        /// receiver.
        /// </summary>
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Scene.Walk(this, g => { if (g.activeInHierarchy) g.SendMessage(method, value); });
        }
        public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }

        /// <summary>
        /// This compares the whole name only. Unity also accepts a slash-separated path through the
        /// hierarchy; here such a path matches only an object whose name is that exact text.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.objects.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.objects.FirstOrDefault(g => g && g.activeInHierarchy && g.tag == tag);
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
        public void BroadcastMessage(string method, object value = null) { go.BroadcastMessage(method, value); }
        public void SendMessageUpwards(string method, SendMessageOptions options) { go.SendMessageUpwards(method, options); }

        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
        public Collider collider { get { return go.GetComponent<Collider>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, onEnableDone;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!go.activeInHierarchy || !awoken) return;
                if (value) Scene.Enable(this); else Scene.Disable(this);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go && go.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float waitUntil;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Invocation { public string method; public float due; public float repeat; }
        internal readonly List<Invocation> invokes = new List<Invocation>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Invocation { method = methodName, due = Time.time + time, repeat = -1 });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Scene.Step(co);
            return co;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; coroutines.Clear(); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
