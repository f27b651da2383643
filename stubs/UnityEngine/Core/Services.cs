// Stand-in for Unity's static services (Resources, PlayerPrefs, Application, SystemLanguage, Debug, Input, Screen, ScreenCapture),
// written for this project (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    // The host registers assets under paths; this stands in for the project's asset folders.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => registry[path] = asset;
        public static Object Load(string path) => registry.TryGetValue(path, out Object o) && o ? o : null;
        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return o as T;
        }
    }

    // Kept in memory, loaded from the file at path when first used (as Unity loads them at start); Save writes them there.
    // The file lies beside the running program, so the example's and the tests' are apart.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static PlayerPrefs()
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] field = line.Split('\t', 3);
                _values[field[0]] = field[1] == nameof(Int32) ? int.Parse(field[2], CultureInfo.InvariantCulture) : (object)field[2];
            }
        }
        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => _values[key] = value;
        public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => _values[key] = value ?? "";
        public static void DeleteAll() => _values.Clear();
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in _values)
                sb.Append(kv.Key).Append('\t').Append(kv.Value.GetType().Name).Append('\t')
                  .Append(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString());
        }
    }

    public static class Application
    {
        /// <summary>
        /// Stays English unless set, unlike Unity, where it reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>
        /// The URL is only recorded and logged, unlike Unity, which opens it in the system browser
        /// or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }
        /// <summary>
        /// Only sets a flag, unlike Unity, whose Quit shuts the running player down.
        /// </summary>
        public static void Quit() => Host.quitRequested = true;
    }

    public enum SystemLanguage
    {
        Belarusian = 3, English = 10, Russian = 30, Ukrainian = 38
    }

    // Writes every message to the console (warnings, errors and exceptions prefixed).
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    // PressKey makes GetKeyDown true during the next Frame only.
    public static class Input
    {
        static readonly HashSet<string> _pending = new HashSet<string>(), _down = new HashSet<string>();
        public static bool GetKeyDown(string key) => _down.Contains(key);
        public static void PressKey(string key) => _pending.Add(key);
        internal static void BeginFrame()
        {
            _down.Clear();
            _down.UnionWith(_pending);
            _pending.Clear();
        }
        internal static void EndFrame() => _down.Clear();
        internal static void Clear() { _pending.Clear(); _down.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a portrait 1080 by 1920, unlike Unity, where these report the real screen or
        /// window size in pixels.
        /// </summary>
        public const int width = 1080, height = 1920;
    }

    public static class ScreenCapture
    {
        // Writes a blank (black) PNG of Screen.width x Screen.height.
        public static void CaptureScreenshot(string filename)
        {
            const int w = Screen.width, h = Screen.height;
            string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(dir);
            using (FileStream f = File.Create(filename))
            {
                f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                byte[] ihdr = new byte[13];
                Big(ihdr, 0, (uint)w); Big(ihdr, 4, (uint)h);
                ihdr[8] = 8; ihdr[9] = 2; // 8-bit RGB
                Chunk(f, "IHDR", ihdr);
                MemoryStream z = new MemoryStream();
                using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
                {
                    byte[] row = new byte[1 + w * 3];
                    for (int y = 0; y < h; y++) zs.Write(row, 0, row.Length);
                }
                Chunk(f, "IDAT", z.ToArray());
                Chunk(f, "IEND", new byte[0]);
            }
        }

        static void Big(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            Big(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            Big(tail, 0, ~crc);
            s.Write(tail, 0, 4);
        }
    }
}
