/*
 * Shows the locally cached generic objects in a list and lets the user sync, reload or delete
 * them. The constructor binds the view model, loads the cache once and builds the toolbar. Sync
 * opens a progress popup whose view model calls SyncFinished when it ends, which reloads the list
 * and shows toasts. Tapping an item shows its error text and stored JSON in an alert, with image
 * data left out for image or signature document actions.
 */
using CalroRa.Controls;
using CalroRa.Enums;
using CalroRa.Helpers;
using CalroRa.ViewModels;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CachePage : ContentPage
	{
        private CacheViewModel VM { get; }

        #region SetUp
        public CachePage()
        {
            InitializeComponent();
            BindingContext = VM = new CacheViewModel();
            // Loads the list at once so the page is filled when it first appears.
            VM.LoadGenericObjectCacheCommand.Execute(null);

            ToolBarHelper.AddCancelButton(this);

            var syncMenuItem = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Sync"), new Command(async () =>
            {
                ProgressBarPopupViewModel progVM = new ProgressBarPopupViewModel();
                // The popup's maximum is the cache table's row count at the moment Sync is tapped.
                progVM.MaxToProcess = App.Database.GetDataCount<Models.Tables.GenericObjectCacheDB>();
                // The popup reports back through this callback with the processed count, the
                // maximum and a cancelled flag.
                progVM.OnSyncFinished = new ProgressBarPopupViewModel.SyncFinishedCallBackMethod(SyncFinished);
                await Navigation.PushPopupAsync(new ProgressBarPopup(progVM));
            }));
            ToolbarItems.Add(syncMenuItem);

            if (Device.RuntimePlatform == Device.UWP)
            {
                var refreshMenuItem = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Refresh"), VM.LoadGenericObjectCacheCommand);
                ToolbarItems.Add(refreshMenuItem);
            }  

            var delMenuItem = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Delete"), new Command(async () =>
            {
                if (await DisplayAlert(AppHelper.getCurLngLbl("Delete"), AppHelper.getCurLngLbl("DelAllCache"), AppHelper.getCurLngLbl("Yes"), AppHelper.getCurLngLbl("Cancel")))
                {
                    // Only after the user confirms, the whole cache table is emptied and the list
                    // reloaded so it shows as empty.
                    App.Database.ResetTable<Models.Tables.GenericObjectCacheDB>();
                    VM.LoadGenericObjectCacheCommand.Execute(null);
                }
            }));
            ToolbarItems.Add(delMenuItem);

            listview.ItemTemplate = new DataTemplate(() => 
            {
                return new CacheCellView();
            });
        }
        #endregion

        #region Events
        /// <summary>
        /// Toasts are posted to the main thread, so this callback can be invoked from the sync's
        /// own thread.
        /// </summary>
        public void SyncFinished(int numberProcessed, int maxToProcess, bool cancelled)
        {
            if(cancelled)
                Device.BeginInvokeOnMainThread(async () => { await ToastHelper.Info(AppHelper.getCurLngLbl("SyncCancelledMsg"), 2); });
            
            VM.LoadGenericObjectCacheCommand.Execute(null);

            // For example, 8 of 10 processed gives "8 / 10 " followed by the success label; this
            // toast also shows after a cancel, following the cancel toast.
            string syncMsg = String.Format("{0} / {1} {2}", numberProcessed, maxToProcess, AppHelper.getCurLngLbl("SyncSuccessMsg"));
            Device.BeginInvokeOnMainThread(async () => 
            { 
                await ToastHelper.Success(syncMsg, 2); 
            });

        }

        async void listview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var cachedObject = e.Item as Models.Tables.GenericObjectCacheDB;

            string data = string.Empty;
            // Any error text comes first, followed by a blank line before the JSON.
            if (!string.IsNullOrWhiteSpace(cachedObject.ErrorMsg))
            {
                data += AppHelper.getCurLngLbl("Error") + ": " + cachedObject.ErrorMsg;
                data += Environment.NewLine;
                data += Environment.NewLine;
            }

            if (cachedObject.DBType == Enums.Enum.DBType.ActivityDocumentRefActionDB)
            {
                Models.DTOs.ActivityDocumentRefActionDTO docRefAction = JsonConvert.DeserializeObject<Models.DTOs.ActivityDocumentRefActionDTO>(cachedObject.JSONObject);

                // The service's parameters say which document types are images or signatures.
                Models.Tables.SYTATIAParameter sytaTiaParameter = await App.AXLEService.GetSYTATIAParameter();
                if(docRefAction.DocumentType == sytaTiaParameter.SYTATIADocuTypeImage || docRefAction.DocumentType == sytaTiaParameter.SYTATIADocuTypeSignature)
                {
                    // Emptying the image and reserializing keeps the raw image bytes out of the
                    // dialog; this replaces JSONObject on the tapped item object itself.
                    docRefAction.Image = new byte[] { };
                    cachedObject.JSONObject = JsonConvert.SerializeObject(docRefAction);
                }
            }

            data += cachedObject.JSONObject;

            await DisplayAlert(AppHelper.getCurLngLbl("Data"), data, AppHelper.getCurLngLbl("Ok"));
        }
        #endregion
    }
}
