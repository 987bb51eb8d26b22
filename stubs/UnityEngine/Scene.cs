// Stand-in for the Unity engine's player loop: the objects of the loaded scene, the script messages in
// Unity's order (Awake, OnEnable, Start, FixedUpdate, Update, invokes and coroutines, LateUpdate), Destroy,
// Instantiate, and the serialized references a loaded scene would have filled. Host is the host program's
// side: it runs frames, registers each level's set-up and holds the settings. Not Unity's code.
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
        static readonly Dictionary<int, Action> setups = new Dictionary<int, Action>();
        static readonly List<string> levelNames = new List<string>();

        /// <summary>Folder of the main code's Resources (text files and data).</summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>What Debug.Log and the engine's error reports go to; null prints nothing.</summary>
        public static Action<string> Log;
        /// <summary>Exceptions thrown by scripts' messages; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Registers the set-up that builds level <paramref name="index"/>'s objects.</summary>
        public static void RegisterLevel(int index, string name, Action setup)
        {
            while (levelNames.Count <= index) levelNames.Add(null);
            levelNames[index] = name;
            setups[index] = setup;
        }

        /// <summary>Loads a level at once: what isn't kept is destroyed, then its set-up runs.</summary>
        public static void LoadLevel(int index)
        {
            Scene.pendingLevel = -1;
            foreach (GameObject go in Scene.objects.ToArray())
                if (go && go.transform.parent == null && !go.dontDestroy) Scene.DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = index < levelNames.Count ? levelNames[index] : null;
            Action setup;
            if (setups.TryGetValue(index, out setup) && setup != null) setup();
        }
        internal static int LevelIndex(string name) { return levelNames.IndexOf(name); }

        internal static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();

        /// <summary>Registers how the prefab at this Resources path is made (the components an asset would hold).</summary>
        public static void RegisterPrefab(string path, Action<GameObject> build) { prefabs[path] = build; }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> game seconds.</summary>
        public static void Frame(float deltaTime = 1f / 30f) { Scene.Frame(deltaTime); }

        /// <summary>Runs frames for <paramref name="seconds"/> of game time.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Runs frames until <paramref name="done"/> holds or <paramref name="maxSeconds"/> of real time pass.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds = 10f, float deltaTime = 1f / 30f)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > maxSeconds) return false;
                Frame(deltaTime);
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Ends the running game: every object is destroyed, time and input start again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Scene.objects.ToArray()) if (go) Scene.DestroyNow(go);
            Scene.objects.Clear();
            Scene.pendingDestroy.Clear();
            Scene.timedDestroy.Clear();
            Scene.pendingLevel = -1;
            Scene.ClearPosted();
            setups.Clear();
            levelNames.Clear();
            prefabs.Clear();
            Errors.Clear();
            Time.Reset();
            Input.Reset();
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Log?.Invoke("Exception: " + e);
        }
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        internal static int pendingLevel = -1;
        static readonly List<Action> posted = new List<Action>();

        /// <summary>Runs <paramref name="action"/> at the start of the next frame (a message from outside the game loop).</summary>
        internal static void Post(Action action) { lock (posted) posted.Add(action); }
        internal static void ClearPosted() { lock (posted) posted.Clear(); }
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static MethodInfo Find(Type type, string name, int maxParams = 1)
        {
            string key = type.FullName + ":" + name + ":" + maxParams;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= maxParams)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[key] = found;
        }

        /// <summary>Calls a script's method by name, as Unity's messages do; exceptions are reported, not thrown.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour) || !c) return;
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object result = m.Invoke(c, args);
                // Any message that returns an enumerator becomes a coroutine here, Awake and
                // Update included; Unity accepts a coroutine from Start and some event messages,
                // and reports an error for Awake or Update.
                if (result is IEnumerator routine && ((MonoBehaviour)c).gameObject.activeInHierarchy) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Host.Report(e.InnerException); }
        }

        internal static void Walk(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, action);
        }

        internal static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b && b.enabled && !b.onEnableDone && b.go.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.onEnableDone = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.onEnableDone = false;
            Call(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b != null && b.onEnableDone) Disable(b);
                var mb = c as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            var go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            var comp = (Component)o;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            DestroyComponent(comp);
            comp.gameObject.components.Remove(comp);
        }

        static void DestroyComponent(Component c)
        {
            var b = c as Behaviour;
            if (b != null)
            {
                if (b.onEnableDone) Disable(b);
                if (b.awoken) Call(b, "OnDestroy");
                var mb = b as MonoBehaviour;
                if (mb != null) { mb.StopAllCoroutines(); mb.invokes.Clear(); }
            }
            c.destroyed = true;
        }

        /// <summary>What a loaded scene gives a script's serialized fields: widgets, objects and transforms as
        /// new children carrying them, blank art, empty arrays and lists, empty strings. The game's own types stay null.</summary>
        internal static void FillSerializedFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null || f.DeclaringType.Assembly == engine && c is Transform) continue;
                Type t = f.FieldType;
                if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t) && t.Assembly == engine && !t.IsAbstract)
                {
                    // Each engine-type reference gets a new child object named after the field,
                    // carrying that component; in a real Unity scene the field holds the object
                    // the scene assigned, or stays null when none was.
                    var child = new GameObject(f.Name, c.gameObject.isPrefab);
                    child.transform.parent = c.transform;
                    object value = t == typeof(GameObject) ? child : t == typeof(Transform) ? (object)child.transform : child.AddComponent(t);
                    f.SetValue(c, value);
                }
                else if (t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Material))
                {
                    // Missing art: a blank placeholder named after the field.
                    var art = (Object)Activator.CreateInstance(t);
                    art.name = f.Name;
                    f.SetValue(c, art);
                }
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static Object Clone(Object original)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(root, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name + (parent == null ? "(Clone)" : ""));
            go.tag = src.tag;
            go.layer = src.layer;
            if (!src.activeSelf) go.SetActive(false);
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Every field below MonoBehaviour is copied, private and non-serialized ones too, and
            // lists and other non-engine values are shared with the original; Unity's Instantiate
            // copies only serialized fields, as new copies, and leaves the rest at their initial
            // values.
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (v is Object o && map.ContainsKey(o)) v = map[o];
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.ContainsKey(e)) na.SetValue(map[e], i);
                        v = na;
                    }
                    f.SetValue(dst, v);
                }
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb && mb.enabled && mb.awoken) yield return mb;
            }
        }

        internal static void Frame(float dt)
        {
            if (pendingLevel >= 0) Host.LoadLevel(pendingLevel);
            Time.Advance(dt);
            Action[] messages;
            lock (posted) { messages = posted.ToArray(); posted.Clear(); }
            foreach (Action message in messages) message();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per Frame, whatever dt is; Unity runs it zero or more
            // times per frame to keep a fixed timestep.
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var pair in timedDestroy.ToArray())
                if (pair.Key <= Time.time) { timedDestroy.Remove(pair); pendingDestroy.Add(pair.Value); }
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        static void RunInvokes()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.invokes.Count == 0) continue;
                    foreach (var inv in mb.invokes.ToArray())
                    {
                        if (!mb || inv.due > Time.time || !mb.invokes.Contains(inv)) continue;
                        if (inv.repeat >= 0) inv.due += Math.Max(inv.repeat, 0.0001f);
                        else mb.invokes.Remove(inv);
                        Call(mb, inv.method);
                    }
                }
        }

        static void RunCoroutines()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.coroutines.Count > 0)
                        foreach (Coroutine co in mb.coroutines.ToArray())
                            if (!co.done && co.waitUntil <= Time.time) Step(co);
        }

        /// <summary>Runs a coroutine to its next yield.</summary>
        internal static void Step(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.Report(e); more = false; co.stack.Clear(); }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                // Only WaitForSeconds and nested enumerators are understood, and any other yielded
                // value that is not an enumerator resumes at the next frame's coroutine pass;
                // Unity waits on some of these instead, such as a started coroutine until it ends
                // or WaitForEndOfFrame until the current frame ends.
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }
    }
}
