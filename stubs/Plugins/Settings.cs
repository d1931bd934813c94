// Stand-in for the Plugin.Settings phone plugin (Xam.Plugins.Settings): the phone's preferences,
// kept as a key/value file in the app's documents folder so that values last between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only string, int and bool overloads exist here, with no file-name argument; the real
    /// interface also handles other value types and can remove or clear keys.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, bool value);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        static readonly ISettings current = new FileSettings();

        public static ISettings Current
        {
            get { return current; }
        }
    }

    /// <summary>
    /// Every read loads the file and every write saves it, so the file always holds the values.
    /// </summary>
    class FileSettings : ISettings
    {
        static readonly object gate = new object();

        static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "settings.json"); }
        }

        static Dictionary<string, string> Load()
        {
            string path = FilePath;
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
        }

        static string Get(string key)
        {
            lock (gate)
            {
                string value;
                return Load().TryGetValue(key, out value) ? value : null;
            }
        }

        static bool Set(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
                return true;
            }
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return Get(key) ?? defaultValue;
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value);
        }

        public bool GetValueOrDefault(string key, bool defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : bool.Parse(value);
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            return Set(key, value ?? string.Empty);
        }

        public bool AddOrUpdateValue(string key, int value)
        {
            return Set(key, value.ToString());
        }

        public bool AddOrUpdateValue(string key, bool value)
        {
            return Set(key, value.ToString());
        }
    }
}
