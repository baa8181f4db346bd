// Stand-in for Crashes of the Microsoft.AppCenter.Crashes SDK (assembly Microsoft.AppCenter.Crashes), which is not
// served. Instead of uploading a report it writes it to standard error, once the app has started the service.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// The crash reporting service of App Center.
    /// </summary>
    public static class Crashes
    {
        /// <summary>
        /// Reports a handled error with optional properties.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (!AppCenter.IsStarted(typeof(Crashes)))
                return;

            string details = properties == null ? "" : " " + string.Join(", ", properties);
            Console.Error.WriteLine($"[crash report] {exception}{details}");
        }
    }
}
