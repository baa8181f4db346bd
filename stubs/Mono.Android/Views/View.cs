// Part of the stand-in for Mono.Android: Android.Views.View, the base of the native widgets, and Window. No native view
// is drawn on this device: Xamarin.Forms pages are shown as text by the device, and the window's decor view is that
// text screen.
using System;
using System.Linq;
using Android.Graphics;

namespace Android.Views
{
    public class View
    {
        /// <summary>
        /// The top view of the hierarchy the view is in; views here have no parent.
        /// </summary>
        public View RootView => this;

        public virtual int Width => 0;

        public virtual int Height => 0;

        /// <summary>
        /// Draws the view into the canvas's bitmap.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
        }
    }

    /// <summary>
    /// An activity's window.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// The top view of the window: the device's screen.
        /// </summary>
        public View DecorView { get; } = new ScreenView();

        /// <summary>
        /// The device's screen text (DeviceHost.ScreenText), a character a cell of the bitmap it is drawn into.
        /// </summary>
        sealed class ScreenView : View
        {
            static string[] Lines() => DeviceHost.ScreenText().Replace("\r", "").TrimEnd('\n').Split('\n');

            public override int Width => Math.Max(1, Lines().Max(l => l.Length)) * Bitmap.CellWidth;

            public override int Height => Lines().Length * Bitmap.CellHeight;

            public override void Draw(Canvas canvas) => canvas.Bitmap.Lines = Lines();
        }
    }
}
