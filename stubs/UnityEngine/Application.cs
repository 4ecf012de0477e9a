// Stand-in for the Unity engine (UnityEngine): Application, Time, Input, Screen, Debug,
// PlayerPrefs, Resources, TextAsset, SystemInfo and Profiler, as the host sets and runs them.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever machine runs it; Unity reports the platform the player
        /// actually runs on, such as OSXEditor in the editor.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName => Host.levelName;

        // PERSISTENT_DATA_PATH, else <LocalApplicationData>/ghost-room; created on demand.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ghost-room");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The host loads the scene at the end of the frame.
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        /// <summary>
        /// Only prints the address; Unity hands it to the device, which opens it in a browser or
        /// the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: the device was asked to open " + url); }

        // There is no renderer: a black PNG of Screen's size.
        public static void CaptureScreenshot(string filename)
        {
            int w = Screen.width, h = Screen.height;
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(new byte[(w * 3 + 1) * h]);
            var ihdr = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(ihdr, w);
            BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), h);
            ihdr[8] = 8;   // bit depth
            ihdr[9] = 2;   // RGB
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            // The file is complete when this returns; Unity takes the capture at the end of the
            // frame, so its file appears only later.
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), png.ToArray());
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(buf, data.Length);
            s.Write(buf);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BinaryPrimitives.WriteUInt32BigEndian(buf, ~crc);
            s.Write(buf);
        }
    }

    public static class Time
    {
        public static float deltaTime => Host.deltaTime;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)Host.time;
        public static float timeSinceLevelLoad => (float)(Host.time - Host.levelStart);
    }

    // What Host.SetMouse set: button 0 only.
    public static class Input
    {
        internal static Vector3 position;
        internal static bool downNext, downNow;

        public static Vector3 mousePosition => position;
        public static bool GetMouseButtonDown(int button) => button == 0 && downNow;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1136 by 640; Unity gives the current size of the screen or window, which can
        /// change, for example with orientation.
        /// </summary>
        public static int width => 1136;
        public static int height => 640;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
        public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
    }

    // Kept as JSON in <persistentDataPath>/playerprefs.json, written on each Set.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        // A missing or unreadable file reads as an empty store, as Unity's PlayerPrefs never throws.
        static Dictionary<string, string> Values => values ??= Read() ?? new Dictionary<string, string>();

        static Dictionary<string, string> Read()
        {
            try { return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)); }
            catch (Exception e) when (e is IOException || e is JsonException) { return null; }
        }

        internal static void ResetCache() { values = null; }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting writes them.
            Save();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        // What the host registered under path, else a text file under <app>/Resources as a TextAsset, else null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Host.Resource(path);
            if (asset != null) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string ext in new[] { ".txt", ".json" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Taken from the .NET GC's available-memory limit in MB, not the device's physical RAM
        /// that Unity reports.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1024 / 1024);
    }

    public static class Profiler
    {
        public static uint usedHeapSize => (uint)GC.GetTotalMemory(false);
    }
}
