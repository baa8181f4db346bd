// Part of the stand-in for Xamarin.Forms.Platform.Android: the platform of one activity. As on Android it shows the
// application's MainPage with the modal stack above it, tells pages when they appear and disappear, keeps the
// alerts, action sheets and prompts that pages ask for (here until the device answers them), and handles back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Shows the pages of an activity. It is the application's navigation for modal pages.
    /// </summary>
    public class Platform : INavigation, IDisposable
    {
        readonly List<Page> modals = new List<Page>();
        readonly List<object> dialogs = new List<object>();
        Page shownFront;
        Page shownPage;

        internal Platform()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, arguments) => AddDialog(arguments));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (sender, arguments) => AddDialog(arguments));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (sender, arguments) => AddDialog(arguments));
        }

        /// <summary>
        /// The root page: the application's MainPage.
        /// </summary>
        public Page Page { get; private set; }

        /// <summary>
        /// The page in front: the top modal page, else the root page.
        /// </summary>
        public Page CurrentPage => modals.LastOrDefault() ?? Page;

        /// <summary>
        /// The open alerts (AlertArguments), action sheets (ActionSheetArguments) and prompts (PromptArguments),
        /// oldest first; the device answers them with Answer.
        /// </summary>
        public IReadOnlyList<object> Dialogs
        {
            get
            {
                lock (dialogs)
                    return dialogs.ToList();
            }
        }

        public IReadOnlyList<Page> ModalStack => modals.ToList();

        public IReadOnlyList<Page> NavigationStack => new Page[0];

        /// <summary>
        /// Closes an alert with the button chosen: true for Accept, false for Cancel.
        /// </summary>
        public void Answer(AlertArguments alert, bool accepted)
        {
            if (RemoveDialog(alert))
                alert.SetResult(accepted);
        }

        /// <summary>
        /// Closes an action sheet with the text of the button chosen.
        /// </summary>
        public void Answer(ActionSheetArguments actionSheet, string button)
        {
            if (RemoveDialog(actionSheet))
                actionSheet.SetResult(button);
        }

        /// <summary>
        /// Closes a prompt with the text entered, or null when it was cancelled.
        /// </summary>
        public void Answer(PromptArguments prompt, string text)
        {
            if (RemoveDialog(prompt))
                prompt.SetResult(text);
        }

        /// <summary>
        /// Shows a new root page; the modal pages are closed.
        /// </summary>
        internal void SetPage(Page page)
        {
            if (page == Page)
                return;
            ((IPageController)shownFront)?.SendDisappearing();
            shownFront = shownPage = null;
            foreach (var modal in modals)
                Unhook(modal);
            modals.Clear();
            if (Page != null)
                Unhook(Page);
            Page = page;
            if (page != null)
                Hook(page);
            UpdateShown();
        }

        /// <summary>
        /// Passes back to the page in front; false when no page used it.
        /// </summary>
        internal bool SendBackButtonPressed() => CurrentPage?.SendBackButtonPressed() ?? false;

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            SetPage(null);
        }

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        public Task PushModalAsync(Page modal, bool animated)
        {
            modals.Add(modal);
            Hook(modal);
            UpdateShown();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var modal = modals.Last();
            modals.Remove(modal);
            Unhook(modal);
            UpdateShown();
            return Task.FromResult(modal);
        }

        public void InsertPageBefore(Page page, Page before) => throw NotGlobal(nameof(InsertPageBefore));

        public Task<Page> PopAsync() => throw NotGlobal(nameof(PopAsync));

        public Task<Page> PopAsync(bool animated) => throw NotGlobal(nameof(PopAsync));

        public Task PopToRootAsync() => throw NotGlobal(nameof(PopToRootAsync));

        public Task PopToRootAsync(bool animated) => throw NotGlobal(nameof(PopToRootAsync));

        public Task PushAsync(Page page) => throw NotGlobal(nameof(PushAsync));

        public Task PushAsync(Page page, bool animated) => throw NotGlobal(nameof(PushAsync));

        public void RemovePage(Page page) => throw NotGlobal(nameof(RemovePage));

        static Exception NotGlobal(string name) =>
            new InvalidOperationException(name + " is not supported globally on Android, please use a NavigationPage.");

        void AddDialog(object arguments)
        {
            lock (dialogs)
                dialogs.Add(arguments);
        }

        bool RemoveDialog(object arguments)
        {
            lock (dialogs)
                return dialogs.Remove(arguments);
        }

        /// <summary>
        /// Enables a page for the platform (so its alerts are sent) and follows its navigation when it is a
        /// NavigationPage.
        /// </summary>
        void Hook(Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigationPage)
            {
                foreach (var child in navigationPage.Navigation.NavigationStack)
                    child.IsPlatformEnabled = true;
                var controller = (INavigationPageController)navigationPage;
                controller.PushRequested += OnPushRequested;
                controller.InsertPageBeforeRequested += OnInsertPageBeforeRequested;
                controller.PopRequested += OnPopRequested;
                controller.PopToRootRequested += OnNavigated;
                controller.RemovePageRequested += OnNavigated;
            }
        }

        void Unhook(Page page)
        {
            if (page is NavigationPage navigationPage)
            {
                var controller = (INavigationPageController)navigationPage;
                controller.PushRequested -= OnPushRequested;
                controller.InsertPageBeforeRequested -= OnInsertPageBeforeRequested;
                controller.PopRequested -= OnPopRequested;
                controller.PopToRootRequested -= OnNavigated;
                controller.RemovePageRequested -= OnNavigated;
            }
        }

        void OnPushRequested(object sender, NavigationRequestedEventArgs e)
        {
            e.Page.IsPlatformEnabled = true;
            OnNavigated(sender, e);
        }

        void OnInsertPageBeforeRequested(object sender, NavigationRequestedEventArgs e)
        {
            e.Page.IsPlatformEnabled = true;
            OnNavigated(sender, e);
        }

        /// <summary>
        /// As on Android, a pop of the page shown ends only after it has disappeared and the page beneath it has
        /// appeared.
        /// </summary>
        void OnPopRequested(object sender, NavigationRequestedEventArgs e)
        {
            var stack = ((NavigationPage)sender).Navigation.NavigationStack;
            if (sender == CurrentPage && e.Page == shownPage && stack.Count > 1)
            {
                ((IPageController)shownPage).SendDisappearing();
                shownPage = stack[stack.Count - 2];
                ((IPageController)shownPage).SendAppearing();
            }
            OnNavigated(sender, e);
        }

        /// <summary>
        /// Lets a NavigationPage change its stack at once (no animation) and updates the shown page once the
        /// change is done: a pop is asked for before the page is removed.
        /// </summary>
        void OnNavigated(object sender, NavigationRequestedEventArgs e)
        {
            e.Task = Task.FromResult(true);
            DeviceHost.Post(UpdateShown);
        }

        /// <summary>
        /// Sends Disappearing to the page that was shown and Appearing to the one shown now: the current page of
        /// the NavigationPage in front, or the page in front itself.
        /// </summary>
        void UpdateShown()
        {
            var front = CurrentPage;
            var page = (front as NavigationPage)?.CurrentPage ?? front;
            if (front == shownFront && page == shownPage)
                return;
            if (front != shownFront)
            {
                ((IPageController)shownFront)?.SendDisappearing();
                shownFront = front;
                shownPage = page;
                ((IPageController)front)?.SendAppearing();
            }
            else
            {
                ((IPageController)shownPage)?.SendDisappearing();
                shownPage = page;
                ((IPageController)page)?.SendAppearing();
            }
        }
    }
}
