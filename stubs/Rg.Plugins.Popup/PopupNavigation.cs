// Stand-in for PopupNavigation of Rg.Plugins.Popup (assembly Rg.Plugins.Popup), which is not served: the popup
// stack above the app's pages. The device (stubs/Device) shows PopupStack on its screen. As on Android, an open
// popup hangs under Application.Current.MainPage, so the popup's own Navigation reaches the app's pages, and the
// pages below get no appearing or disappearing.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Opens and closes popups.
    /// </summary>
    public interface IPopupNavigation
    {
        /// <summary>
        /// Gets the open popups, the top one last. Read it on the UI thread.
        /// </summary>
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    /// <summary>
    /// Gives the popup stack.
    /// </summary>
    public static class PopupNavigation
    {
        /// <summary>
        /// Gets the popup stack of the app.
        /// </summary>
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    /// <summary>
    /// The popup stack; it changes only on the UI thread, because callers close popups from pool threads.
    /// </summary>
    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> popupStack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => popupStack.AsReadOnly();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            return OnMainThread(() =>
            {
                page.Parent = Application.Current.MainPage;
                page.IsPlatformEnabled = true;
                popupStack.Add(page);
                ((IPageController)page).SendAppearing();
            });
        }

        /// <summary>
        /// Closes the top popup; nothing happens when none is open.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                if (popupStack.Count > 0)
                    Remove(popupStack[popupStack.Count - 1]);
            });
        }

        /// <summary>
        /// Closes the popup; nothing happens when it is no longer open.
        /// </summary>
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            return OnMainThread(() =>
            {
                if (popupStack.Contains(page))
                    Remove(page);
            });
        }

        void Remove(PopupPage page)
        {
            popupStack.Remove(page);
            ((IPageController)page).SendDisappearing();
        }

        /// <summary>
        /// Runs the change on the UI thread; the task completes when it has run.
        /// </summary>
        static Task OnMainThread(Action change)
        {
            var done = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    change();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }
    }
}
