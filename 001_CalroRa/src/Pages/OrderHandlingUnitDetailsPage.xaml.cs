/*
 * Shows a handling-unit form, saves a new handling unit to App.AXLEService, and then offers
 * follow-up actions on it from a popup of options. The form is editable only while VM.HandlingUnit
 * is null. SaveClicked turns the entries into an AddHandlingUnitDTO and sends it as JSON. On
 * success it stores the returned unit, plus a RequestSuggestedPositionDTO copy, in the view model,
 * which locks the form. The Options toolbar button builds a fresh Button-to-Action map on every
 * tap, filtered by the order permissions. Every action checks VM.HandlingUnit before it navigates
 * or calls the service. The license plate can also be filled by scanning a barcode.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CalroRa.Models.DTOs;
using CalroRa.Helpers;
using CalroRa.Models.Tables;
using CalroRa.Models;

using Acr.UserDialogs;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using ZXing.Net.Mobile.Forms;
using CalroRa.ViewModels;
using Xamarin.Essentials;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderHandlingUnitDetailsPage : ContentPage
    {
        /// <summary>
        /// View model shared with the XAML bindings. The page reads and writes HandlingUnit,
        /// DemandEntryResults, HandlingUnitFieldsEnabled and the two colours on it, and passes its
        /// HandlingUnit and DemandEntryResults on to the pages it opens.
        /// </summary>
        private OrderHandlingUnitDetailsViewModel VM { set; get; }

        public OrderHandlingUnitDetailsPage(OrderHandlingUnitDetailsViewModel handlingUnitDetailsVM)
        {
            InitializeComponent();

            // buildQuickNavOptions runs inside the command, so each tap builds the options from
            // the permissions current at that moment. The actions it creates read VM when they
            // run, not when they are built.
            var quickNavBtn = ToolBarHelper.GenerateToolbarButton(
                text: AppHelper.getCurLngLbl("Options"),
                command: new Command(async () => 
                    await Navigation.PushPopupAsync(new QuickNavigationPopup(buildQuickNavOptions()))),
                side: ToolBarHelper.ToolbarSide.right,
                priority: true
                );
            // The button is added before the binding context is set, and it has no dependency on
            // VM until it is tapped.
            ToolbarItems.Add(quickNavBtn);

            // VM must be assigned before canEdit, which reads VM.HandlingUnit. A view model that
            // arrives already holding a handling unit therefore opens the page read-only.
            this.BindingContext = VM = handlingUnitDetailsVM;
            canEdit();
        }

        /// <summary>
        /// Derives the form state from one fact, whether a handling unit exists. If it is null,
        /// fields are enabled with #444444 text and #183c57 buttons. Otherwise they are disabled
        /// with gray text and light gray buttons. Calling it after a save attempt reopens the form
        /// on failure and leaves it locked after a success.
        /// </summary>
        private void canEdit()
        {
            VM.HandlingUnitFieldsEnabled = VM.HandlingUnit == null ? true : false;
            VM.TextColor = (VM.HandlingUnitFieldsEnabled) ? Color.FromHex("#444444") : Color.Gray;
            VM.ButtonColor = (VM.HandlingUnitFieldsEnabled) ? Color.FromHex("#183c57") : Color.LightGray;
        }

        /// <summary>
        /// Runs as an async void event handler. Its flow is: lock the form, read the entries, parse
        /// the quantity, attach version numbers, call the service, then either store the result or
        /// show a message, and finally recompute the form state.
        /// </summary>
        public async void SaveClicked(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("SavingHUMsg"));
            
            // These three lines repeat the locked branch of canEdit, but they force it regardless
            // of VM.HandlingUnit, so the form is locked for the whole time the request is in
            // flight.
            VM.HandlingUnitFieldsEnabled = false;
            VM.TextColor = (VM.HandlingUnitFieldsEnabled) ? Color.FromHex("#444444") : Color.Gray;
            VM.ButtonColor = (VM.HandlingUnitFieldsEnabled) ? Color.FromHex("#183c57") : Color.LightGray;

            AddHandlingUnitDTO handlingUnitDTO = new AddHandlingUnitDTO();

            // The entry texts are copied as they are. An empty or null entry goes to the service
            // unchanged, and only the quantity is checked here.
            handlingUnitDTO.HandlingUnitItemId = ItemIdEntry.Text;
            handlingUnitDTO.HandlingUnitLicensePlateId = LicensePlateEntry.Text;
            // This value comes from the view model, not from an entry, so VM.DemandEntryResults
            // has to be set before Save is pressed.
            handlingUnitDTO.LogisticsTableRefRecId = VM.DemandEntryResults.LogisticsTableRefRecId;
            handlingUnitDTO.HandlingUnitName = NameEntry.Text;
            // A null text counts as 0; text that is not a number under the current culture is
            // refused, and the form opens again.
            if (!decimal.TryParse(QtyEntry.Text ?? "0", out decimal qty))
            {
                // HandlingUnit is still unchanged at this point, so canEdit undoes the lock that
                // was applied above. The loading dialog is closed before the toast so the message
                // is visible.
                canEdit();
                UserDialogs.Instance.HideLoading();
                await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveErrorMsg"));
                return;
            }
            handlingUnitDTO.HandlingUnitQty = qty;
            // The unit of measure is sent as typed. No weight is set on the request;
            // HandlingUnitWeight is only read back from the response.
            handlingUnitDTO.HandlingUnitUOM = UOMEntry.Text;

            // AppInfo.VersionString must have at least three dot-separated numeric parts. For
            // example, "2.3.14" sends major 2, minor 3 and build 14, and SYTATIAVersion 2314 comes
            // from the digits joined with the dots removed.
            string appVersion = AppInfo.VersionString;
            string[] appVersionArray = appVersion.Split('.');
            handlingUnitDTO.SYTATIAMajorVersion = Convert.ToInt32(appVersionArray[0]);
            handlingUnitDTO.SYTATIAMinorVersion = Convert.ToInt32(appVersionArray[1]);
            handlingUnitDTO.SYTATIABuildVersion = Convert.ToInt32(appVersionArray[2]);
            handlingUnitDTO.SYTATIAVersion = Convert.ToInt32(appVersion.Replace(".", ""));

            // A null result and a result with HasError are reported differently: the first shows a
            // generic localized message, the second shows the server's SYTATIAMessage.
            AddHandlingUnitDTO returnHandlingUnitDTO = await App.AXLEService.addHandlingUnit(JsonConvert.SerializeObject(handlingUnitDTO));

            if (returnHandlingUnitDTO != null)
            {
                if (!returnHandlingUnitDTO.HasError)
                {
                    // Maps the response onto the app's HandlingUnitDTO, and several names differ.
                    // For example, LogisticsId becomes LogisticsOrderId, HandlingUnitActivity
                    // becomes ActivityRecId, HandlingUnitActivityLine becomes ActivityLineRecId
                    // and SuggestedPosition becomes PositionId. Every value comes from the
                    // server's reply, not the entries, so the follow-up actions work with what the
                    // server returned.
                    HandlingUnitDTO newHandlingUnit = new HandlingUnitDTO
                    {
                        Name = returnHandlingUnitDTO.HandlingUnitName,
                        ItemId = returnHandlingUnitDTO.HandlingUnitItemId,
                        LicensePlateId = returnHandlingUnitDTO.HandlingUnitLicensePlateId,
                        Qty = returnHandlingUnitDTO.HandlingUnitQty,
                        UnitOfMeasure = returnHandlingUnitDTO.HandlingUnitUOM,
                        Weight = returnHandlingUnitDTO.HandlingUnitWeight,
                        HandlingUnitRecId = returnHandlingUnitDTO.HandlingUnitRecId,
                        LogisticsOrderId = returnHandlingUnitDTO.LogisticsId,
                        LogisticsTableRecId = returnHandlingUnitDTO.LogisticsTableRefRecId,
                        HandlingUnitNextActivity = returnHandlingUnitDTO.HandlingUnitNextActivityId,
                        HandlingUnitNextSequence = returnHandlingUnitDTO.HandlingUnitNextSequence,
                        DestinationName = returnHandlingUnitDTO.DestinationName,
                        DestinationStreet = returnHandlingUnitDTO.DestinationStreet,
                        DestinationState = returnHandlingUnitDTO.DestinationState,
                        DestinationCity = returnHandlingUnitDTO.DestinationCity,
                        DestinationZipCode = returnHandlingUnitDTO.DestinationZipCode,
                        ActivityId = returnHandlingUnitDTO.HandlingUnitActivityId,
                        ActivityRecId = returnHandlingUnitDTO.HandlingUnitActivity,
                        ActivityLineRecId = returnHandlingUnitDTO.HandlingUnitActivityLine,
                        CustName = returnHandlingUnitDTO.CustomerName,
                        PositionId = returnHandlingUnitDTO.SuggestedPosition
                    };

                    // Once HandlingUnit is non-null, the canEdit call at the end keeps the form
                    // locked. The quick-nav actions then proceed instead of showing
                    // HUSaveNeededErrorMsg.
                    VM.HandlingUnit = newHandlingUnit;
                    // DemandEntryResults is replaced by the copy of the response. Unload, Load,
                    // Transfer and Damage then pass the saved unit's data on rather than the data
                    // the page was opened with.
                    VM.DemandEntryResults = buildDTO(returnHandlingUnitDTO);
                    UserDialogs.Instance.HideLoading();
                    // Success is reported only after both view model properties are updated.
                    await ToastHelper.Success(AppHelper.getCurLngLbl("HUSaveSuccesMsg"));
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    // The server's own message is shown as is; no local label is used in this
                    // case.
                    await ToastHelper.Info(returnHandlingUnitDTO.SYTATIAMessage);
                }
            }
            else
            {
                UserDialogs.Instance.HideLoading();
                await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveErrorMsg"));
            }

            // This line is reached on all three outcomes of the service call. Success leaves the
            // form locked; a null result or a server error reopens it. HideLoading here comes
            // after the calls already made in each branch.
            canEdit();
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Field-by-field copy between two DTOs whose names mostly match, used to refresh
        /// DemandEntryResults after a save. The error fields copied are SYTATIAHasError and
        /// SYTATIAMessage, not the HasError flag that SaveClicked tests.
        /// </summary>
        private RequestSuggestedPositionDTO buildDTO(AddHandlingUnitDTO handlingUnitDTO)
        {
            return new RequestSuggestedPositionDTO()
            {
                HandlingUnitName = handlingUnitDTO.HandlingUnitName,
                HandlingUnitItemId = handlingUnitDTO.HandlingUnitItemId,
                HandlingUnitLicensePlateId = handlingUnitDTO.HandlingUnitLicensePlateId,
                HandlingUnitQty = handlingUnitDTO.HandlingUnitQty,
                HandlingUnitUOM = handlingUnitDTO.HandlingUnitUOM,
                HandlingUnitWeight = handlingUnitDTO.HandlingUnitWeight,
                HandlingUnitRecId = handlingUnitDTO.HandlingUnitRecId,
                LogisticsId = handlingUnitDTO.LogisticsId,
                LogisticsTableRefRecId = handlingUnitDTO.LogisticsTableRefRecId,
                HandlingUnitNextActivityId = handlingUnitDTO.HandlingUnitNextActivityId,
                HandlingUnitNextSequence = handlingUnitDTO.HandlingUnitNextSequence,
                DestinationName = handlingUnitDTO.DestinationName,
                DestinationStreet = handlingUnitDTO.DestinationStreet,
                DestinationState = handlingUnitDTO.DestinationState,
                DestinationCity = handlingUnitDTO.DestinationCity,
                DestinationZipCode = handlingUnitDTO.DestinationZipCode,
                HandlingUnitActivityId = handlingUnitDTO.HandlingUnitActivityId,
                HandlingUnitActivity = handlingUnitDTO.HandlingUnitActivity,
                HandlingUnitActivityLine = handlingUnitDTO.HandlingUnitActivityLine,
                CustomerName = handlingUnitDTO.CustomerName,
                SuggestedPosition = handlingUnitDTO.SuggestedPosition,
                SYTATIAHasError = handlingUnitDTO.SYTATIAHasError,
                SYTATIAMessage = handlingUnitDTO.SYTATIAMessage
            };
        }

        /// <summary>
        /// An empty permission list offers every option except Inspection, in a fixed order:
        /// Unload, Load, Transfer, Print, Damage, HandlingUnitInquiry, ChangeParent. Otherwise
        /// there is one entry per recognised permission, in list order. Each builder makes a new
        /// Button key, so a permission listed twice gives two entries.
        /// </summary>
        protected Dictionary<Button, Action> buildQuickNavOptions()
        {
            var quickNavDict = new Dictionary<Button, Action>();

            // Inspection appears only when it is granted explicitly; it is never offered by
            // default.
            if (Models.Settings.Permissions.OrderPermissions.Count == 0)
            {
                quickNavDict = buildUnloadBtn(quickNavDict);
                quickNavDict = buildLoadBtn(quickNavDict);
                quickNavDict = buildTransferBtn(quickNavDict);
                quickNavDict = buildPrintBtn(quickNavDict);
                quickNavDict = buildDamageBtn(quickNavDict);
                quickNavDict = buildHandlingUnitInquiryBtn(quickNavDict);
                quickNavDict = buildChangeParentBtn(quickNavDict);
            }
            else
            {
                foreach (var permission in Models.Settings.Permissions.OrderPermissions)
                {
                    // Matching is an exact, case-sensitive string comparison. A value that matches
                    // no case adds nothing.
                    switch (permission.MobilePermissionsOptions)
                    {
                        case "Unload":  quickNavDict = buildUnloadBtn(quickNavDict); break;
                        case "Load":    quickNavDict = buildLoadBtn(quickNavDict); break;
                        case "Transfer": quickNavDict = buildTransferBtn(quickNavDict); break;
                        case "Print":   quickNavDict = buildPrintBtn(quickNavDict); break;
                        case "Damage":  quickNavDict = buildDamageBtn(quickNavDict); break;
                        case "HandlingUnitInquiry":
                            quickNavDict = buildHandlingUnitInquiryBtn(quickNavDict); break;
                        case "ChangeParent":
                            quickNavDict = buildChangeParentBtn(quickNavDict); break;
                        case "Inspection":
                            quickNavDict = buildInspectionBtn(quickNavDict); break;
                    }
                }
            }
            
            return quickNavDict;
        }

        /// <summary>
        /// Every builder here follows the same pattern. It adds one Button and Action pair to the
        /// dictionary it receives and returns that same instance, so reassignment in the caller
        /// keeps the same object.
        /// </summary>
        private Dictionary<Button, Action> buildUnloadBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD UNLOAD 'REG' BUTTON
            var unloadBtn = new Button { Text = AppHelper.getCurLngLbl("Unload"), BackgroundColor = Color.Transparent };
            var unloadCommand = new Action(async () =>
            {
                // The check happens when the action runs, so an option tapped before the first
                // successful save only shows a toast.
                if (VM.HandlingUnit != null)
                {
                    var positionSelectionVM = new PositionSelectionViewModel();
                    // The selection list holds just this one unit. EnteredDemand and
                    // SelectedHandlingUnits both refer to the same HandlingUnitDTO.
                    var target = new List<HandlingUnitDTO>();
                    target.Add(VM.HandlingUnit);

                    positionSelectionVM.EnteredDemand = VM.HandlingUnit;
                    positionSelectionVM.ExternalDeviceDTO = VM.DemandEntryResults;
                    positionSelectionVM.SelectedHandlingUnits = target;
                    // This is static, app-wide state, set just before the push. It is the only
                    // difference between Unload, Load ("Load") and Transfer ("Locate"), which
                    // otherwise build an identical PositionSelectionViewModel.
                    App.TransferOperation = "Unload";
                    await Navigation.PushAsync(new PositionSelectionPage(positionSelectionVM));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(unloadBtn, unloadCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildLoadBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD LOAD BUTTON
            var loadBtn = new Button { Text = AppHelper.getCurLngLbl("Load"), BackgroundColor = Color.Transparent };
            var loadCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {
                    var positionSelectionVM = new PositionSelectionViewModel();
                    var target = new List<HandlingUnitDTO>();
                    target.Add(VM.HandlingUnit);

                    positionSelectionVM.EnteredDemand = VM.HandlingUnit;
                    positionSelectionVM.ExternalDeviceDTO = VM.DemandEntryResults;
                    positionSelectionVM.SelectedHandlingUnits = target;
                    // Same setup as Unload; only the operation string differs.
                    App.TransferOperation = "Load";
                    await Navigation.PushAsync(new PositionSelectionPage(positionSelectionVM));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(loadBtn, loadCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildTransferBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD TRANSFER BUTTON
            var transferBtn = new Button { Text = AppHelper.getCurLngLbl("Transfer"), BackgroundColor = Color.Transparent };
            var transferCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {
                    var positionSelectionVM = new PositionSelectionViewModel();
                    var target = new List<HandlingUnitDTO>();
                    target.Add(VM.HandlingUnit);

                    positionSelectionVM.EnteredDemand = VM.HandlingUnit;
                    positionSelectionVM.ExternalDeviceDTO = VM.DemandEntryResults;
                    positionSelectionVM.SelectedHandlingUnits = target;
                    // The Transfer button sets the operation to "Locate", not "Transfer".
                    App.TransferOperation = "Locate";
                    await Navigation.PushAsync(new PositionSelectionPage(positionSelectionVM));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(transferBtn, transferCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildPrintBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD PRINT BUTTON
            var printBtn = new Button { Text = AppHelper.getCurLngLbl("Print"), BackgroundColor = Color.Transparent };
            var printCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {
                    // Prints using the saved unit's HandlingUnitRecId and stays on this page. The
                    // outcome is judged only by HasError on the result.
                    var printResult = await App.AXLEService.printHandlingUnitLabel(VM.HandlingUnit.HandlingUnitRecId);
                    if (!printResult.HasError)
                    {
                        await ToastHelper.Success(AppHelper.getCurLngLbl("HULblPrintSuccessMsg"));
                    }
                    else
                    {
                        await ToastHelper.Info(AppHelper.getCurLngLbl("HULblPrintErrorMsg"));
                    }
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(printBtn, printCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildDamageBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD DAMAGE BUTTON
            var damageBtn = new Button { Text = AppHelper.getCurLngLbl("Damage"), BackgroundColor = Color.Transparent };
            var damageCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {
                    // Damage hands over both the unit and DemandEntryResults, the pair that
                    // SaveClicked refreshes together.
                    var tagStackVM = new TagStackViewModel();
                    tagStackVM.HandlingUnit = VM.HandlingUnit;
                    tagStackVM.DemandEntryResults = VM.DemandEntryResults;
                    await Navigation.PushAsync(new TagStackPage(tagStackVM));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(damageBtn, damageCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildHandlingUnitInquiryBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD HANDLING UNIT INQUIRY BUTTON
            var handlingUnitInquiryBtn = new Button
            {
                Text = AppHelper.getCurLngLbl("HandlingUnitInquiry"),
                BackgroundColor = Color.Transparent
            };
            var handlingUnitInquiryCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {
                    var handlingUnitInquiryVM = new HandlingUnitInquiryViewModel();
                    // The inquiry page receives only the record id, not the unit object.
                    handlingUnitInquiryVM.HandlingUnitRecId = VM.HandlingUnit.HandlingUnitRecId;
                    await Navigation.PushAsync(new HandlingUnitInquiry(handlingUnitInquiryVM));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(handlingUnitInquiryBtn, handlingUnitInquiryCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildChangeParentBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD CHANGE PARENT BUTTON
            var changeParentBtn = new Button
            {
                Text = AppHelper.getCurLngLbl("ChangeParent"),
                BackgroundColor = Color.Transparent
            };
            var changeParentCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {
                    var changeParentVM = new HandlingUnitChangeParentViewModel();
                    // Change parent receives the unit object but not DemandEntryResults.
                    changeParentVM.HandlingUnit = VM.HandlingUnit;
                    await Navigation.PushAsync(new HandlingUnitChangeParentPage(changeParentVM));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(changeParentBtn, changeParentCommand);
            return quickNavDict;
        }

        private Dictionary<Button, Action> buildInspectionBtn(Dictionary<Button, Action> quickNavDict)
        { // BUILD INSPECTION BUTTON
            var inspectionBtn = new Button { Text = AppHelper.getCurLngLbl("Inspection"), BackgroundColor = Color.Transparent };
            var inspectionCommand = new Action(async () =>
            {
                if (VM.HandlingUnit != null)
                {

                    var inspectionViewModel = new ViewModels.InspectionViewModel
                    {
                        HandlingUnit = VM.HandlingUnit
                    };
                    // The inspection types are fetched before navigation. The loading dialog
                    // covers only that fetch and is closed before the page is pushed.
                    UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                    inspectionViewModel.InspectionTypeOptions = await App.AXLEService.GetInspectionTypes();
                    UserDialogs.Instance.HideLoading();
                    await Navigation.PushAsync(new InspectionTypePage(inspectionViewModel));
                }
                else
                {
                    await ToastHelper.Info(AppHelper.getCurLngLbl("HUSaveNeededErrorMsg"));
                }
            });
            quickNavDict.Add(inspectionBtn, inspectionCommand);
            return quickNavDict;
        }

        private async void LicensePlateEntryTapped(object sender, EventArgs e)
        {
            // A new scanner page is created on each tap, so handlers never pile up on one
            // instance.
            var scanPage = new ZXingScannerPage();

            await Navigation.PushAsync(scanPage);

            // The handler is attached only after the push has completed. Setting IsScanning to
            // false stops further results from reaching it.
            scanPage.OnScanResult += (result) =>
            {
                // Stop scanning
                scanPage.IsScanning = false;

                // Pop the page and show the result
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Popping first returns to this page, and then the scanned text replaces
                    // whatever the license plate entry held.
                    await Navigation.PopAsync();
                    LicensePlateEntry.Text = result.Text;
                });
            };
        }
    }
}
