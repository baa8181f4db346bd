// Stand-in for the abstractions of Xam.Plugin.Connectivity (assembly Plugin.Connectivity), which is not served:
// the connection state and its change event that App.xaml.cs uses.
using System;

namespace Plugin.Connectivity.Abstractions
{
    /// <summary>
    /// Handles a change of the network connection.
    /// </summary>
    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    /// <summary>
    /// Tells whether the device is connected after a change.
    /// </summary>
    public class ConnectivityChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets whether the device is connected.
        /// </summary>
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// The network connection of the device.
    /// </summary>
    public interface IConnectivity
    {
        /// <summary>
        /// Gets whether the device is connected.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Raised when the device connects or disconnects.
        /// </summary>
        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}
