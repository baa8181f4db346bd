// Stand-in for MessagingService of FormsToolkit (assembly FormsToolkit), which is not served: a small in-process
// messenger that calls the subscribers of a message when it is sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormsToolkit
{
    /// <summary>
    /// Sends messages to their subscribers.
    /// </summary>
    public class MessagingService
    {
        readonly List<(string Message, Action<MessagingService> Callback)> subscriptions = new List<(string, Action<MessagingService>)>();

        /// <summary>
        /// Gets the messenger of the app.
        /// </summary>
        public static MessagingService Current { get; } = new MessagingService();

        /// <summary>
        /// Calls the callback each time the message is sent.
        /// </summary>
        public void Subscribe(string message, Action<MessagingService> callback)
        {
            lock (subscriptions)
                subscriptions.Add((message, callback));
        }

        /// <summary>
        /// Sends the message to its subscribers.
        /// </summary>
        public void SendMessage(string message)
        {
            List<Action<MessagingService>> callbacks;
            lock (subscriptions)
                callbacks = subscriptions.Where(s => s.Message == message).Select(s => s.Callback).ToList();
            foreach (var callback in callbacks)
                callback(this);
        }
    }
}
