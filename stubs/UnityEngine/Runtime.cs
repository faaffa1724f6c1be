// Stand-in for the Unity engine (UnityEngine): time, input, PlayerPrefs, logging, attributes, waits,
// scene loading and the plain components (animator, renderers, audio, camera, line and joint).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static float realtimeSinceStartup;

        /// <summary>The frame's time times timeScale; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : frameDelta;
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        /// <summary>Host: set by the example and the tests.</summary>
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.before.Contains(key);
    }

    public class Event
    {
        public static Event current = new Event();
        public KeyCode keyCode;
    }

    /// <summary>Kept in memory; Save writes them to Engine.PrefsFile, which a later run reads back.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> stored;

        static Dictionary<string, object> Data => stored ??= Read();

        static Dictionary<string, object> Read()
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(Engine.PrefsFile)) return d;
            foreach (var line in File.ReadAllLines(Engine.PrefsFile))
            {
                var p = line.Split('\t').Select(Uri.UnescapeDataString).ToArray();
                d[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[2];
            }

            return d;
        }

        public static int GetInt(string key) => Data.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => Data[key] = value;
        public static string GetString(string key) => Data.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => Data[key] = value;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteAll() => Data.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsFile)));
            File.WriteAllLines(Engine.PrefsFile, Data.Select(p => string.Join("\t",
                Uri.EscapeDataString(p.Key), p.Value is int ? "i" : "s", Uri.EscapeDataString(p.Value.ToString()))));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Editor drawing: nothing to draw here.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class MultilineAttribute : Attribute
    {
        public MultilineAttribute(int lines)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    /// <summary>Plain: it keeps the parameters; no clips play (the host sends animation events).</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public float speed = 1;

        /// <summary>
        /// A trigger is stored as a bool that stays true, since no transition here uses it up,
        /// while Unity resets a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// This plays nothing: the clip and volume are taken and ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
    }

    /// <summary>Plain: a screen point is taken as the world point.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public class LineRenderer : Behaviour
    {
        [NonSerialized] readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        /// <summary>
        /// Any index is stored because there is no positionCount to bound it, while Unity reports
        /// an error for an index outside its position count.
        /// </summary>
        public void SetPosition(int index, Vector3 position) => points[index] = position;

        /// <summary>Host.</summary>
        public Vector3 GetPosition(int index) => points.TryGetValue(index, out var p) ? p : Vector3.zero;
    }

    public class DistanceJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object, then builds the scene of that index (at the end of a running frame).</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        /// <summary>Host: the builder of a build index.</summary>
        public static void Register(int sceneBuildIndex, Action build) => Engine.scenes[sceneBuildIndex] = build;
    }
}
