// Part of the stand-in for Xamarin.Forms.Platform.Android: Forms.Init and Forms.SetFlags, which start Xamarin.Forms
// for an activity. As on Android, Init sets the platform services and device info, and registers the
// [assembly: Dependency] implementations of the app's assemblies.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Android;
using Xamarin.Forms.Internals;
using Context = Android.Content.Context;
using Bundle = Android.OS.Bundle;

namespace Xamarin.Forms
{
    /// <summary>
    /// Starts Xamarin.Forms on the device.
    /// </summary>
    public static class Forms
    {
        static string[] flags;
        static Thread initializedOn;

        /// <summary>
        /// Whether Init ran in this run of the app (on its main thread).
        /// </summary>
        static bool IsInitialized => initializedOn != null && initializedOn == DeviceHost.MainThread;

        /// <summary>
        /// Sets the experimental flags Init passes on; only before Init.
        /// </summary>
        public static void SetFlags(params string[] flags)
        {
            if (IsInitialized)
                throw new InvalidOperationException("SetFlags must be called before Init");
            Forms.flags = flags;
        }

        /// <summary>
        /// Starts Xamarin.Forms for the activity. Only loaded assemblies are scanned for [assembly: Dependency],
        /// so the activity's assembly and the ones it references are loaded first.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            LoadReferences(activity.GetType().Assembly);
            Device.PlatformServices = new Platform.Android.AndroidPlatformServices();
            Device.Info = new Platform.Android.AndroidDeviceInfo();
            if (flags != null)
                Device.SetFlags(flags);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.ResourcesProvider>();
            Registrar.RegisterAll(new Type[0]);
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            initializedOn = DeviceHost.MainThread;
        }

        /// <summary>
        /// Loads the assembly's references, and theirs, leaving out the framework's.
        /// </summary>
        static void LoadReferences(Assembly assembly)
        {
            var seen = new HashSet<string>();
            var pending = new Stack<Assembly>();
            pending.Push(assembly);
            while (pending.Count > 0)
            {
                foreach (var name in pending.Pop().GetReferencedAssemblies())
                {
                    if (name.Name.StartsWith("System") || name.Name == "netstandard" || name.Name == "mscorlib" || !seen.Add(name.Name))
                        continue;
                    try
                    {
                        pending.Push(Assembly.Load(name));
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                    }
                }
            }
        }
    }
}
