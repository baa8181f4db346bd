// Stand-in for PopupPage of Rg.Plugins.Popup (assembly Rg.Plugins.Popup), which is not served: a page shown
// above the app's pages through PopupNavigation. The device (stubs/Device) shows the popup stack and calls
// SendBackgroundClick when the area around the popup is tapped.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// A page shown above the app's pages.
    /// </summary>
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// Takes any value and drops what is no animation: six popups assign App.xaml's "PopupAnimation"
        /// resource, which is a Style, and a property typed IPopupAnimation fails the XAML loaded at run time.
        /// </summary>
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(object), typeof(PopupPage),
                coerceValue: (bindable, value) => value as IPopupAnimation);

        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        /// <summary>
        /// Gets or sets how the popup appears and disappears; only visual, so it is not played.
        /// </summary>
        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        /// <summary>
        /// Gets or sets whether a tap beside the popup closes it.
        /// </summary>
        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>
        /// Handles a tap beside the popup: closes it when CloseWhenBackgroundIsClicked.
        /// </summary>
        public Task SendBackgroundClick()
        {
            if (!CloseWhenBackgroundIsClicked)
                return Task.CompletedTask;
            return PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
