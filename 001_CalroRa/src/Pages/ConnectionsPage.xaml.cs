/*
 * Lists saved connection settings so the user can open one for editing, add a new one, or pick the
 * single active connection. The constructor builds the toolbar and then creates the view model,
 * and OnAppearing fills it with connections. Opening a connection that has a password first asks
 * for that password. Save and Cancel both check the Active flags in the view model's collection.
 * Switching the active connection while authenticated logs the user out and makes an
 * AuthenticationPage the root page.
 */
using System;
using System.Threading.Tasks;
using CalroRa.Enums;
using CalroRa.Helpers;
using CalroRa.Models.DB;
using CalroRa.Pages.Extended;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using System.Collections.Generic;
using static CalroRa.Helpers.VMHelper;
using static CalroRa.Enums.Enum;
using CalroRa.Models;

namespace CalroRa.Pages
{
    public partial class ConnectionsPage : ContentPage
    {
        /// <summary>
        /// Assigned at the end of the constructor, after the toolbar commands that read it are
        /// built. Those commands run only when tapped, so VM is set by then.
        /// </summary>
        public ConnectionsPageViewModel VM { get; set; }

        #region Init methods
        public ConnectionsPage()
        {
            InitializeComponent();

            // The Refresh button is added only on UWP and reloads through the view model's
            // command.
            if (Device.RuntimePlatform == Device.UWP)
            {
                ToolbarItem RefreshButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Refresh"), new Command(
                    () => {
                        VM.LoadConnectionsCmd.Execute(null);                                
                    }),
                    ToolBarHelper.ToolbarSide.right, true);
                ToolbarItems.Add(RefreshButton);
            }
            
