// Stand-in for the Unity engine (not Unity's code): time, input, screen, camera, log, saved
// preferences, resources, assets, audio, particles and the animator, written from what the game's
// scripts call. Nothing is drawn or played; each keeps the state the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's step times timeScale.</summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Return }

    /// <summary>Holds what the host sets for one frame.</summary>
    public static class Input
    {
        static bool buttonDown;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can read true here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            buttonDown = down;
        }

        public static void HoldKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            buttonDown = false;
            keys.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1334;
        public static int height { get; private set; } = 750;

        /// <summary>
        /// The fullscreen flag is ignored in this stub; Unity also switches the fullscreen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Any enabled camera can be returned here; Unity's main camera is the first enabled one
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * width, centre.y + (position.y / Screen.height - 0.5f) * height, centre.z + position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Save does nothing, and the values are lost when the process ends; Unity writes them to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>Reads the Resources folder beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // Only Sprite and TextAsset load, and the Sprite has no texture; Unity loads other
            // asset types too and gives its sprites their texture.
            Object asset = typeof(T) == typeof(Sprite) ? new Sprite() : typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : null;
            if (asset is null) return null;
            asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect and pivot are ignored in this stub; Unity cuts the sprite from that rect of the
        /// texture around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true from here on, and PlayOneShot makes no change; in Unity playback
        /// ends when the clip does.
        /// </summary>
        public void Play() => isPlaying = true;

        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>A burst is over at once.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying => false;

        public void Stop() { }
    }

    public class ParticleSystemRenderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public sealed class HideInInspector : Attribute { }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    /// <summary>
    /// Plays one clip at a time, from the first when it is enabled. A clip's event calls the named
    /// method on the components of this object when the clip reaches the event's time.
    /// </summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        AnimationClip clip;
        float time;

        void OnEnable() => Play(0);

        /// <summary>Plays the first clip.</summary>
        public void Play(int stateNameHash) => PlayClip(runtimeAnimatorController?.animationClips.FirstOrDefault());

        /// <summary>Plays the clip of that name, if there is one.</summary>
        public void SetTrigger(string name)
        {
            AnimationClip named = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == name);
            if (named != null) PlayClip(named);
        }

        void PlayClip(AnimationClip next)
        {
            clip = next;
            time = 0f;
        }

        /// <summary>Seconds played over the clip's length; it grows past 1.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = clip == null ? 0f : time / clip.length };

        internal void Advance(float deltaTime)
        {
            if (clip == null) return;
            float from = time;
            time += deltaTime * speed;
            foreach (AnimationEvent e in clip.events.Where(e => e.time > from && e.time <= time))
                foreach (Behaviour b in GetComponents<MonoBehaviour>()) EngineLoop.Call(b, e.functionName);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}
