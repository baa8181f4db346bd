/*
 * Edits a single connection record, either one handed in through the view model or a fresh one,
 * and saves it to the local database. The Save toolbar button runs the required-field check,
 * validates the URL and authority, writes the record and then decides how to leave. That exit
 * depends on whether the record is the app's active connection and whether any sign-in field
 * changed. The Options button opens a popup built from a button-to-action dictionary with delete,
 * cache and import entries. The import entry fills the page's entry fields from pasted text or a
 * scanned QR code.
 */
using CalroRa.Helpers;
using CalroRa.Models.DB;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroRa.Pages.Extended;
using CalroRa.Utils;
using ZXing.Net.Mobile.Forms;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectionSettingsPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards. Every handler reads and writes
        /// the record through it.
        /// </summary>
        private ConnectionSettingsViewModel VM { get; }

        public ConnectionSettingsPage(ConnectionSettingsViewModel settingsViewModel = null)
        {
            InitializeComponent();

            // With no view model passed in, the page starts from a new, empty settings view model.
            if (settingsViewModel != null)
                VM = settingsViewModel;
            else
                VM = new ConnectionSettingsViewModel();

            BindingContext = VM;

            // Toolbar items are added in this order, so Cancel, Save and Options appear in that
            // sequence.
            ToolbarItem cancelSettingsBtn = ToolBarHelper.GenerateToolbarButton("Cancel", new Command(async () =>
            {
                await Navigation.PopModalAsync();
            }));

            ToolbarItems.Add(cancelSettingsBtn);

            ToolbarItem saveSettingsBtn = ToolBarHelper.GenerateToolbarButton("Save", new Command(async () =>
            {
                await SaveConnectionSettings();
            }));

            ToolbarItems.Add(saveSettingsBtn);

            ToolbarItem quickNav = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () =>
            {
                // The option dictionary is rebuilt each time Options is tapped, so every popup
                // gets new Button instances as keys.
                await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions()));
            }));

            ToolbarItems.Add(quickNav);
        }

        /// <summary>
        /// Each builder adds one button-and-action pair to the dictionary it receives and returns
        /// that same dictionary.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {
            Dictionary<Button, Action> quickNavDict = new Dictionary<Button, Action>();

            quickNavDict = buildDeleteConnectionBtn(quickNavDict);

            quickNavDict = buildCacheBtn(quickNavDict);

            quickNavDict = buildImportConnSettingsBtn(quickNavDict);

            return quickNavDict;
        }

        private Dictionary<Button, Action> buildDeleteConnectionBtn(Dictionary<Button, Action> quickNavDict)
        {
            var deleteConnectionOption = new Button()
            {
                Text = AppHelper.getCurLngLbl("DeleteConnection"),
                BackgroundColor = Color.Transparent
            };

            // The lambda is assigned to Action, so it runs as async void and whoever invokes it
            // cannot await it or catch its exceptions. If the view model holds no record, tapping
            // does nothing.
            Action action = async () =>
            {
                if (VM.ConnectionSetting != null)
                {
                    if (App.ActiveConnection != null)
                    {
                        // Deleting the active connection needs confirmation and also unwinds to
                        // the root page. Any other record is deleted straight away and only the
                        // modal is closed.
                        if (App.ActiveConnection.ConnectionId == VM.ConnectionSetting.ConnectionId)
                        {
                            bool choice = await DisplayAlert(
                                AppHelper.getCurLngLbl("Alert"),
                                AppHelper.getCurLngLbl("ActiveConnDelMsg") ?? "",
                                AppHelper.getCurLngLbl("Ok"),
                                AppHelper.getCurLngLbl("Cancel"));

                            if (!choice)
                                return;

                            App.Database.Delete<ConnectionSettings>(VM.ConnectionSetting);
                            await Navigation.PopModalAsync();
                            await Navigation.PopToRootAsync();

                            return;
                        }
                    }

                    // Reached both when there is no active connection and when the active one has
                    // a different id.
                    App.Database.Delete<ConnectionSettings>(VM.ConnectionSetting);
                    await Navigation.PopModalAsync();
                }
            };

            quickNavDict.Add(deleteConnectionOption, action);

            return quickNavDict;
        }

        private Dictionary<Button, Action> buildCacheBtn(Dictionary<Button, Action> quickNavDict)
        {
            var cacheOption = new Button()
            {
                Text = AppHelper.getCurLngLbl("Cache"),
                BackgroundColor = Color.Transparent
            };

            Action action = async () =>
            {
                await Navigation.PushModalAsync(new AXLENavigationPage(new CachePage()));
            };

            quickNavDict.Add(cacheOption, action);

            return quickNavDict;
        }

        private Dictionary<Button, Action> buildImportConnSettingsBtn(Dictionary<Button, Action> quickNavDict)
        {
            var importConnSettingsOption = new Button()
            {
                Text = AppHelper.getCurLngLbl("ImportConnSettings"),
                BackgroundColor = Color.Transparent
            };

            Action action = async () =>
            {
                await ImportConnectionSettings();
            };

            quickNavDict.Add(importConnSettingsOption, action);

            return quickNavDict;
        }

        private async Task ImportConnectionSettings()
        {
            try
            {
                string textOption = AppHelper.getCurLngLbl("Text");
                string qrCodeOption = AppHelper.getCurLngLbl("QRCode");

                // Cancelling or dismissing the sheet returns a value that matches neither option,
                // so the method then does nothing.
                string actionSheetChoice = await DisplayActionSheet(
                    AppHelper.getCurLngLbl("ImportConnSettings"),
                    AppHelper.getCurLngLbl("Cancel"),
                    null,
                    textOption,
                    qrCodeOption);

                if(actionSheetChoice == textOption)
                {
                    string textSettings = await VMHelper.InputDialog.AskForString(AppHelper.getCurLngLbl("Text"),AppHelper.getCurLngLbl("ImportConnSettings"), null);

                    // Blank or whitespace-only input is ignored silently, with no alert.
                    if (!string.IsNullOrWhiteSpace(textSettings))
                    {
                        // A parse failure or missing key thrown here is caught by the outer catch
                        // and shown with the exception message.
                        SetConnectionSettings(textSettings);

                        return;
                    }
                }
                else if(actionSheetChoice == qrCodeOption)
                {
                    var scanPage = new ZXingScannerPage();
                    await Navigation.PushModalAsync(scanPage);

                    // The handler is attached after the push and the method returns straight away,
                    // so the try below does not cover this lambda; it shows the parse alert itself.
                    scanPage.OnScanResult += (result) => {
                        scanPage.IsScanning = false;

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Navigation.PopModalAsync();

                            try
                            {
                                SetConnectionSettings(result.Text);
                            }
                            catch (Exception e)
                            {
                                LogHelper.Exception(e);

                                await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ParseConnSettingsErrorMsg") + e.Message, AppHelper.getCurLngLbl("Ok"));
                            }
                        });
                    };
                }
            }
            catch(Exception e)
            {
                LogHelper.Exception(e);

                await DisplayAlert(AppHelper.getCurLngLbl("Alert"),AppHelper.getCurLngLbl("ParseConnSettingsErrorMsg") + e.Message,AppHelper.getCurLngLbl("Ok"));
            }
        }

        /// <summary>
        /// The signature is that of a standard event handler. Picking a colour is reported back
        /// through OnConnectionColorThemeSelected.
        /// </summary>
        private async void DisplayColorPicker(object sender, EventArgs e)
        {
            var popup = new ColorPickerPopup();
            popup.SelectedColorCallbackMethod = OnConnectionColorThemeSelected;

            await Navigation.PushPopupAsync(popup);
        }

        /// <summary>
        /// Updates the on-page preview and stores the colour in the record as a hex string. Nothing
        /// is saved until Save runs.
        /// </summary>
        private void OnConnectionColorThemeSelected(Color SelectedColor)
        {
            ConnectionThemeColor.BackgroundColor = SelectedColor;
            VM.ConnectionSetting.ConnectionColorTheme = SelectedColor.ToHex();
        }

        private async Task SaveConnectionSettings()
        {
            // Whitespace-only fields pass this check. For example, a URL of "   " gets through
            // here, becomes "" after Trim and is then judged by IsValidUrl.
            if (await CheckReqFieldsHaveValues()) //check if required fields have values (best effort). All fields could still be invalid
            {
                // The text is safe to trim because the check above rejected a null URL.
                if (AppUtils.IsValidUrl(ConnectionURL.Text.Trim()))
                    VM.ConnectionSetting.ConnectionURL = ConnectionURL.Text.Trim();
                else
                {
                    await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ConnectionUrlInvErrorMsg"), AppHelper.getCurLngLbl("Ok"));

                    return;
                }

                // The authority is checked as typed but stored trimmed. A non-blank string
                // returned by validateAzureADAuthority counts as a failure, and the record keeps
                // its previous authority.
                if (AppUtils.IsValidUrl(AzureADAuthority.Text))
                {
                    if(!string.IsNullOrWhiteSpace(AppUtils.validateAzureADAuthority(AzureADAuthority.Text)))
                    {
                        await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("AzureADAuthInvErrorMsg"), AppHelper.getCurLngLbl("Ok"));

                        return;
                    }

                    VM.ConnectionSetting.AzureADAuthority = AzureADAuthority.Text.Trim();
                }
                else
                {
                    await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("AzureADAuthInvErrorMsg"), AppHelper.getCurLngLbl("Ok"));

                    return;
                }  

                // Only the URL and authority are copied from the entries in this method. The
                // client id, return URI and name are written exactly as the record already holds
                // them.
                App.Database.InsertOrReplace(VM.ConnectionSetting);

                await ToastHelper.Success(AppHelper.getCurLngLbl("ConnSavedSuccessMsg"), 2);

                // The record is already saved at this point, so the branches below only decide
                // navigation and session handling.
                if (App.ActiveConnection != null)
                {
                    if (App.ActiveConnection.ConnectionId == VM.ConnectionSetting.ConnectionId)
                    {
                        // This compares the stored active connection with the record just saved.
                        // ClientId and ReturnURI are compared as held in the record, not as read
                        // from the entries.
                        if (App.ActiveConnection.ConnectionURL != VM.ConnectionSetting.ConnectionURL ||
                            App.ActiveConnection.AzureADAuthority != VM.ConnectionSetting.AzureADAuthority ||
                            App.ActiveConnection.AzureADClientId != VM.ConnectionSetting.AzureADClientId ||
                            App.ActiveConnection.AzureADReturnURI != VM.ConnectionSetting.AzureADReturnURI)
                        {
                            await DisplayAlert(AppHelper.getCurLngLbl("Alert"), 
                                AppHelper.getCurLngLbl("ConnSettingReqFieldChangedMsg"), AppHelper.getCurLngLbl("Ok"));

                            // After one of the four sign-in fields changes, the user is logged out
                            // and the active connection is reloaded before the app returns to the
                            // root page.
                            AppHelper.Logout();
                            AppHelper.UpdateActiveConnection();
                            await Navigation.PopModalAsync();
                            await Navigation.PopToRootAsync();
                        }
                        else
                        {
                            // With no sign-in field changed, the modal closes first and the active
                            // connection is refreshed afterwards.
                            await Navigation.PopModalAsync();
                            AppHelper.UpdateActiveConnection();
                        }  
                    }
                    else
                        await Navigation.PopModalAsync();
                }
                else
                    await Navigation.PopModalAsync();
            }
        }

        /// <summary>
        /// Returns false after showing one alert when any of the four required entries is null or
        /// empty. Otherwise it returns true without showing anything.
        /// </summary>
        public async Task<bool> CheckReqFieldsHaveValues()
        {
            var result = true;

            if (string.IsNullOrEmpty(ConnectionURL.Text) 
                || string.IsNullOrEmpty(AzureADClientId.Text) 
                || string.IsNullOrEmpty(AzureADAuthority.Text) 
                || string.IsNullOrEmpty(AzureADReturnURI.Text))
            {
                await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ConnSettingRequiredFieldErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                result = false;
            }

            return result;
        }

        private void SetConnectionSettings(string settingStr)
        {
            // Each indexer below throws KeyNotFoundException if its key is absent, and the
            // assignments stop at that point. For example, without "AzureADAuthority" the name,
            // URL and client id are already replaced while the authority and return URI keep their
            // old text.
            Dictionary<string, string> queryString = Utils.Extensions.ParseConnectionString(settingStr.Trim());

            // Only the entry text changes here, not the record. The values reach the database only
            // after the user presses Save and they pass validation.
            ConnectionName.Text = queryString["ConnectionName"];
            ConnectionURL.Text = queryString["ConnectionURL"];
            AzureADClientId.Text = queryString["AzureADClientId"];
            AzureADAuthority.Text = queryString["AzureADAuthority"];
            AzureADReturnURI.Text = queryString["AzureADReturnURI"];
        }
    }
}
