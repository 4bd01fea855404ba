// Stands in for the Unity engine, which these machines do not have: preferences in a text file,
// resources from a folder, sound as printed lines, renderers, UI text and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Values live in a text file beside the program, read at first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, float> values;

        /// <summary>
        /// Setting it points the preferences at another file, read anew at the next use.
        /// </summary>
        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, float> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static float GetFloat(string key) => Values.GetValueOrDefault(key);
        public static int GetInt(string key) => (int)Values.GetValueOrDefault(key);
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The asset of that name, any extension, from Resources/ beside the program; null when none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").Any() ? new T { name = path } : null;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device here: each clip played is printed as one line.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The host's builders of the scenes, by the names the scripts load.
        /// </summary>
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string requested;

        /// <summary>
        /// The swap happens at the end of the current frame.
        /// </summary>
        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}
