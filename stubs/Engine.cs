// Stand-in for the rest of the Unity engine that the scripts call: PlayerPrefs kept in a file,
// logging, the device (URL, vibration, screen), camera, audio, animation, renderer, physics body,
// and the asset types. What would happen on the device prints one line with a prefix.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string loadedPath;

        /// <summary>The file is the PLAYERPREFS environment variable, else one in the user's local data.</summary>
        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", "playerprefs.json");
            }
        }

        private static Store Data
        {
            get
            {
                if (store == null || loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    store = File.Exists(loadedPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedPath)) : new Store();
                }
                return store;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }

        public static void DeleteAll()
        {
            store = new Store();
            loadedPath = FilePath;
            Save();
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine("log: " + message); }
        /// <summary>
        /// Prints the same "log:" line as Log in this stub, whereas Unity records it as an error.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 in this stub, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject root in PlayerLoop.roots.ToArray())
                {
                    foreach (Transform t in root.transform.Descendants(false))
                    {
                        if (t.gameObject.tag == "MainCamera") return t.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // A muted source never starts here, while Unity plays it silently. isPlaying also
            // stays true until Stop here, where Unity clears it when the clip ends.
            if (mute || clip == null) return;
            Console.WriteLine("sound: " + clip.name);
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip != null) Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Ignores the clip name and always returns true in this stub. Unity plays the named clip
        /// and returns false when it cannot.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { return Play(); }
        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Sprite : Object { }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>A blank atlas holds a blank sprite of every name; each call makes a new one.</summary>
        public Sprite GetSprite(string name) { return new Sprite { name = name }; }
    }
}
