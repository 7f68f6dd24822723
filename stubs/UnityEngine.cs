// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which these machines lack. It holds
// what the game's scripts call, and the few members the example uses to play the engine's part:
// starting frames, running due Invokes, completing scene loads, saving a score and holding a key.
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine
{
    public class Component { }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;
    }

    public class GameObject
    {
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> loadedScene = new List<GameObject>();

        public string name;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            loadedScene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return loadedScene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>Calls the named method of this behaviour once that many seconds of game time have passed.</summary>
        public void Invoke(string methodName, float time)
        {
            invokes.Add((this, methodName, Time.time + time));
        }

        /// <summary>The engine's part, after Update each frame: calls the Invokes whose time has come.</summary>
        public static void RunDueInvokes()
        {
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                invoke.behaviour.GetType().GetMethod(invoke.method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(invoke.behaviour, null);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        private static float frameLength;

        /// <summary>The frame's length in game time: its real length times timeScale.</summary>
        public static float deltaTime => frameLength * timeScale;

        /// <summary>Game time since the start.</summary>
        public static float time { get; private set; }

        /// <summary>The engine's part: starts a frame of this real length.</summary>
        public static void NewFrame(float length)
        {
            frameLength = length;
            time += deltaTime;
        }
    }

    public static class Application
    {
        private static int? loading;

        public static int loadedLevel { get; private set; }

        /// <summary>Asks for the scene with this build index; the load completes at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            loading = index;
        }

        /// <summary>The engine's part, at the end of a frame: completes an asked-for load, dropping the
        /// old scene's objects and Invokes, and says whether there was one.</summary>
        public static bool CompleteLoad()
        {
            if (loading == null)
            {
                return false;
            }
            loadedLevel = loading.Value;
            loading = null;
            GameObject.loadedScene.Clear();
            MonoBehaviour.invokes.Clear();
            return true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The keys held down; the engine's part fills it.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    /// <summary>Saved values, kept in memory here.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Debug
    {
        /// <summary>Writes to standard error, as Unity writes to its log and not the screen.</summary>
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }
}
