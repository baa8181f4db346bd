/*
 * Shows a list of activities that can be searched by typed text or by a scanned barcode, and opens
 * the details page for a chosen activity. The page creates its own ActivityViewModel as the
 * binding context. Toolbar taps, a tap-to-refresh gesture, search and scan all go through that
 * view model's load and search commands. When a search leaves exactly one activity, that
 * activity's details page opens straight away. Each time the page appears, it reloads the list,
 * clears the search box and focuses it.
 */
using CalroRa.Helpers;
using static CalroRa.Models.Settings;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using ZXing.Net.Mobile.Forms;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityDockModePage : ContentPage
    {
        ActivityViewModel VM { get; }

        public ActivityDockModePage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            ToolbarItem optionsButton;
            if(Device.RuntimePlatform == "UWP")
            {
                // Only on UWP is a Refresh button added. It passes true to the load command when
                // the list is empty, so an empty list gives firstLoad true and a filled one gives
                // false.
                ToolbarItems.Add(ToolBarHelper.GenerateToolbarButton(Helpers.AppHelper.getCurLngLbl("Refresh"), new Command(() =>
                {
                    var firstLoad = !VM.ActivityList.Any();
                    VM.LoadActivitiesCommand.Execute(firstLoad);
                }), ToolBarHelper.ToolbarSide.right, true));
            }

            optionsButton = ToolBarHelper.GenerateToolbarButton(Helpers.AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                await Navigation.PushPopupAsync(new QuickNavigationPopup(null, false));
            }), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(optionsButton);

            // VM is set here, after the toolbar commands are built, but their lambdas read VM only
            // when tapped, so by then it holds this view model.
            this.BindingContext = VM = new ActivityViewModel();

            VM.AuthenticatedUser = AzureADUserInfo.DisplayableId;

            var gesture = new TapGestureRecognizer();
            gesture.Tapped += (s, e) => 
            {
                VM.LoadActivitiesCommand.Execute(true);              
            };
            TapToRefresh.GestureRecognizers.Add(gesture);
        }

        async void SearchScanTapped(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage();

            await Navigation.PushAsync(scanPage);

            // Scanning is switched off first, then the page pop and the search box update are
            // posted to the main thread, where UI changes must run.
            scanPage.OnScanResult += (result) =>
            {
                scanPage.IsScanning = false;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    Search.Text = result.Text;
                    VM.SearchCommand.Execute(null);

                    // With a Count of 1 the details page opens directly; with 0 or 2 or more
                    // matches the user stays on the filtered list.
                    if (VM.ActivityList.Count == 1)
                    {
                        var activity = VM.ActivityList.First();
                        await Navigation.PushAsync(new ActivityDetailsPage(activity));
                    }
                });
            };
        }

        async void SearchTapped(object sender, EventArgs e)
        {
            VM.SearchCommand.Execute(null);

            if (VM.ActivityList.Count == 1)
            {
                var activity = VM.ActivityList.First();
                await Navigation.PushAsync(new ActivityDetailsPage(activity));
            }
        }

        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs arg)
        {
            // SelectedItem can be null or not an SYTATIAActivity, in which case nothing is pushed.
            var activity = arg.SelectedItem as SYTATIAActivity;
            if (activity == null) { return; }
            await Navigation.PushAsync(new ActivityDetailsPage(activity));
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The load command runs with true every time the page appears, and the search box is
            // emptied only after that load has finished.
            await VM.ExecuteLoadActivitesCommand(true);
            Search.Text = "";
            // Queuing Focus through a background task and then the main thread defers it until
            // after the rest of OnAppearing has run.
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Search.Focus();
                });
            });
        }
    }
}
