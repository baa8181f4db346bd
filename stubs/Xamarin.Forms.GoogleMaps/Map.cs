// Stand-in for Map of Xamarin.Forms.GoogleMaps (assembly Xamarin.Forms.GoogleMaps), which is not served. The app
// creates a map only on UWP, so here it is a plain view that holds its camera, region, pins and lines.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A map showing pins and lines.
    /// </summary>
    public class Map : View
    {
        /// <summary>
        /// Gets or sets where the camera looks when the map first shows.
        /// </summary>
        public CameraUpdate InitialCameraUpdate { get; set; }

        /// <summary>
        /// Gets the region last moved to.
        /// </summary>
        public MapSpan VisibleRegion { get; private set; }

        public IList<Pin> Pins { get; } = new List<Pin>();

        public IList<Polyline> Polylines { get; } = new List<Polyline>();

        /// <summary>
        /// Raised when a pin is tapped.
        /// </summary>
        public event EventHandler<PinClickedEventArgs> PinClicked;

        /// <summary>
        /// Moves the camera to show the region.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
        }

        /// <summary>
        /// Reports a tap on the pin; returns whether a handler handled it.
        /// </summary>
        public bool SendPinClicked(Pin pin)
        {
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            return args.Handled;
        }
    }

    /// <summary>
    /// The tapped pin; a handler sets Handled when it has dealt with the tap.
    /// </summary>
    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }

        public bool Handled { get; set; }
    }
}
