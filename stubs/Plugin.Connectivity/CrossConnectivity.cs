// Stand-in for CrossConnectivity of Xam.Plugin.Connectivity (assembly Plugin.Connectivity), which is not served.
// On Android the plugin follows the system's network state; here the device (stubs/Device, `network on|off`)
// sets it through SetConnected. The device starts connected.
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    /// <summary>
    /// Gives the network connection of the device.
    /// </summary>
    public static class CrossConnectivity
    {
        static readonly ConnectivityImplementation current = new ConnectivityImplementation();

        /// <summary>
        /// Gets the network connection.
        /// </summary>
        public static IConnectivity Current => current;

        /// <summary>
        /// Sets the network state, as the system does when the network comes or goes; a change raises
        /// ConnectivityChanged.
        /// </summary>
        public static void SetConnected(bool isConnected) => current.SetConnected(isConnected);
    }

    /// <summary>
    /// The connection state, changed only by the device.
    /// </summary>
    class ConnectivityImplementation : IConnectivity
    {
        readonly object stateLock = new object();

        public bool IsConnected { get; private set; } = true;

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        public void SetConnected(bool isConnected)
        {
            lock (stateLock)
            {
                if (IsConnected == isConnected)
                    return;
                IsConnected = isConnected;
            }
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = isConnected });
        }
    }
}
