// Stand-in for AppCenter of the Microsoft.AppCenter SDK (assembly Microsoft.AppCenter), which is not served. It
// contacts no server: it only records which services the app started, so that Crashes reports only once started.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    /// <summary>
    /// Starts the App Center services.
    /// </summary>
    public static class AppCenter
    {
        static readonly HashSet<Type> started = new HashSet<Type>();

        /// <summary>
        /// Starts the given services (typeof(Analytics), typeof(Crashes)) for the app.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            lock (started)
                started.UnionWith(services);
        }

        /// <summary>
        /// Tells whether the service has been started.
        /// </summary>
        internal static bool IsStarted(Type service)
        {
            lock (started)
                return started.Contains(service);
        }
    }
}
