// A plain stand-in for the Unity engine (PlayerPrefs, Resources, Application, SystemInfo, Debug,
// Gizmos, Android's Java bridge, SceneManager and AsyncOperation). Not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Saved key/value pairs, kept in memory and written to a text file on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path;

        /// <summary>The file (host/test member). Default: env PLAYERPREFS_PATH, else ./PlayerPrefs.txt. Setting it
        /// loads that file (a missing one is empty).</summary>
        public static string Path
        {
            get { return path ?? (path = System.IO.Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt")); }
            set { path = value; values = null; }
        }

        // Lines "i|s <tab> key <tab> value", tabs, newlines and backslashes escaped.
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(Path)) return values;
                foreach (var line in File.ReadAllLines(Path, Encoding.UTF8))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    var key = Unescape(parts[1]);
                    var text = Unescape(parts[2]);
                    if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                    else values[key] = text;
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        /// <summary>Writes every pair to the file.</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
                sb.Append(pair.Value is int ? "i" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t')
                  .Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            var dir = System.IO.Path.GetDirectoryName(Path);
            if (dir != "") Directory.CreateDirectory(dir);
            File.WriteAllText(Path, sb.ToString(), Encoding.UTF8);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    /// <summary>A text file of Resources.</summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".xml", ".txt", ".json", ".bytes" };

        /// <summary>Resources/&lt;path&gt; with a text extension from the program's folder as a TextAsset, or null.</summary>
        public static Object Load(string path)
        {
            foreach (var ext in extensions)
            {
                var file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file))
                    return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }

    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        /// <summary>Every URL OpenURL was given (host/test member).</summary>
        public static List<string> OpenedURLs = new List<string>();

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>No scene files are built with this stand-in, so none can be loaded by name.</summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) { return false; }

        /// <summary>As off Android and iOS: not supported, the callback is never called.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { return false; }

        /// <summary>Records and prints the URL.</summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    public static class SystemInfo
    {
        /// <summary>MD5 of the machine name in hex: the same on one machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    /// <summary>Prints to the console.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
        public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        /// <summary>Draws nothing (editor only).</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Draws nothing (editor only).</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>Android's Java bridge: off Android every use throws, as in Unity.</summary>
    public class AndroidJavaObject
    {
        protected AndroidJavaObject() { throw new Exception("AndroidJavaObject is only available on Android"); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw new Exception("AndroidJavaObject is only available on Android"); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw new Exception("AndroidJavaObject is only available on Android"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    /// <summary>A scene load: progress 0 to 0.9 over two frames, then 1 and done on the third.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        int frames;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal void Advance()
        {
            frames++;
            progress = frames >= 3 ? 1f : 0.45f * frames;
            if (frames < 3) return;
            isDone = true;
            SceneManager.active = sceneName;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Scenes are not written: loading one only makes its name the active scene's.</summary>
    public static class SceneManager
    {
        internal static string active = "";
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            loading.Add(op);
            return op;
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        internal static void Advance()
        {
            foreach (var op in loading.ToArray()) op.Advance();
            loading.RemoveAll(op => op.isDone);
        }

        internal static void Reset()
        {
            active = "";
            loading.Clear();
        }
    }
}
