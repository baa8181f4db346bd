/*
 * Lets the user give the view model's handling unit a new parent by typing or scanning a license
 * plate, or remove its parent by leaving the entry empty. Both the save button and a scan result
 * lead into VerifyNewParent. It checks the plate against the handling units of the same logistics
 * order and asks for confirmation. It then sends a change request to the service and, on success,
 * writes the new parent into the view model and closes the page.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HandlingUnitChangeParentPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and also used as the binding context, so the bindings and
        /// the code-behind work on the same object.
        /// </summary>
        HandlingUnitChangeParentViewModel VM { get; }
        public HandlingUnitChangeParentPage(HandlingUnitChangeParentViewModel changeParentVM)
		{
			InitializeComponent();
            BindingContext = VM = changeParentVM;
		}

        async void SaveClicked(object sender, EventArgs e)
        {
            await VerifyNewParent();
        }

        public async Task VerifyNewParent()
        {
            bool answer = false;
            // Starts as a blank instance so the empty-entry path still has an object to read after
            // success. When a plate is typed, the lookup result replaces it.
            SYTATIAHandlingUnit newParentHU = new SYTATIAHandlingUnit();
            if (!string.IsNullOrEmpty(NewParentEntry.Text))
            {
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

                List<SYTATIAHandlingUnit> PlannedHUs = await App.AXLEService.GetHandlingUnitLogisticsOrderLicensePlate(VM.HandlingUnit.LogisticsOrderId, NewParentEntry.Text);

                // Only an exact match on the typed plate counts. Find returns null when there is
                // none, and then answer stays false, so nothing is sent.
                newParentHU = PlannedHUs.Find(x => x.WHSLicensePlateId == NewParentEntry.Text);

                UserDialogs.Instance.HideLoading();
                if (newParentHU != null)
                {
                    answer = await DisplayAlert(AppHelper.getCurLngLbl("SelectionConfirmation"), AppHelper.getCurLngLbl("AssignNewParent") + "\n" + AppHelper.getCurLngLbl("Name") + ": " + newParentHU.Name + "\n" + AppHelper.getCurLngLbl("LicensePlate") + ": " + newParentHU.WHSLicensePlateId, AppHelper.getCurLngLbl("Confirm"), AppHelper.getCurLngLbl("Cancel"));
                }
                else
                {
                    await ToastHelper.Error(AppHelper.getCurLngLbl("LPNotOnLOError"));
                }
            }
            else
            {
                // An empty entry means the unit will have no parent. The user confirms making it
                // an orphan, and the DTO carries the entry's empty text as the plate.
                answer = await DisplayAlert(AppHelper.getCurLngLbl("SelectionConfirmation"), AppHelper.getCurLngLbl("OrphanHU"), AppHelper.getCurLngLbl("Confirm"), AppHelper.getCurLngLbl("Cancel"));
            }

            if (answer)
            {
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("ProcessingMsg"));

                var appVersion = AppInfo.VersionString;
                var versionNumbers = appVersion.Split('.');
                HandlingUnitChangeParentDTO changeParentDTO = new HandlingUnitChangeParentDTO();
                changeParentDTO.SYTATIAHandlingUnitRefRecId = VM.HandlingUnit.HandlingUnitRecId;
                changeParentDTO.WHSLicensePlateId = NewParentEntry.Text;
                changeParentDTO.SYTATIAMajorVersion = Convert.ToInt32(versionNumbers[0]);
                changeParentDTO.SYTATIAMinorVersion = Convert.ToInt32(versionNumbers[1]);
                changeParentDTO.SYTATIABuildVersion = Convert.ToInt32(versionNumbers[2]);
                // The version string is taken apart and its parts are sent separately. For "1.2.3"
                // this gives major 1, minor 2, build 3, and SYTATIAVersion 123 with the dots removed.
                // The string must have at least three numeric parts, or Convert throws.
                changeParentDTO.SYTATIAVersion = Convert.ToInt32(appVersion.Replace(".", ""));

                // The DTO goes to the service as JSON. A failure comes back through HasError
                // together with a message to show.
                HandlingUnitChangeParentDTO returnResult = await App.AXLEService.handlingUnitChangeParent(JsonConvert.SerializeObject(changeParentDTO));

                UserDialogs.Instance.HideLoading();
                if (returnResult.HasError)
                {
                    await ToastHelper.Error(returnResult.SYTATIAMessage);
                }
                else
                {
                    // The local copy changes only after the service accepts the request, so the
                    // view model never shows a parent the server rejected.
                    VM.HandlingUnit.ParentHandlingUnitLicensePlateId = newParentHU.WHSLicensePlateId;
                    VM.HandlingUnit.ParentHandlingUnitName = newParentHU.Name;
                    // The page closes before the success toast, so the toast appears after
                    // returning to the previous page.
                    await Navigation.PopAsync();
                    await ToastHelper.Success(AppHelper.getCurLngLbl("ChangeParentHUSuccess"));
                }
            }
            return;
        }

        async void NewParentScanTapped(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage();
            await Navigation.PushAsync(scanPage);
            scanPage.OnScanResult += (result) =>
            {
                // Scanning stops first so that no further results arrive while the scanner page is
                // being closed.
                scanPage.IsScanning = false;

                // Scan results arrive off the UI thread, but navigation and changes to the entry
                // must run on the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The scanner page is popped before verifying, so the confirmation alerts
                    // appear over this page rather than the camera view.
                    await Navigation.PopAsync();
                    this.NewParentEntry.Text = result.Text;
                    await VerifyNewParent();
                });
            };
        }
    }
}
