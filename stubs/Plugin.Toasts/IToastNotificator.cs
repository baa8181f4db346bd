// Stand-in for the notification types of Toasts.Forms.Plugin (assembly Plugin.Toasts), which is not served: only
// a title and a description, all the app's toasts carry.
using System.Threading.Tasks;

namespace Plugin.Toasts
{
    /// <summary>
    /// What a toast shows.
    /// </summary>
    public interface INotificationOptions
    {
        /// <summary>
        /// Gets the title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the text below the title.
        /// </summary>
        string Description { get; }
    }

    /// <summary>
    /// What a toast shows.
    /// </summary>
    public class NotificationOptions : INotificationOptions
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the text below the title.
        /// </summary>
        public string Description { get; set; }
    }

    /// <summary>
    /// The outcome of a toast.
    /// </summary>
    public interface INotificationResult
    {
    }

    /// <summary>
    /// The outcome of a toast.
    /// </summary>
    public class NotificationResult : INotificationResult
    {
    }

    /// <summary>
    /// Shows toasts.
    /// </summary>
    public interface IToastNotificator
    {
        /// <summary>
        /// Shows a toast.
        /// </summary>
        Task<INotificationResult> Notify(INotificationOptions options);
    }
}
