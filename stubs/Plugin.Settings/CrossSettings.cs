// Stand-in for CrossSettings of Xam.Plugins.Settings (assembly Plugin.Settings), which is not served. On Android the
// plugin keeps the settings in the app's shared preferences; here they are kept in a small JSON file in the home
// folder (on .NET 8 and later SpecialFolder.Personal is $HOME/Documents), so they survive a restart and a run with
// its own HOME starts clean.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>
    /// Gives the settings store of the device.
    /// </summary>
    public static class CrossSettings
    {
        /// <summary>
        /// Gets the settings store.
        /// </summary>
        public static ISettings Current { get; } = new SettingsImplementation(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Plugin.Settings.json"));
    }

    /// <summary>
    /// Settings kept as invariant text in a JSON file, rewritten on each change.
    /// </summary>
    class SettingsImplementation : ISettings
    {
        readonly string path;
        readonly object fileLock = new object();
        Dictionary<string, string> values;

        public SettingsImplementation(string path)
        {
            this.path = path;
        }

        public bool GetValueOrDefault(string key, bool defaultValue) =>
            Get(key) is string text ? bool.Parse(text) : defaultValue;

        public long GetValueOrDefault(string key, long defaultValue) =>
            Get(key) is string text ? long.Parse(text, CultureInfo.InvariantCulture) : defaultValue;

        public string GetValueOrDefault(string key, string defaultValue) => Get(key) ?? defaultValue;

        public bool AddOrUpdateValue(string key, bool value) => Set(key, value.ToString());

        public bool AddOrUpdateValue(string key, long value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public bool AddOrUpdateValue(string key, string value) => Set(key, value);

        string Get(string key)
        {
            lock (fileLock)
            {
                return Load().TryGetValue(key, out string text) ? text : null;
            }
        }

        bool Set(string key, string text)
        {
            lock (fileLock)
            {
                Load()[key] = text;
                File.WriteAllText(path, JsonSerializer.Serialize(values));
                return true;
            }
        }

        Dictionary<string, string> Load()
        {
            if (values == null)
            {
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }
            return values;
        }
    }
}
