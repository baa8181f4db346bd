/*
 * Runs a blind-unload screen: the user types or scans a license plate ID, and the page sends it
 * with the view model's activity and object types to the service, then records the result in the
 * view model. The constructor subscribes to the view model's action collection before OnAppearing
 * loads the actions. That way, the load can set up the End button from the first action. Clicking
 * End saves the action locally, attempts a cache sync, and refreshes the activity when the saved
 * object has left the cache. Focus returns to the entry after most steps so the next scan can
 * follow.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Flex.Controls;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlindUnloadPage : ContentPage
    {
        BlindUnloadViewModel VM { get; }

        public BlindUnloadPage(BlindUnloadViewModel viewModel)
        {
            InitializeComponent();

            var quickMenu = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () => await Navigation.PushPopupAsync(new QuickNavigationPopup())), ToolBarHelper.ToolbarSide.right);

            ToolbarItems.Add(quickMenu);

            BindingContext = VM = viewModel;
            // Get notified when the actions set is refreshed so the end button can be assigned.
            (VM.ActivityActions as INotifyCollectionChanged).CollectionChanged += ActivityMasterActions_CollectionChanged;

            // The view model raises ReturnedFromPopup after a popup closes, and the handler moves
            // focus back to the license plate entry.
            VM.ReturnedFromPopup += FocusBlindDemandEntry;
        }

        async void OnOkClicked(object sender, EventArgs e)
        {
            await processBlindUnload();
        }

        /// <summary>
        /// Empty input only shows an alert and makes no service call. In both branches the method
        /// ends by refocusing the entry.
        /// </summary>
        public async Task processBlindUnload()
        {
            if (!String.IsNullOrEmpty(BlindDemandEntry.Text))
            {
                var blindUnload = new BlindUnloadResultDTO();
                blindUnload.Activity = VM.Activity;
                blindUnload.ObjectType = VM.ObjectType;
                blindUnload.HandlingUnitObjectType = VM.HandlingUnitObjectType;
                blindUnload.LicensePlateId = BlindDemandEntry.Text;
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                try
                {
                    await App.AXLEService.executeBlindUnloadAsyncThread(blindUnload);
                    // The result is recorded only when the service call returns without throwing.
                    // On failure the entry text is kept, so the same ID can be retried.
                    VM.addBlindUnloadResult(blindUnload);
                    UserDialogs.Instance.HideLoading();
                    BlindDemandEntry.Text = "";
                }
                catch (Exception ex)
                {
                    LogHelper.Exception(ex);
                    UserDialogs.Instance.HideLoading();
                }
            }
            else
            {
                await DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("BlindUnloadLPNErrorMsg"), AppHelper.getCurLngLbl("Ok"));
            }

            BlindDemandEntry.Focus();
        }

        async void BlindDemandEntryTapped(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage();
            await Navigation.PushAsync(scanPage);
            // Scanning is switched off first so later frames can't fire again before the page is
            // popped. The work is then marshalled to the main thread because it navigates and
            // changes UI controls. After that the scan follows the same path as the OK button.
            scanPage.OnScanResult += (result) =>
            {
                scanPage.IsScanning = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    BlindDemandEntry.Text = result.Text;
                    await processBlindUnload();
                });
            };
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Handling unit types load before the actions. The action load raises
            // CollectionChanged, which sets up the End button.
            await VM.pullHandlingUnitTypes();
            await VM.ExecuteLoadNextActionsForActivityCommand();

            BlindDemandEntry.Text = "";
            // Queuing the focus through a background task and back onto the main thread runs it on
            // a later main-thread turn rather than inline.
            await Task.Run(new Action(() => {
                Device.BeginInvokeOnMainThread(new Action(() => {
                    BlindDemandEntry.Focus();
                }));
            }));
        }

        /// <summary>
        /// The handler reacts only to Add events and only looks at the first action. When that
        /// action is "End", the button shows its ID and stores its record ID as a string in
        /// StyleId. For example, record ID 42 becomes StyleId "42", and EndActionClicked later
        /// converts it back to 42 to find the action.
        /// </summary>
        private void ActivityMasterActions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var action = VM.ActivityActions.ToList().ElementAtOrDefault(0);
                if (action.SYTATIAActionType == "End")
                {
                    EndActionBtn.Text = action.SYTATIAActionId;
                    EndActionBtn.StyleId = action.SYTATIAActionRecId.ToString();
                }
            }
        }

        public async void FocusBlindDemandEntry(object sender, EventArgs e)
        {
            await Task.Run(new Action(() =>
            {
                Device.BeginInvokeOnMainThread(new Action(() =>
                {
                    BlindDemandEntry.Focus();
                }));
            }));
        }
        public async void EndActionClicked(object sender, EventArgs e)
        {
            try
            {
                var btn = (FlexButton)sender;
                var activityAction = VM.ActivityActions.SingleOrDefault(x => x.SYTATIAActionRecId == Convert.ToInt64(btn.StyleId));

                if (activityAction.SYTATIAActionType == "End")
                {
                    var activityActionDB = new ActivityActionDTO { SYTATIAActionType = activityAction.SYTATIAActionType, ActivityActionRecId = activityAction.SYTATIAActionRecId, ActivityTableRecId = VM.Activity.ActivityRecId };
                    // The action is saved locally as a queued object before any sync attempt, so
                    // it remains even if the sync does not go through.
                    var genericObjectDB = activityActionDB.SaveActivityActionDB();

                    await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"));

                    //attempt to sync cache - strict sync is false.
                    var genericObjectDBs = await App.AXLEService.SyncCache(Enums.Enum.DBType.ActivityActionDB, activityActionDB.ActivityTableRecId, false);
                    // If the saved object is gone from the cache after the sync, it is treated as
                    // synced. The latest activity is then fetched and stored, and the End button
                    // is hidden.
                    if (GenericObjectCacheDB.GetGenericObjectDBs(Enums.Enum.DBType.All).Find(act => act.Id == genericObjectDB.Id) == null)
                    {
                        VM.Activity = await App.AXLEService.GetSYTATIADockModeActivity(VM.Activity.ActivityRecId); // get latest activity master
                        App.Database.InsertOrReplace(VM.Activity); // save activity master if activityAction is not queued for successfull sync.

                        VM.ShowEndButton = false;
                    }

                    // The saved object and the sync results go to the shared response handler
                    // together with the success message.
                    await UIHelper.HandleGenericObjectResponse(genericObjectDB, genericObjectDBs, AppHelper.getCurLngLbl("ActEndedSuccessMsg"));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a StyleId that can't be converted, is logged and reported
                // with an error toast.
                LogHelper.Exception(ex);
                await ToastHelper.Error(AppHelper.getCurLngLbl("ActProcessingErrorMsg"));
            }

        }

        public async void OnSuccessTapped(object sender, EventArgs e)
        {
            // The flag selects which results the popup shows: true for successes, false for
            // failures.
            await Navigation.PushPopupAsync(new BlindUnloadResultsPopup(VM, true));
        }

        public async void OnFailTapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new BlindUnloadResultsPopup(VM, false));
        }
        void HandlingUnitPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the handling unit type returns focus to the entry so scanning can continue.
            var entry = this.FindByName<Entry>("BlindDemandEntry");
            entry.Focus();
        }
    }
}
