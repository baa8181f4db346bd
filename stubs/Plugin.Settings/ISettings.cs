// Stand-in for the ISettings interface of Xam.Plugins.Settings (assembly Plugin.Settings), which is not served:
// only the overloads Models/Settings.cs calls.
namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// A persistent key-value store of the app's settings.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Gets the stored value of the key, or the default when none is stored.
        /// </summary>
        bool GetValueOrDefault(string key, bool defaultValue);

        /// <summary>
        /// Gets the stored value of the key, or the default when none is stored.
        /// </summary>
        long GetValueOrDefault(string key, long defaultValue);

        /// <summary>
        /// Gets the stored value of the key, or the default when none is stored.
        /// </summary>
        string GetValueOrDefault(string key, string defaultValue);

        /// <summary>
        /// Stores the value under the key.
        /// </summary>
        bool AddOrUpdateValue(string key, bool value);

        /// <summary>
        /// Stores the value under the key.
        /// </summary>
        bool AddOrUpdateValue(string key, long value);

        /// <summary>
        /// Stores the value under the key.
        /// </summary>
        bool AddOrUpdateValue(string key, string value);
    }
}
