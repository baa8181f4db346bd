/*
 * Lets the user pick Driver or Dock mode, open the connections screen or sign out. On its first
 * appearance the page may skip straight to the page for the current App.Mode, and on UWP it
 * registers the background sync task. The mode buttons set App.Mode before navigating, which is
 * the value that first-appearance check reads.
 */
using CalroRa.Helpers;
using CalroRa.Interfaces;
using CalroRa.ViewModels;
using System;
using Xamarin.Forms;

namespace CalroRa.Pages
{
    public partial class ModeSelectionPage : ContentPage
    {
        ModeSelectionViewModel VM { get; }

        /// <summary>
        /// Guards the first-appearance work, since OnAppearing fires again each time a pushed page
        /// is popped back to this one.
        /// </summary>
        bool Init { get; set; } = false;

        public ModeSelectionPage(ModeSelectionViewModel modeSelectionVM)
        {
            InitializeComponent();
            var LogOutButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("SignOut"), new Command(SignOut), ToolBarHelper.ToolbarSide.right, true);
            this.ToolbarItems.Add(LogOutButton);
            this.BindingContext = VM = modeSelectionVM;
            
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // An opportunity to potentially switch to the driver or dock page directly
            if (!Init)
            {
                Init = true;
                // Auto-navigation happens only when ConnectionsPosition is 1; an App.Mode other
                // than "Driver" or "Dock" leaves the user here.
                if (VM.ConnectionsPosition == 1)
                {
                    switch (App.Mode)
                    {
                        case "Driver":
                            await Navigation.PushAsync(new ActivityDriverModePage());
                            break;
                        case "Dock":
                            await Navigation.PushAsync(new DockOptionsPage());
                            break;
                    }
                }

                // Register for the background service
                if (Device.RuntimePlatform == "UWP")
                {
                    App.SyncBackground = DependencyService.Get<ISyncBackground>();
                    await App.SyncBackground.registerTask();
                }
            }
        }

        private async void DriverModeClicked(object sender, EventArgs e)
        {
            App.Mode = "Driver";
            await Navigation.PushAsync(new ActivityDriverModePage());
        }

        private async void DockModeClicked(object sender, EventArgs e)
        {
            App.Mode = "Dock";
            await Navigation.PushAsync(new DockOptionsPage());
        }

        private async void ConnectionsClicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Extended.AXLENavigationPage(new ConnectionsPage()));
        }

        private async void SignOut()
        {
            // Logout is skipped without an active connection, but the return to authentication
            // happens either way.
            if (App.ActiveConnection != null)
            {
                AppHelper.Logout();
            }
            // Inserting AuthenticationPage beneath this page and then popping replaces this page,
            // so Back cannot return to it.
            Navigation.InsertPageBefore(new AuthenticationPage(), this);
            await Navigation.PopAsync();
            await ToastHelper.Success(AppHelper.getCurLngLbl("SignedOut"), 2);
        }
    }
}
