/*
 * Shows the driver's activity list and opens ActivityExecutionPage for a chosen activity. The
 * constructor builds the toolbar buttons, creates the ActivityViewModel that the page binds to and
 * every handler uses, and subscribes to its ActivityList. Each time the page appears it reloads
 * activities with the first-load flag set. When the list changes and an activity marked InUse is
 * found, the user is told it is in progress and taken to it, once per page instance. Selecting a
 * list item also opens the execution page behind a loading dialog.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityDriverModePage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and used as the binding context, so toolbar commands, tap
        /// refresh and list handlers all act on this one view model.
        /// </summary>
        ActivityViewModel VM { get; }

        /// <summary>
        /// Set once an in-progress activity has been announced, so later collection changes neither
        /// alert nor navigate again for this page instance.
        /// </summary>
        bool askedToContinue { get; set; }


        public ActivityDriverModePage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            ToolbarItem toolbar_allActivities = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("AllActivities"), new Command(() =>
            {
                // These toolbar commands do nothing while ActiveWorkerId is 0.
                if (Settings.ActiveWorkerId != 0)
                {
                    VM.ShowAllActivites();
                }
            }), ToolBarHelper.ToolbarSide.right, true);

            this.ToolbarItems.Add(toolbar_allActivities);

            ToolbarItem toolbar_filter = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Filter"), new Command(() =>
            {
                if (Settings.ActiveWorkerId != 0)
                {
                    VM.FilterActivites();
                }
            }), ToolBarHelper.ToolbarSide.right, true);

            this.ToolbarItems.Add(toolbar_filter);

            //if the device is UWP, then toolbarCommand to update is visible otherwise a pull refresh on gesture recon is there
            if (Device.RuntimePlatform == "UWP")
            {
                ToolbarItem toolbar_refresh = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Refresh"), new Command(() =>
                {
                    //If list is empty
                    var firstLoad = !VM.ActivityList.Any();
                    VM.LoadActivitiesCommand.Execute(firstLoad);
                }), ToolBarHelper.ToolbarSide.right, true);

                this.ToolbarItems.Add(toolbar_refresh);
            }

            ToolbarItem toolbar_options = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                await Navigation.PushPopupAsync(new Pages.QuickNavigationPopup(null, false));
            }), ToolBarHelper.ToolbarSide.right, true);

            this.ToolbarItems.Add(toolbar_options);

            // Assigned after the toolbar items are built, but the command lambdas read VM only
            // when they run, so they see this instance.
            BindingContext = VM = new ActivityViewModel();

            // Subscribed before any load, so the in-progress check runs on each change a load
            // makes to the list.
            VM.ActivityList.CollectionChanged += ActivityList_CollectionChanged;

            VM.AuthenticatedUser = Settings.AzureADUserInfo.DisplayableId;

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                // Tapping always reloads with the first-load flag true, whereas the UWP refresh
                // button passes true only when the list is empty.
                VM.LoadActivitiesCommand.Execute(true);
            };
            TapToRefresh.GestureRecognizers.Add(tapGestureRecognizer);
        }


        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, including when returning from the execution page.
            await VM.ExecuteLoadActivitesCommand(true);
        }

        async void ActivityList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            //Handle Non-completed Activity
            if (!askedToContinue)
            {
                // Takes the first activity with InUse set, or null when none is in use.
                SYTATIAActivity activityNonCompleted = (from x in VM.ActivityList
                                                    where x.InUse
                                                    select x).FirstOrDefault();

                if (activityNonCompleted != null)
                {
                    // Set before the await, so collection changes that arrive while the alert is
                    // open do not raise a second alert.
                    askedToContinue = true;
                    await UserDialogs.Instance.AlertAsync(activityNonCompleted.ActivityID + " " + AppHelper.getCurLngLbl("ActInProgressMsg"), "", AppHelper.getCurLngLbl("Ok"));

                    //Present Loading Dialog
                    UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

                    await Navigation.PushAsync(new ActivityExecutionPage(activityNonCompleted));
                }

            }
        }
        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs arg)
        {
            var activity = arg.SelectedItem as SYTATIAActivity;
            // A null selection, or an item that is not an SYTATIAActivity, is ignored.
            if (activity == null) { return; }

            //Present Loading Dialog
            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

            await Navigation.PushAsync(new ActivityExecutionPage(activity));
        }
    }
}
