// Part of the stand-in for Mono.Android: Android.Views.View, the base of the native widgets. No native view is
// drawn on this device: Xamarin.Forms pages are shown as text by the device.
namespace Android.Views
{
    public class View
    {
    }
}
