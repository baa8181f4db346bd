// Stand-in for Xam.Plugins.Messaging (assembly Plugin.Messaging), which is not served: the phone dialer, SMS and
// e-mail members ActivityExecutionPage uses. On Android each request opens another app; here it is handed to the
// device (stubs/Device) through CrossMessaging.Requested, as a readable line ("call 555-0100").
using System;

namespace Plugin.Messaging
{
    /// <summary>
    /// Places phone calls.
    /// </summary>
    public interface IPhoneCallTask
    {
        /// <summary>
        /// Gets whether the device can place calls.
        /// </summary>
        bool CanMakePhoneCall { get; }

        /// <summary>
        /// Calls the number.
        /// </summary>
        void MakePhoneCall(string number, string name = null);
    }

    /// <summary>
    /// Sends text messages.
    /// </summary>
    public interface ISmsTask
    {
        /// <summary>
        /// Gets whether the device can send text messages.
        /// </summary>
        bool CanSendSms { get; }

        /// <summary>
        /// Opens a text message to the recipient.
        /// </summary>
        void SendSms(string recipient = null, string message = null);
    }

    /// <summary>
    /// Sends e-mails.
    /// </summary>
    public interface IEmailTask
    {
        /// <summary>
        /// Gets whether the device can send e-mails.
        /// </summary>
        bool CanSendEmail { get; }

        /// <summary>
        /// Opens an e-mail to the address.
        /// </summary>
        void SendEmail(string to, string subject = null, string message = null);
    }

    /// <summary>
    /// The messaging services of the device.
    /// </summary>
    public interface IMessaging
    {
        /// <summary>
        /// Gets the phone dialer.
        /// </summary>
        IPhoneCallTask PhoneDialer { get; }

        /// <summary>
        /// Gets the text messenger.
        /// </summary>
        ISmsTask SmsMessenger { get; }

        /// <summary>
        /// Gets the e-mail messenger.
        /// </summary>
        IEmailTask EmailMessenger { get; }
    }

    /// <summary>
    /// Gives the messaging services of the device.
    /// </summary>
    public static class CrossMessaging
    {
        /// <summary>
        /// Gets the messaging services.
        /// </summary>
        public static IMessaging Current { get; } = new MessagingImplementation();

        /// <summary>
        /// Raised with a description of each call, text message or e-mail the app asks for.
        /// </summary>
        public static event Action<string> Requested;

        internal static void Request(string description) => Requested?.Invoke(description);
    }

    /// <summary>
    /// Hands each request to the device.
    /// </summary>
    class MessagingImplementation : IMessaging, IPhoneCallTask, ISmsTask, IEmailTask
    {
        public IPhoneCallTask PhoneDialer => this;

        public ISmsTask SmsMessenger => this;

        public IEmailTask EmailMessenger => this;

        public bool CanMakePhoneCall => true;

        public bool CanSendSms => true;

        public bool CanSendEmail => true;

        public void MakePhoneCall(string number, string name = null) => CrossMessaging.Request("call " + number);

        public void SendSms(string recipient = null, string message = null) => CrossMessaging.Request("sms " + recipient);

        public void SendEmail(string to, string subject = null, string message = null) => CrossMessaging.Request("email " + to);
    }
}
