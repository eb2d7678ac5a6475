// Stand-in for the Unity engine's time, input, saved settings, application, camera, sound,
// animation, UI text, scene loading and store product, written for this project from what its
// scripts call. It is not Unity's code; what it shows or plays is printed through Engine.Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>One frame, 1/60 s, times timeScale.</summary>
        public static float deltaTime => timeScale / 60f;
    }

    /// <summary>Waits that much scaled time.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine, stepped by Engine each frame until its body ends or it is stopped.</summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal float until;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => Engine.down.Contains(buttonName);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        public static void OpenURL(string url) => Engine.Print("url opened: " + url);

        public static void Quit()
        {
            Engine.Print("the game quits");
            Engine.Quitted = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("sound: " + clip.name);
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>Plays the default clip.</summary>
        public bool Play() => Play("default");

        public bool Play(string animation)
        {
            if (playing != animation) Engine.Print(name + " plays " + animation);
            playing = animation;
            return true;
        }

        public void CrossFade(string animation) => Play(animation);

        public bool IsPlaying(string animation) => playing == animation;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>Stands in for the store's product: made from its id; no purchase is made here.</summary>
    public class Product
    {
        public Product(string id) { definition = new ProductDefinition { id = id }; }

        public ProductDefinition definition { get; }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }
}
