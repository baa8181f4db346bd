// Stand-in for NavigationExtension of Rg.Plugins.Popup (assembly Rg.Plugins.Popup), which is not served: the
// page's Navigation opens and closes popups on the one popup stack of PopupNavigation.Instance.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>
    /// Popup navigation from a page's Navigation.
    /// </summary>
    public static class NavigationExtension
    {
        /// <summary>
        /// Opens the popup above the pages.
        /// </summary>
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        /// <summary>
        /// Closes the top popup.
        /// </summary>
        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }

        /// <summary>
        /// Closes the popup wherever it is on the stack.
        /// </summary>
        public static Task RemovePopupPageAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.RemovePageAsync(page, animate);
        }
    }
}