            ToolbarItem CancelButton = ToolBarHelper.GenerateToolbarButton("Cancel", new Command(async () =>
            {
                // Cancel closes the modal only when at least one connection is flagged active.
                // Unlike Save, it does not reject more than one.
                if (App.Database.EnumerableToList<ConnectionSettings>(VM.ConnectionObsColl).FindAll(x => x.ActiveConnection).Count == 0)
                {
                    await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActiveConnAtleastOneMsg") ?? "", AppHelper.getCurLngLbl("Ok"));
                }
                else
                {
                    await Navigation.PopModalAsync();
                }
            }), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(CancelButton);

            ToolbarItem SaveButton = ToolBarHelper.GenerateToolbarButton("Save", new Command(async () =>
            {
                await SaveActiveConnection();
            }), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(SaveButton);
            ToolbarItem MenuOptions = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions(), true));
            }), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(MenuOptions);

            BindingContext = VM = new ConnectionsPageViewModel();
        }

        /// <summary>
        /// Builds the button-to-action map shown by QuickNavigationPopup. Each helper adds one
        /// entry and returns the same dictionary it was given.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {
            var quickNavDict = new Dictionary<Button, Action>();
            quickNavDict = buildAddConnectionBtn(quickNavDict);
            quickNavDict = buildAboutBtn(quickNavDict);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildAddConnectionBtn(Dictionary<Button, Action> quickNavDict)
        {
            Button addConOption = new Button
            {
                Text = AppHelper.getCurLngLbl("AddConnection"),
                BackgroundColor = Color.Transparent
            };
            Action addConOptionAction = new Action(async () =>
            {
                // Passing null to ConnectionSettingsPage is the add path. Editing passes a
                // ConnectionSettingsViewModel instead, as in OnConnectionSelected.
                await Navigation.PushModalAsync(new AXLENavigationPage(new ConnectionSettingsPage(null)));
            });
            quickNavDict.Add(addConOption, addConOptionAction);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildAboutBtn(Dictionary<Button, Action> quickNavDict)
        {
            Button aboutOption = new Button
            {
                Text = AppHelper.getCurLngLbl("About"),
                BackgroundColor = Color.Transparent
            };
            Action aboutOptionAction = new Action(async () =>
            {
                await Navigation.PushModalAsync(new AttributionPage());
            });
            quickNavDict.Add(aboutOption, aboutOptionAction);
            return quickNavDict;
        }

        /// <summary>
        /// Requires exactly one connection flagged active. For example, with three connections and
        /// two flagged, only the error alert is shown and nothing is saved. With one flagged whose
        /// ConnectionId equals App.ActiveConnection's, no branch runs and the page stays open.
        /// </summary>
        public async Task SaveActiveConnection()
        {
            List<ConnectionSettings> connectionList = App.Database.EnumerableToList<ConnectionSettings>(VM.ConnectionObsColl);
            List<ConnectionSettings> connectionActiveList = connectionList.FindAll(x => x.ActiveConnection);

            int activeConnectionCounter = connectionActiveList.Count;
            if (activeConnectionCounter == 0)
            {
                await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActiveConnAtleastOneMsg") ?? "", AppHelper.getCurLngLbl("Ok"));
            }
            else if (activeConnectionCounter > 1)
            {
                await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActiveConnOnlyOneErrorMsg") ?? "", AppHelper.getCurLngLbl("Ok"));
            }
            else if (activeConnectionCounter == 1)
            {
                ConnectionSettings selectedConnection = connectionActiveList[0];
                if (App.ActiveConnection != null)
                {
                    if (App.ActiveConnection.ConnectionId != selectedConnection.ConnectionId)
                    {
                        // When signed in, changing the connection needs confirmation. Choosing
                        // Cancel leaves everything unsaved and the page open.
                        if (Settings.Authenticated)
                        {
                            if (await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActiveConnChangedMsg") ?? "", AppHelper.getCurLngLbl("Ok"), AppHelper.getCurLngLbl("Cancel")))
                            {
                                // Logs out before the new active connection is stored and applied,
                                // so the session is ended before the switch.
                                AppHelper.Logout();
                                App.Database.InsertOrReplaceMultiple(connectionList);
                                AppHelper.UpdateActiveConnection();
                                await Navigation.PopModalAsync();

                                // Inserting before NavigationStack[0] and then popping to root
                                // makes the AuthenticationPage the new root. Every page that was
                                // on the stack before is removed.
                                Application.Current.MainPage.Navigation.InsertPageBefore(new AuthenticationPage(), Application.Current.MainPage.Navigation.NavigationStack[0]);
                                await Application.Current.MainPage.Navigation.PopToRootAsync();
                            }
                        }
                        else
                        {
                            // When not authenticated, the whole list is saved and applied without
                            // a prompt.
                            App.Database.InsertOrReplaceMultiple(connectionList);
                            AppHelper.UpdateActiveConnection();
                            await Navigation.PopModalAsync();
                        }
                    }
                }
                else
                {
                    // With no current active connection, only the selected row is saved, not the
                    // whole list.
                    App.Database.InsertOrReplace(selectedConnection);

                    AppHelper.UpdateActiveConnection();
                    await Navigation.PopModalAsync();
                }
            }
        }
        #endregion

        #region UI event methods

        private async void OnConnectionSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with null. This return stops
            // that second call.
            if (e.SelectedItem == null)
            {
                return;
            }

            ConnectionSettings selectedConnection = e.SelectedItem as ConnectionSettings;
            // Cleared before the password check, so the row can be tapped again after a wrong one.
            ((ListView)sender).SelectedItem = null;
            //Ask for a connection password
            String settingsPassword = selectedConnection.Password;
            // Connections with no password, or only whitespace, open directly without a prompt.
            if (!string.IsNullOrWhiteSpace(settingsPassword))
            {
                String result = await InputDialog.AskForString(AppHelper.getCurLngLbl("ConnectionEnterPwdMsg"), AppHelper.getCurLngLbl("Connections"));
                // An empty or whitespace answer is treated as a cancel and gives no message.
                if (string.IsNullOrWhiteSpace(result))
                {
                    return;
                }
                // The password must match the stored value exactly, including case.
                if (result != settingsPassword)
                {
                    await DisplayAlert(AppHelper.getCurLngLbl("Info"), AppHelper.getCurLngLbl("InvPwd"), AppHelper.getCurLngLbl("Ok"));
                    return;
                }
            }
            ConnectionSettingsViewModel connVM = new ConnectionSettingsViewModel(selectedConnection);

            await Navigation.PushModalAsync(new AXLENavigationPage(new ConnectionSettingsPage(connVM)));
        }
        #endregion

        #region Loading data methods

        /// <summary>
        /// Connections are reloaded each time the page appears, not only on first display.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await VM.LoadConnections();
        }

        #endregion
    }
}
