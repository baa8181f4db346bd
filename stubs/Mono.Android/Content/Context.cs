// Part of the stand-in for Mono.Android: Android.Content.Context and Intent.
using System;

namespace Android.Content
{
    /// <summary>
    /// The app environment an activity runs in.
    /// </summary>
    public abstract class Context
    {
    }

    /// <summary>
    /// A request to start an activity, naming its class.
    /// </summary>
    public class Intent
    {
        /// <summary>
        /// The class of the activity to start.
        /// </summary>
        internal Type ActivityType { get; }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }
    }
}
