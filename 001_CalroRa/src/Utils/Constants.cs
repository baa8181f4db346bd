using System;

namespace CalroRa.Utils
{
    /// <summary>
    /// Fixed values shared by models and pages.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The server's empty date (1900-01-01T00:00:00Z): a stop not arrived or departed, an
        /// activity not started.
        /// </summary>
        public static readonly DateTime MinDate = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Navigation bar colour of a connection without its own colour.
        /// </summary>
        public const string DefaultThemeColor = "#183C57";

        /// <summary>
        /// Colours of the arrival and departure marks of a stop.
        /// </summary>
        public static class StopColors
        {
            /// <summary>
            /// Recorded while connected.
            /// </summary>
            public const string CONNECTED_COLOR = "#4A8E38";

            /// <summary>
            /// Recorded offline and queued.
            /// </summary>
            public const string NOTCONNECTED_COLOR = "#E69500";
        }
    }
}
