// Part of the stand-in for Mono.Android (the Android API of Xamarin.Android), which needs an Android device.
// DeviceHost is the device's way into the stand-in: it runs the main thread and its Looper (the UI loop), keeps the
// activity back stack, and gives the device (stubs/Device) its entry points. It has no Android counterpart.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;

namespace Android
{
    /// <summary>
    /// The device side of the Android stand-in. Launch starts the app on a new main thread; the other members work on
    /// that thread. Code on the main thread runs one item at a time from its queue, so <c>await</c> in page code
    /// returns to it.
    /// </summary>
    public static class DeviceHost
    {
        static MainLooper looper;
        static Func<string> screen;

        /// <summary>
        /// Activities that were started and not finished; the last one is in front. Changed on the main thread,
        /// under its own lock so that the device can read it from its thread.
        /// </summary>
        static readonly List<Activity> backStack = new List<Activity>();

        /// <summary>
        /// Raised on the main thread when a posted item throws, where Android would stop the app.
        /// The device keeps running and shows the error.
        /// </summary>
        public static event Action<Exception> Crashed;

        /// <summary>
        /// The main thread of the running app, or null before Launch.
        /// </summary>
        public static Thread MainThread => looper?.Thread;

        /// <summary>
        /// Whether the caller runs on the main thread.
        /// </summary>
        public static bool IsMainThread => looper != null && Thread.CurrentThread == looper.Thread;

        /// <summary>
        /// The activity in front, or null once the last one has finished (the app is closed).
        /// </summary>
        public static Activity CurrentActivity
        {
            get
            {
                lock (backStack)
                    return backStack.LastOrDefault();
            }
        }

        /// <summary>
        /// Async void methods (page event handlers) started on the main thread and not completed yet; the device
        /// waits for them to settle.
        /// </summary>
        public static int PendingOperations => looper?.PendingOperations ?? 0;

        /// <summary>
        /// How long the main thread has had nothing to do; zero while an item runs or waits in the queue.
        /// </summary>
        public static TimeSpan IdleTime => looper?.IdleTime ?? TimeSpan.Zero;

        /// <summary>
        /// The device's screen as text (an activity's window shows it); empty until the device gives it with
        /// SetScreen.
        /// </summary>
        internal static string ScreenText() => screen?.Invoke() ?? string.Empty;

        /// <summary>
        /// Gives where ScreenText comes from: the device's screen, or null when no device shows one.
        /// </summary>
        public static void SetScreen(Func<string> source) => screen = source;

        /// <summary>
        /// Starts the app as the launcher does: a new main thread and an empty back stack, then creates the activity
        /// and calls its OnCreate(null) and OnStart on that thread. A previous run's activities are finished and its
        /// main thread is stopped.
        /// </summary>
        public static void Launch(Type activityType)
        {
            if (looper != null)
            {
                Invoke(() =>
                {
                    while (CurrentActivity is Activity activity)
                        activity.Finish();
                });
                looper.Quit();
            }
            looper = new MainLooper();
            Invoke(() => Start(activityType, null));
        }

        /// <summary>
        /// Queues an action on the main thread and returns at once.
        /// </summary>
        public static void Post(Action action) => looper.Post(_ => action(), null);

        /// <summary>
        /// Runs an action on the main thread and waits for it; on the main thread it runs at once.
        /// Its exception is thrown to the caller.
        /// </summary>
        public static void Invoke(Action action) => Invoke<object>(() =>
        {
            action();
            return null;
        });

        /// <summary>
        /// Runs a function on the main thread and returns its result; on the main thread it runs at once.
        /// Its exception is thrown to the caller.
        /// </summary>
        public static T Invoke<T>(Func<T> func)
        {
            if (looper == null || IsMainThread)
                return func();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                looper.Post(_ =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    done.Set();
                }, null);
                done.Wait();
            }
            if (error != null)
                throw error;
            return result;
        }

        /// <summary>
        /// Presses the back button: calls OnBackPressed of the activity in front.
        /// </summary>
        public static void PressBack() => Invoke(() => CurrentActivity?.OnBackPressed());

        /// <summary>
        /// Reports a position, as the GPS provider does: the location service hands it to its listeners on the main
        /// thread.
        /// </summary>
        public static void SetLocation(double latitude, double longitude) =>
            Invoke(() => Locations.LocationManager.Instance.Report(new Locations.Location { Latitude = latitude, Longitude = longitude }));

        /// <summary>
        /// Creates an activity, puts it in front and calls OnCreate and OnStart; a NoHistory caller is finished, as it leaves
        /// the screen.
        /// </summary>
        internal static void Start(Type activityType, Activity caller)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            lock (backStack)
                backStack.Add(activity);
            activity.OnCreate(null);
            activity.OnStart();
            var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(caller?.GetType() ?? typeof(object), typeof(ActivityAttribute));
            if (attribute != null && attribute.NoHistory)
                caller.Finish();
        }

        /// <summary>
        /// Takes a finished activity off the back stack; false when it was not on it.
        /// </summary>
        internal static bool Remove(Activity activity)
        {
            lock (backStack)
                return backStack.Remove(activity);
        }

        /// <summary>
        /// The main thread's message queue, as the Android Looper, and the SynchronizationContext of that thread.
        /// </summary>
        sealed class MainLooper : SynchronizationContext
        {
            readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            int pendingOperations;
            int running;
            long lastWork = Environment.TickCount64;

            public Thread Thread { get; }

            public int PendingOperations => Volatile.Read(ref pendingOperations);

            public TimeSpan IdleTime => queue.Count > 0 || Volatile.Read(ref running) != 0
                ? TimeSpan.Zero
                : TimeSpan.FromMilliseconds(Environment.TickCount64 - Interlocked.Read(ref lastWork));

            public MainLooper()
            {
                Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                Thread.Start();
            }

            /// <summary>
            /// Queues an item; after Quit (a new run of the app has started) items of the old run are dropped.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    queue.Add((d, state));
                }
                catch (InvalidOperationException)
                {
                }
            }

            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            public override void OperationStarted() => Interlocked.Increment(ref pendingOperations);

            public override void OperationCompleted() => Interlocked.Decrement(ref pendingOperations);

            public override SynchronizationContext CreateCopy() => this;

            public void Quit() => queue.CompleteAdding();

            void Loop()
            {
                SetSynchronizationContext(this);
                foreach (var (callback, state) in queue.GetConsumingEnumerable())
                {
                    Volatile.Write(ref running, 1);
                    try
                    {
                        callback(state);
                    }
                    catch (Exception ex)
                    {
                        Util.Log.Error("AndroidRuntime", "FATAL EXCEPTION: main " + ex);
                        Crashed?.Invoke(ex);
                    }
                    finally
                    {
                        Interlocked.Exchange(ref lastWork, Environment.TickCount64);
                        Volatile.Write(ref running, 0);
                    }
                }
            }
        }
    }
}
