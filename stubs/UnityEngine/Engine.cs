// Stand-in for the rest of the Unity engine the scripts call: Time, Input, PlayerPrefs (kept in a JSON file),
// Resources (one folder of the main code), Application, SystemInfo, Debug, and plain components for what
// isn't rebuilt here: a plain physics world (colliders as balls for rays and spheres, no forces), no rendering,
// no sound output. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale = 1;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            unscaledTime += dt;
            time += deltaTime;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Menu = 319 }

    /// <summary>The player's input; the host presses keys and buttons for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsHeld = new HashSet<int>(), buttonsUp = new HashSet<int>();

        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

        /// <summary>Host: the key goes down and up in the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }
        /// <summary>Host: the mouse button goes down at <paramref name="position"/> and stays held.</summary>
        public static void PressMouse(int button, Vector3 position) { mousePosition = position; buttonsDown.Add(button); buttonsHeld.Add(button); }
        /// <summary>Host: the mouse button is released in the next frame.</summary>
        public static void ReleaseMouse(int button) { buttonsHeld.Remove(button); buttonsUp.Add(button); }

        internal static void EndFrame() { keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); }
        internal static void Reset() { EndFrame(); buttonsHeld.Clear(); mousePosition = acceleration = Vector3.zero; }
    }

    /// <summary>Player preferences: set in memory, written to <see cref="FilePath"/> by Save, read back on first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        /// <summary>Host: the file that holds the saved preferences; setting it reads them again (a restart).</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(Values)); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Assets from the main code's Resources folder: a text file is a TextAsset; a prefab the host registered
    /// is made as registered; a prefab name that is a component class of the game gives a new prefab object carrying
    /// that component.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".txt", ".json", ".bytes", ".csv", ".xml" })
            {
                string file = Path.Combine(Host.ResourcesPath, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            Action<GameObject> build;
            if (Host.prefabs.TryGetValue(path, out build))
            {
                var asset = new GameObject(Path.GetFileName(path), true);
                build(asset);
                return asset;
            }
            string typeName = Path.GetFileName(path);
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            if (type == null) return null;
            var prefab = new GameObject(typeName, true);
            prefab.AddComponent(type);
            return prefab;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static string persistentDataPath { get { return Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); } }

        /// <summary>Loads the level at the start of the next frame, as Unity does.</summary>
        public static void LoadLevel(int index) { Scene.pendingLevel = index; }
        public static void LoadLevel(string name) { Scene.pendingLevel = Math.Max(0, Host.LevelIndex(name)); }
        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.Log?.Invoke("Application.Quit");
        }
    }

    public static class SystemInfo
    {
        /// <summary>Host: this device's id (one per install).</summary>
        public static string deviceUniqueIdentifier = "device-" + Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log?.Invoke(message?.ToString()); }
        public static void LogError(object message) { Host.Log?.Invoke("Error: " + message); }
    }

    /// <summary>A plain physics world: every enabled collider of an active object is a ball of its radius at its
    /// object's position; rays and spheres find them. No forces, no contacts.</summary>
    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Scene.objects.Where(g => g && g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = default(RaycastHit);
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider c in Colliders(-1))
            {
                Vector3 to = c.transform.position - origin;
                float along = Vector3.Dot(to, dir);
                if (to.magnitude <= c.radius || along <= 0 || along > distance || (to - dir * along).magnitude > c.radius) continue;
                if (found && along >= hit.distance) continue;
                hit = new RaycastHit { collider = c, distance = along, point = origin + dir * along };
                found = true;
            }
            return found;
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Ray r) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }
    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Camera : Behaviour
    {
        public float[] layerCullDistances = new float[32];
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        /// <summary>A ray straight into the screen from the point (no projection is rendered here).</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position + position, Vector3.forward); }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>What this source was last asked to play (nothing is heard here).</summary>
        public AudioClip lastPlayed { get; private set; }
        public void Play() { isPlaying = clip != null; lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastPlayed = c; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Texture mainTexture;
        public void SetTexture(string property, Texture t) { mainTexture = t; }
    }

    /// <summary>Plays no animation: a clip counts as playing for clipLength seconds of game time.</summary>
    public class Animation : Behaviour
    {
        public float clipLength = 0.5f;
        float playedAt = float.NegativeInfinity;
        public bool isPlaying { get { return Time.time - playedAt < clipLength; } }
        public string clipPlaying { get; private set; }
        public bool Play() { playedAt = Time.time; return true; }
        public bool Play(string name) { clipPlaying = name; return Play(); }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>Straight lines between the keys; the end keys hold outside them.</summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class ParticleSystem : Component { }
}
