using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Pages.Extended;
using CalroRa.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    public partial class AuthenticationPage : ContentPage
    {
        /// <summary>
        /// View model that serves as the page's binding context; it carries the tap-label text and
        /// the worker record fetched in VerifyAuthUserIsTELRIRIXDeliverWorker, which
        /// determineModePage reads to pick the label language.
        /// </summary>
        private AuthenticationPageViewModel VM { get; }

        /// <summary>
        /// Guards OnAppearing so its startup navigation and silent sign-in run only the first time
        /// this page instance appears.
        /// </summary>
        private bool Init { get; set; }

        public AuthenticationPage()
        {
            InitializeComponent();

            // The same instance is stored in VM and set as BindingContext, so label changes made
            // through VM show on screen.
            BindingContext = VM = new AuthenticationPageViewModel();
            // Add toolbar options

            var btnSignOut = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("SignOut"), new Command(
                async () => {
                    // After logout the label goes back to the sign-in prompt, so the next tap on
                    // it runs Login again.
                    AppHelper.Logout();
                    VM.TapToAuthLabel = AppHelper.getCurLngLbl("AuthADUsr");
                    await ToastHelper.Success(AppHelper.getCurLngLbl("SignOutAD"), 2);
                }));
            ToolbarItems.Add(btnSignOut);

            var btnConnections = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Connections"), new Command(
                async () => {
                    await Navigation.PushModalAsync(new AXLENavigationPage(new ConnectionsPage()));
                }));
            ToolbarItems.Add(btnConnections);

            // Set Label
            if (Settings.Authenticated)
            {
                VM.TapToAuthLabel = AppHelper.getCurLngLbl("PullWrkSettings");
            }
            else
            {
                VM.TapToAuthLabel = AppHelper.getCurLngLbl("AuthADUsr");
            }

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += async (s, e) =>
            {
                await Login();
            };

            // Tapping the label is the only path from this page into Login.
            TapToAuthLabel.GestureRecognizers.Add(tapGestureRecognizer);
        }

        protected async Task determineModePage()
        {
            try
            {
                // Counts enabled modes; the count also sets the tab positions of the Dock and
                // Connections entries on the mode selection page.
                var numModesEnabled = 0;

                // get worker info - either pull level
                await VerifyAuthUserIsTELRIRIXDeliverWorker();

                // get Labels
                // get user language
                string userLanguage = "en-US";
                // The default of en-US is kept when the user has no language set, null or empty.
                if (VM.MobileUserDTO != null && !string.IsNullOrEmpty(VM.MobileUserDTO.UserLanguage))
                {
                    userLanguage = VM.MobileUserDTO.UserLanguage;
                }

                // The language code is sent as a JSON string, so en-US goes out with its quotes,
                // as "en-US".
                var labels = await App.AXLEService.GetLabelsJS(JsonConvert.SerializeObject(userLanguage));
                if (labels != null && labels.Count > 0)
                {
                    App.CurrentLanguageLbls = labels;
                }
                else
                {
                    // this should not be hit - but used for backwards compatibility
                    var dtoLanguage = new LoadMobileLabelsDTO();
                    dtoLanguage.LanguageId = userLanguage;
                    App.CurrentLanguageLbls = (await App.AXLEService.GetLabels(JsonConvert.SerializeObject(dtoLanguage))).MobileLabelsDict;
                }

                // Without a worker id there is no mode page to open, so the page stays on screen
                // with the label that VerifyAuthUserIsTELRIRIXDeliverWorker may have set.
                if (Settings.ActiveWorkerId != 0)
                {
                    // Only runs once a worker id is known, either from the lookup just above or
                    // from a value already stored in Settings.
                    await App.AXLEService.GetSYTATIAParameter();

                    // get modes based upon permissions
                    await App.AXLEService.getMobilePermissions(Settings.ActiveWorkerId);

                    // overcome Mode initial null setting later when no retail modes are enabled
                    App.Mode = null;

                    // Mode is reset to null just before this, so the first enabled mode checked,
                    // Driver before Dock, becomes the default.
                    var modeSelVM = new ModeSelectionViewModel();

                    if (Settings.Permissions.DriverEnabled())
                    {
                        numModesEnabled++;

                        modeSelVM.ShowDriverMode = true;

                        if (App.Mode == null)
                        {
                            App.Mode = "Driver";
                        }
                    }

                    if (Settings.Permissions.DockEnabled())
                    {
                        numModesEnabled++;

                        // Dock's position is its zero-based index among enabled modes: with Driver
                        // enabled the count is 2 here and Dock sits at 1; without Driver it sits
                        // at 0.
                        modeSelVM.DockPosition = numModesEnabled - 1;

                        modeSelVM.ShowDockMode = true;

                        if (App.Mode == null)
                        {
                            App.Mode = "Dock";
                        }
                    }

                    UserDialogs.Instance.HideLoading();

                    // Connections comes after all enabled modes: both enabled gives 2, one gives
                    // 1, none gives 0.
                    modeSelVM.ConnectionsPosition = numModesEnabled;

                    // The mode page is pushed first and this page removed after, so the back
                    // action from mode selection does not return to authentication.
                    await Navigation.PushAsync(new ModeSelectionPage(modeSelVM));

                    foreach (Page page in Navigation.NavigationStack)
                    {
                        if (page.Id == this.Id)
                        {

                            // Removing the page changes the stack being enumerated, so the loop
                            // breaks right after it.
                            Navigation.RemovePage(this);

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller continues as if the call
                // finished and the page stays on screen.
                LogHelper.Exception(ex, true);
            }
            finally
            {
                // The loading dialog is hidden here as well, so it closes even when a step above
                // throws before the earlier HideLoading.
                UserDialogs.Instance.HideLoading();
            }
        }

        private async Task Login()
        {
            try
            {
                // Disabled while sign-in is in progress so repeated taps cannot start a second
                // Login; the finally block turns it back on.
                TapToAuthLabel.IsEnabled = false;
                var authResults = await D365AuthHelper.AuthenticateUser();

                // An alert is shown only when the error text equals the localized NotConnected
                // label; other error messages are not shown here.
                if (authResults != null && !string.IsNullOrEmpty(authResults.ErrorMsg) && authResults.ErrorMsg == AppHelper.getCurLngLbl("NotConnected"))
                {
                    await DisplayAlert(AppHelper.getCurLngLbl("Alert"), authResults.ErrorMsg, AppHelper.getCurLngLbl("Ok"));
                }

                // Success is read from Settings.Authenticated rather than from authResults, which
                // is passed to the service afterwards.
                if (Settings.Authenticated)
                {
                    App.VerifyAccessToken = true;

                    // push in Auth Info for WCF Service AccessToken Calls - for Wcf Service calls in App
                    App.AXLEService.AuthResponse = authResults;
                    
                    await determineModePage();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex, false);
                await DisplayAlert(AppHelper.getCurLngLbl("AuthADErrorMsg"), ex.Message, AppHelper.getCurLngLbl("Ok"));                
            }
            finally
            {
                TapToAuthLabel.IsEnabled = true;
            }
        }

        public async Task VerifyAuthUserIsTELRIRIXDeliverWorker()
        {
            try
            {
                // The callback shows the loading dialog on the main thread and is passed into the
                // worker lookup for it to use.
                VM.MobileUserDTO = await App.AXLEService.GetWorkerByAuthenticatedAzureADUser(new Action(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("RetrvUsrConfigMsg"));
                    });
                }));

                // A worker id of 0 counts as no match, the same as a null result.
                if (VM.MobileUserDTO != null && VM.MobileUserDTO.User != 0)
                {
                    Settings.ActiveWorkerId = VM.MobileUserDTO.User;
                    Settings.ActiveWorkerFacility = VM.MobileUserDTO.UserFacility;
                }
                else
                {
                    // When the lookup finds no worker but an id is already stored, that id is kept
                    // and no alert is shown; the alert appears only when there is no id at all.
                    if (Settings.ActiveWorkerId == 0)
                    {
                        VM.TapToAuthLabel = AppHelper.getCurLngLbl("PullWrkSettings");
                        UserDialogs.Instance.HideLoading();
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("AuthWrkErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex, true);
            }
            finally
            {
                // Hides the loading dialog that the lookup callback may have shown, whether the
                // lookup succeeded or threw.
                UserDialogs.Instance.HideLoading();
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The flag is set before any await, so if the page appears again while this work is
            // still running, the startup work is not repeated.
            if (!Init)
            {
                Init = true;

                if (!App.InBackground)
                {
                    // App.VerifyAccessToken is set to true by both sign-in paths on this page; the
                    // alert appears when it is false at first appearance.
                    if (!App.VerifyAccessToken)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            UserDialogs.Instance.Alert(AppHelper.getCurLngLbl("AccessTokenNotValidErrorMsg"), AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("Ok"));
                        });
                    }

                    // jump to Connections Page if no connection is active
                    if (App.ActiveConnection == null)
                    {
                        // With no active connection the connections page opens modally, and no
                        // sign-in is tried on this appearance.
                        await Navigation.PushModalAsync(new AXLENavigationPage(new ConnectionsPage()));
                    }

                    // jump to Mode Select if the Worker could be found
                    else if (Settings.ActiveWorkerId != 0)
                    {
                        // need to silently check for AD Token
                        var authResults = await D365AuthHelper.AuthenticateUserSilent();

                        // A silent sign-in is tried only when a worker id is already stored; with
                        // id 0 the page waits for the user to tap the label.
                        if (Settings.Authenticated)
                        {
                            App.VerifyAccessToken = true;

                            // push in Auth Info for WCF Service AccessToken Calls - for Wcf Service calls in App
                            App.AXLEService.AuthResponse = authResults;

                            // Runs only on this startup path, and before determineModePage, so the
                            // cache is synced before the mode page opens; Login goes straight to
                            // determineModePage.
                            await App.AXLEService.SyncCache(Enums.Enum.DBType.All);

                            await determineModePage();
                        }
                    }
                }
            }
        }
    }
}
