// Stand-in for the Unity engine: time, input, saved prefs, log, application, camera, audio and animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class HideInInspectorAttribute : Attribute
    {
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s for every frame in this stub, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only three keys exist here, unlike Unity's full KeyCode list, so a key command with any
    /// other name fails to parse.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape,
        P
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The player sets the mouse position; it stays until set again.
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws for an axis name not set
        /// up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        // A key is down for the next frame only.
        public static void PressKey(KeyCode key) => down.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void EndFrame() => down.Clear();

        internal static void Clear()
        {
            down.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
        public static IEnumerable<KeyValuePair<string, object>> All => prefs.ToList();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Output("OpenURL " + url);

        public static void Quit()
        {
            Engine.Output("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    // Screen and world points map one to one.
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        // The last clip played as a one-shot, kept so that a run can show it.
        public AudioClip lastOneShot { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip shot) => lastOneShot = shot;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public int nameHash => fullPathHash;
    }

    // Holds bool and int parameters and a current state, which the player or a test sets by name
    // as a finished clip would.
    public class Animator : Behaviour
    {
        public string entryState = "Base Layer.Entry";
        internal string state;
        readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        public string currentState => state ?? entryState;
        public IEnumerable<KeyValuePair<string, object>> Parameters => parameters.ToList();
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = StringToHash(currentState) };

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }
    }
}
