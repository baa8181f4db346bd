/*
 * Runs the screen for moving handling units to a position. The constructor binds the view model,
 * adds camera and options toolbar buttons, and sets which permission applies and whether the
 * handling-unit entry is locked. Each scan handler pushes a ZXing scanner and copies its result
 * into one entry. OkClicked checks the scanned plate and, if required, the verified position, then
 * sends a transfer request. On success it moves to the next selected unit, or closes the page and
 * reloads the parent list. The camera button stores a photo and note for the current unit's
 * activity line and syncs it.
 */
using Acr.UserDialogs;
using CalroRa.Helpers;
using static CalroRa.Helpers.VMHelper;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;


namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionSelectionPage : ContentPage
    {
        PositionSelectionViewModel VM { get; }
        ActivityHandlingUnitDetailsViewModel ParentDetailsVM { get; }
        /// <summary>
        /// Set on the first OnAppearing. Pushing and popping a scanner page fires OnAppearing
        /// again, so without this flag the next-activity data would reload after every scan.
        /// </summary>
        bool Init { get; set; }
        public PositionSelectionPage(PositionSelectionViewModel positionSelectionViewModel, ActivityHandlingUnitDetailsViewModel parentVM = null)
        {
            InitializeComponent();
            BindingContext = VM = positionSelectionViewModel;
            ParentDetailsVM = parentVM;
            // ExternalDeviceDTO must already be set on the view model, or this line throws before
            // the page exists.
            VM.Title = VM.ExternalDeviceDTO.LogisticsId;
            ToolbarItem cameraButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Camera"), new Command(CaptureImageClicked), ToolBarHelper.ToolbarSide.right);

            ToolbarItems.Add(cameraButton);
            ToolbarItem optionsButton = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(OptionsClicked), ToolBarHelper.ToolbarSide.right);

            ToolbarItems.Add(optionsButton);

            // In Demand mode the unit is fixed to EnteredDemand, so typing and scanning are
            // disabled. The permission comes from the order options rather than the activity
            // options.
            if (App.DockOption == "Demand")
            {
                HandlingUnitEntry.Text = VM.EnteredDemand.LicensePlateId;
                HandlingUnitEntry.IsEnabled = false;
                HandlingUnitEntry.TextColor = Color.Gray;
                ScanHUBtn.IsEnabled = false;
                ScanHUBtn.BackgroundColor = Color.Gray;

                VM.Permission = Settings.Permissions.GetOrderOption(App.TransferOperation);
            }
            else
            {
                // The entry is locked only when exactly one unit is selected. With several units
                // the operator must scan each plate, and OkClicked compares that scan against
                // EnteredDemand.
                if (VM.SelectedHandlingUnits.Count == 1)
                {
                    HandlingUnitEntry.Text = VM.EnteredDemand.LicensePlateId;
                    HandlingUnitEntry.IsEnabled = false;
                    HandlingUnitEntry.TextColor = Color.Gray;
                    ScanHUBtn.IsEnabled = false;
                    ScanHUBtn.BackgroundColor = Color.Gray;
                }
            
                VM.Permission = Settings.Permissions.GetActivityOption(App.TransferOperation);

            }

            // Only the exact string "Yes" shows the verification fields. OkClicked uses the same
            // test to decide whether to check them.
            PositionVerificationStack.IsVisible = VM.Permission.PositionVerification == "Yes";
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!Init)
            {
                Init = true;
                await VM.LoadHandlingUnitNextActivityData();
            }
            // The focus call is queued to the main thread, because UI controls may only be touched
            // there.
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HandlingUnitEntry.Focus();
                });
            });
        }
        async void CaptureImageClicked()
        {
            await CaptureImageAndNote();
        }
        async void OptionsClicked()
        {
            await this.Navigation.PushPopupAsync(new QuickNavigationPopup());
        }
        private async Task CaptureImageAndNote()
        {
            // A null photo, for example a cancelled capture, ends the method without asking for a
            // note or sending anything.
            byte[] photo = await CameraHelper.GetPhoto();
            if (photo != null)
            {

                string note = await InputDialog.AskForString(AppHelper.getCurLngLbl("InclNoteMsg"), AppHelper.getCurLngLbl("Note"));

                //get the SYTATIAActivityLineLogisticLine Reference
                SYTATIAParameter sytatiaParam = await App.AXLEService.GetSYTATIAParameter();
                // The logistics line is found by the current unit's activity rec id and line
                // sequence. Its table id and rec id become the reference the image is attached to.
                SYTATIAActivityLineLogisticsLine sytatiaActivityLogisticsLineTable = await App.AXLEService.GetSYTATIAActivityLineLogisticsLinesBySequence(VM.EnteredDemand.ActivityRecId, VM.EnteredDemand.ActivityLineSequence);

                ActivityDocumentRefActionDTO activityDocumentRefActionDB = new ActivityDocumentRefActionDTO
                {
                    ActivityTableRecId = VM.EnteredDemand.ActivityRecId,
                    RefTableId = sytatiaActivityLogisticsLineTable.ActivityLineTableId,
                    RefRecId = sytatiaActivityLogisticsLineTable.ActivityLineRecId,
                    Image = photo,
                    Note = note,
                    DocumentType = sytatiaParam.SYTATIADocuTypeImage
                };

                // The returned cache entry is handed to HandleGenericObjectResponse, together with
                // the sync result, to report the outcome.
                GenericObjectCacheDB genericObjectDB = activityDocumentRefActionDB.SaveActivityDocumentRefActionDB();

                //make the web request
                await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"));
                var genericResponse = await App.AXLEService.SyncCache(Enums.Enum.DBType.ActivityDocumentRefActionDB, activityDocumentRefActionDB.ActivityTableRecId, false);

                await UIHelper.HandleGenericObjectResponse(genericObjectDB, genericResponse, AppHelper.getCurLngLbl("ImgUploaded"));
            }
        }

        /// <summary>
        /// Each scanner handler pushes the page first and then subscribes. On a result it stops
        /// scanning and, on the main thread, pops the scanner and writes the text. The pop must
        /// finish before the page underneath is updated.
        /// </summary>
        private async void SuggestedPositionEntryTapped(object sender, EventArgs e)
        {
            //scan the entry
            ZXingScannerPage scanPage = new ZXingScannerPage();

            await Navigation.PushAsync(scanPage);

            scanPage.OnScanResult += (result) =>
            {
                scanPage.IsScanning = false;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await this.Navigation.PopAsync();
                    SuggestedPositionEntry.Text = result.Text;
                });
            };
        }
        /// <summary>
        /// Fills the field that must match the suggested position when verification is on.
        /// </summary>
        private async void PositionVerificationEntryTapped(object sender, EventArgs e)
        {
            //scan the entry
            ZXingScannerPage scanPage = new ZXingScannerPage();

            await Navigation.PushAsync(scanPage);

            scanPage.OnScanResult += (result) =>
            {
                scanPage.IsScanning = false;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await this.Navigation.PopAsync();
                    PositionVerificationEntry.Text = result.Text;
                });
            };
        }
        /// <summary>
        /// Fills the plate entry that OkClicked compares with EnteredDemand.LicensePlateId.
        /// </summary>
        private async void handlingUnitEntryTapped(object sender, EventArgs e)
        {
            //scan the entry
            ZXingScannerPage scanPage = new ZXingScannerPage();

            await Navigation.PushAsync(scanPage);

            scanPage.OnScanResult += (result) =>
            {
                scanPage.IsScanning = false;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await this.Navigation.PopAsync();
                    HandlingUnitEntry.Text = result.Text;
                });
            };
        }
        private async void OkClicked(object sender, EventArgs e)
        {
            // Uppercasing both sides makes the match case-insensitive. An empty entry (null text)
            // fails and shows the mismatch toast.
            if (HandlingUnitEntry.Text == null || HandlingUnitEntry.Text.ToUpper() != VM.EnteredDemand.LicensePlateId.ToUpper())
            {
                await ToastHelper.Info(AppHelper.getCurLngLbl("ScannedLPNoMatchErrorMsg"));
                return;
            }

            // If SuggestedPositionEntry.Text is null, the right side is null, so any scanned
            // verification value counts as a mismatch.
            if (VM.Permission.PositionVerification == "Yes" && (PositionVerificationEntry.Text == null || PositionVerificationEntry.Text.ToUpper() != SuggestedPositionEntry.Text?.ToUpper()))
            {
                await ToastHelper.Info(AppHelper.getCurLngLbl("PosVerifFailed"));
                return;
            }

            // The loading dialog is hidden only at the end of this method; an exception thrown
            // between here and there is caught so it is still hidden.
            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("HUPutToPosMsg"));


            try
            {
                TransferHandlingUnitToPositionDTO transferLPNToPosDTO = new TransferHandlingUnitToPositionDTO();

                // VersionString must have at least three dot-separated numeric parts. For "2.4.17"
                // the parts are 2, 4 and 17. Fewer or non-numeric parts throw, which the catch
                // below logs.
                transferLPNToPosDTO.SYTATIAMajorVersion = Convert.ToInt32(AppInfo.VersionString.Split('.')[0]);
                transferLPNToPosDTO.SYTATIAMinorVersion = Convert.ToInt32(AppInfo.VersionString.Split('.')[1]);
                transferLPNToPosDTO.SYTATIABuildVersion = Convert.ToInt32(AppInfo.VersionString.Split('.')[2]);
                // SYTATIAVersion is the digits of the version joined, so "2.4.17" becomes 2417; different
                // versions such as "2.41.7" and "24.1.7" produce the same number.
                transferLPNToPosDTO.SYTATIAVersion = Convert.ToInt32(AppInfo.VersionString.Replace(".", ""));

                transferLPNToPosDTO.WHSLicensePlateId = VM.EnteredDemand.LicensePlateId;
                transferLPNToPosDTO.SYTATIALogisticsTableRefRecId = VM.EnteredDemand.LogisticsTableRecId;
                // Both the asset id and the position id are taken from the suggested position
                // entry.
                transferLPNToPosDTO.SYTATIAAssetId = SuggestedPositionEntry.Text;
                transferLPNToPosDTO.SYTATIAPositionId = SuggestedPositionEntry.Text;
                transferLPNToPosDTO.TransferOperation = App.TransferOperation;
                transferLPNToPosDTO.SYTATIAFacilityRefRecId = Settings.ActiveWorkerFacility;
                transferLPNToPosDTO.HcmWorkerRecId = Settings.ActiveWorkerId;

                // The request is sent as JSON. The reply's HasError flag decides whether the page
                // advances.
                TransferHandlingUnitToPositionDTO externalDeviceResponse = await App.AXLEService.transferHandlingUnitToPositionAsyncThread(JsonConvert.SerializeObject(transferLPNToPosDTO), true);

                // When the response reports an error, the page stays on the current unit; the service
                // toasts the error and only the loading dialog is closed.
                if (!externalDeviceResponse.HasError)
                {
                    if(VM.SelectedHandlingUnits != null)
                    {
                        // Remove compares with Equals, so EnteredDemand must match an item in the
                        // list for the count below to shrink.
                        VM.SelectedHandlingUnits.Remove(VM.EnteredDemand);

                        if (VM.SelectedHandlingUnits.Count > 0)
                        {

                            //Get NExt LPN
                            HandlingUnitDTO DemandToMove = VM.SelectedHandlingUnits.First();
                            VM.EnteredDemand = DemandToMove;
                            RequestSuggestedPositionDTO resultHU = await App.AXLEService.requestSuggestedPosition(VM.EnteredDemand.LicensePlateId);
                            VM.ExternalDeviceDTO = resultHU;
                            VM.Title = resultHU.LogisticsId;
                            HandlingUnitEntry.Text = "";
                        }
                        else
                        {
                            // That was the last selected unit. The page closes, and the parent's
                            // unit list reloads when a parent view model was given.
                            await Navigation.PopAsync();
                            if (ParentDetailsVM != null)
                            {
                                await ParentDetailsVM.ExecuteLoadHandlingUnitsCommand();
                            }
                        }
                    }
                    else
                    {
                        // Without a selection list there is no next unit, so the page closes as if
                        // the last one were done.
                        await Navigation.PopAsync();
                        if (ParentDetailsVM != null)
                        {
                            await ParentDetailsVM.ExecuteLoadHandlingUnitsCommand();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; the user gets no message apart from the loading dialog
                // closing.
                LogHelper.Exception(ex);
            }

            // Reached after success, after a reported error, or after a caught exception. The
            // loading dialog therefore never stays open.
            UserDialogs.Instance.HideLoading();
        }

    }
}
