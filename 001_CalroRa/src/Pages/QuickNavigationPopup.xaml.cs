/*
 * Shows a popup of navigation buttons: caller-supplied page-specific buttons first, then, unless
 * excluded, the built-in Home, Driver, Dock and Connections options. Every button handler disables
 * the option list, does its navigation or action, and completes a shared TaskCompletionSource. The
 * constructor starts navSelectionMade in the background, which waits on that task and then removes
 * the popup, so any selection closes the popup.
 */
using CalroRa.Helpers;
using CalroRa.Models;
using static CalroRa.Models.Settings;
using CalroRa.Pages.Extended;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickNavigationPopup : PopupPage
    {
        /// <summary>
        /// Completed by whichever option is clicked; its Task is what navSelectionMade awaits
        /// before removing the popup.
        /// </summary>
        TaskCompletionSource<bool> navOptionSource = new TaskCompletionSource<bool> ();
        public Task<bool> NavOptionSource
        { get { return navOptionSource.Task; } }

        /// <summary>
        /// A null dictionary adds no page-specific buttons; excludeMainOptions true leaves out both
        /// the built-in options and the separator line.
        /// </summary>
        public QuickNavigationPopup (Dictionary<Button, Action> pageSpecificQuickNavOptions = null, bool excludeMainOptions = false)
	    {
            InitializeComponent ();

            // Tapping the grid pops the popup directly without completing navOptionSource, so it
            // dismisses without a selection.
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer ();
            tapGestureRecognizer.Tapped += async (s, e) =>
            {
                await Navigation.PopPopupAsync ();
            };
            NavOptionsGrid.GestureRecognizers.Add (tapGestureRecognizer);

            // Built before the main options so that page-specific buttons, and the separator after
            // them, sit above the built-in ones in NavOptions.
            buildPageSpecificQuickNavOptions (pageSpecificQuickNavOptions, excludeMainOptions);

            if (!excludeMainOptions)
            { buildMainQuickNavOptions (); }

            BindingContext = this;

            // Runs off the constructor so the popup can be shown while the wait for a selection is
            // pending.
            Task.Run (async () =>
            {
                await navSelectionMade ();
            });
        }

        /// <summary>
        /// Driver and Dock appear only when their Permissions checks pass; Home and Connections are
        /// always added.
        /// </summary>
        protected void buildMainQuickNavOptions ()
        {
            Button homeOptButton = new Button ();
            homeOptButton.Text = AppHelper.getCurLngLbl ("Home");
            homeOptButton.AutomationId = homeOptButton.Text + "AutoId";
            homeOptButton.BackgroundColor = Color.Transparent;
            homeOptButton.Clicked += async (s, e) =>
            {
                // Disabling first stops a second click from reaching SetResult again, which would
                // throw because the task is already completed.
                NavOptions.IsEnabled = false;
                App.Mode = "No Mode";
                await Navigation.PopToRootAsync ();
                navOptionSource.SetResult (true);
            };
            NavOptions.Children.Add (homeOptButton);

            // Driver mode resets the stack to the root and then pushes the driver page, so it
            // always opens on top of root.
            if (Permissions.DriverEnabled ())
            {
                Button wsOptButton = new Button ();
                wsOptButton.Text = AppHelper.getCurLngLbl ("Driver");
                wsOptButton.AutomationId = wsOptButton.Text + "AutoId";
                wsOptButton.BackgroundColor = Color.Transparent;
                wsOptButton.Clicked += async (s, e) =>
                {
                    NavOptions.IsEnabled = false;
                    App.Mode = "Driver";
                    await Navigation.PopToRootAsync ();
                    await Navigation.PushAsync (new ActivityDriverModePage ());
                    navOptionSource.SetResult (true);
                };
                NavOptions.Children.Add (wsOptButton);
            }

            if (Permissions.DockEnabled ())
            {
                Button dockOptButton = new Button ();
                dockOptButton.Text = AppHelper.getCurLngLbl ("Dock");
                dockOptButton.AutomationId = dockOptButton.Text + "AutoId";
                dockOptButton.BackgroundColor = Color.Transparent;
                dockOptButton.Clicked += async (s, e) =>
                {
                    NavOptions.IsEnabled = false;
                    App.Mode = "Dock";
                    await Navigation.PopToRootAsync ();
                    await Navigation.PushAsync (new DockOptionsPage ());
                    navOptionSource.SetResult (true);
                };
                NavOptions.Children.Add (dockOptButton);
            }

            // Unlike the other main options, Connections leaves App.Mode and the navigation stack
            // unchanged and opens modally on top.
            Button connectionsButton = new Button ();
            connectionsButton.Text = AppHelper.getCurLngLbl ("Connections");
            connectionsButton.AutomationId = connectionsButton.Text + "AutoId";
            connectionsButton.BackgroundColor = Color.Transparent;
            connectionsButton.Clicked += async (s, e) =>
            {
                NavOptions.IsEnabled = false;
                await Navigation.PushModalAsync (new AXLENavigationPage (new ConnectionsPage ()));
                navOptionSource.SetResult (true);
            };
            NavOptions.Children.Add (connectionsButton);
        }

        /// <summary>
        /// Resumes only after an option completes navOptionSource; the grid tap alone does not
        /// bring it here.
        /// </summary>
        public async Task navSelectionMade ()
        {
            await NavOptionSource;
            await Navigation.RemovePopupPageAsync (this);
        }

        /// <summary>
        /// Each dictionary key is used as the button itself, so the caller's button instances are
        /// added to NavOptions with an extra Clicked handler.
        /// </summary>
        public void buildPageSpecificQuickNavOptions (Dictionary<Button, Action> pageSpecificQuickNavOptions, bool excludeMainOptions = false)
        {
            if (pageSpecificQuickNavOptions != null)
            {
                foreach (KeyValuePair<Button, Action> navOption in pageSpecificQuickNavOptions)
                {
                    Button button = navOption.Key;
                    Action action = navOption.Value;

                    // The caller's action runs synchronously, and the result is set only after it
                    // returns.
                    button.Clicked += (s, e) =>
                    {
                        NavOptions.IsEnabled = false;
                        action ();
                        navOptionSource.SetResult (true);
                    };
                    NavOptions.Children.Add (button);
                }

                // The separator is added only when page-specific options exist and main options
                // will follow them.
                if (!excludeMainOptions) {
                    StackLayout stackLine = new StackLayout
                    {
                        Children =
                            {
                                new BoxView
                                {
                                    BackgroundColor = Color.FromHex ("#444444"),
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    HeightRequest = 2,
                                }
                            },
                        Padding = new Thickness (0, 0, 10, 10)
                    };
                    NavOptions.Children.Add (stackLine);
                }
            }
        }
    }
}
