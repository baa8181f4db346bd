// Stand-in for AppInfo of Xamarin.Essentials (assembly Xamarin.Essentials); the served 1.8.1 throws on net10.0.
// As on Android, the version is the android:versionName of the head's manifest.
using System;
using System.IO;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Information about the app.
    /// </summary>
    public static class AppInfo
    {
        static readonly Lazy<string> versionString = new Lazy<string>(ReadVersionName);

        /// <summary>
        /// Gets the version of the app (android:versionName).
        /// </summary>
        public static string VersionString => versionString.Value;

        /// <summary>
        /// Reads the manifest the head copies beside its output, else the head's own one, looked for from the base
        /// directory upwards.
        /// </summary>
        static string ReadVersionName()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); !File.Exists(path) && dir != null; dir = dir.Parent)
                path = Path.Combine(dir.FullName, "002_CalroRaDroid", "Properties", "AndroidManifest.xml");
            if (!File.Exists(path))
                throw new FileNotFoundException("No AndroidManifest.xml beside the app or in 002_CalroRaDroid/Properties above it.");

            XNamespace android = "http://schemas.android.com/apk/res/android";
            return (string)XDocument.Load(path).Root.Attribute(android + "versionName");
        }
    }
}
