// Stand-in for UnityEngine (the Unity engine): Time, Screen, Input, Debug, PlayerPrefs, Resources, Application, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    // Fixed 30 frames a second of game time.
    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Engine.time;
        public static float deltaTime => timeScale / 30f;
        public static float unscaledDeltaTime => 1 / 30f;
        public static float unscaledTime => (float)Engine.utime;
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed, where Unity reports the device's screen; the ads tests expect a
        /// 320x50 dp banner to be 640x100 pixels at this dpi.
        /// </summary>
        public static int width => 800;
        public static int height => 1280;
        public static float dpi => 320;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    // Fed by Engine.SetPointer / Engine.PressKey.
    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        /// <summary>
        /// Only button 0 is ever reported, so the right and middle buttons always read as not held,
        /// unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.held;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.downEdge;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.upEdge;
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
    }

    // Kept in a JSON file: $PLAYERPREFS, else <LocalApplicationData>/Game/playerprefs.json; read lazily, written by Save.
    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true };
        static Data data;
        static string loadedFrom;

        public static string FilePath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PLAYERPREFS");
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "playerprefs.json") : p;
            }
        }
        static Data D
        {
            get
            {
                var path = FilePath;
                if (data == null || path != loadedFrom)
                {
                    data = File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path), opts) : new Data();
                    loadedFrom = path;
                }
                return data;
            }
        }
        static void Drop(string key) { D.ints.Remove(key); D.floats.Remove(key); D.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) => D.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => D.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Drop(key); D.ints[key] = value; }
        public static void SetFloat(string key, float value) { Drop(key); D.floats[key] = value; }
        public static void SetString(string key, string value) { Drop(key); D.strings[key] = value; }
        public static bool HasKey(string key) => D.ints.ContainsKey(key) || D.floats.ContainsKey(key) || D.strings.ContainsKey(key);
        public static void DeleteAll() { var d = D; d.ints.Clear(); d.floats.Clear(); d.strings.Clear(); }
        public static void Save()
        {
            var d = D;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(d, opts));
        }
    }

    // Reads Engine.ResourcesRoot: a text file is a TextAsset, a .json file asked as a ScriptableObject type is that
    // type filled by JsonUtility, a file asked as AudioClip is a placeholder clip (length 1 s); prefabs are registered.
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        internal static void Clear() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && Engine.prefabs.TryGetValue(path, out var p)) return p;
            var full = Path.Combine(Engine.ResourcesRoot, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var stem = Path.GetFileName(full);
            var file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"));
            return file == null ? null : Asset(file, type, false);
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var list = new List<Object>();
            var prefix = path.TrimEnd('/') + "/";
            if (type.IsAssignableFrom(typeof(GameObject)))
                list.AddRange(Engine.prefabs.Where(kv => kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).Select(kv => kv.Value));
            var dir = Path.Combine(Engine.ResourcesRoot, path);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
                {
                    var a = Asset(f, type, true);
                    if (a != null) list.Add(a);
                }
            return list.ToArray();
        }

        static Object Asset(string file, Type type, bool all)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            bool text = ext is "" or ".txt" or ".json" or ".bytes" or ".csv" or ".xml" or ".asset";
            Type kind =
                typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) && text ? type :
                (type == typeof(AudioClip) && !(all && text)) || (!text && type.IsAssignableFrom(typeof(AudioClip))) ? typeof(AudioClip) :
                text && type.IsAssignableFrom(typeof(TextAsset)) ? typeof(TextAsset) : null;
            if (kind == null) return null;
            if (cache.TryGetValue((file, kind), out var o)) return o;
            if (kind == typeof(AudioClip)) o = new AudioClip();
            else if (kind == typeof(TextAsset)) o = new TextAsset(File.ReadAllText(file));
            else { o = (Object)JsonUtility.FromJson(File.ReadAllText(file), kind); Engine.SetupFields(o, 0); }
            o.name = Path.GetFileNameWithoutExtension(file);
            return cache[(file, kind)] = o;
        }

        /// <summary>
        /// Returns an operation that does nothing and keeps the cache above filled, where Unity
        /// frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    // Plays the Android player.
    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static bool isEditor => false;
        /// <summary>
        /// This property can be set and is NotReachable until it is, while Unity's is read-only and
        /// reports the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        /// <summary>
        /// The language comes from the SYSTEM_LANGUAGE environment variable, matched without regard
        /// to case, and is English when the variable is unset or matches no name; Unity reports the
        /// device's language.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
        public static string version => "1.0";
        public static string unityVersion => "2019.4.40f1";
        /// <summary>
        /// Only prints the link after an "[url] " prefix and does not open it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    // System.Text.Json over the fields Unity serializes (public or [SerializeField]; no properties, no Object references).
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions
        {
            IncludeFields = true, AllowTrailingCommas = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Fields } }
        };
        static void Fields(JsonTypeInfo ti)
        {
            if (ti.Kind != JsonTypeInfoKind.Object) return;
            ti.Properties.Clear();
            foreach (var f in Engine.SerializedFields(ti.Type))
            {
                if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                var p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                ti.Properties.Add(p);
            }
            // New objects come from Engine.New, so ScriptableObject and MonoBehaviour types can be
            // filled here, while Unity's FromJson throws for them.
            if (ti.CreateObject == null && !ti.Type.IsAbstract && !ti.Type.IsValueType) ti.CreateObject = () => Engine.New(ti.Type);
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, opts);
    }
}
