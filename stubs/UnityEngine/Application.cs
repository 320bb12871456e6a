// Stand-in for the game engine's application services (not the engine): time, keys, scenes, resources, saved settings and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void Press(KeyCode key) { pressed.Add(key); }
        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Clear() { pressed.Clear(); down.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel { get { return Engine.sceneOrder.IndexOf(Engine.currentScene); } }
        public static string loadedLevelName { get { return Engine.currentScene; } }
        public static void LoadLevel(string name) { Engine.pendingLoad = name; }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingAsync = new AsyncOperation { scene = name };
            return Engine.pendingAsync;
        }
        /// <summary>
        /// Prints the link in this stub, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
        /// <summary>
        /// Only prints in this stub; Unity closes the running player.
        /// </summary>
        public static void Quit() { Host.Print("Quit"); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Asset(path); }
        /// <summary>
        /// Already done in this stub and unloads nothing; Unity's frees unused assets over the
        /// following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
    }

    public static class PlayerPrefs
    {
        // The folder of the settings file: the host sets it, else PLAYERPREFS_DIR, else the user's application data folder.
        public static string Folder = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "monster-game");
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                                                  : new Dictionary<string, string>();
                return values;
            }
        }
        internal static void Reload() { values = null; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue; }
        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Prints the path in this stub instead of playing the movie as Unity does.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { Host.Print("Movie " + path); }
    }
    public enum FullScreenMovieControlMode { Full }
    public enum FullScreenMovieScalingMode { Fill }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The type is ignored in this stub; in Unity, adding the component also adds the required one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement { public struct Scene { } }
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }
