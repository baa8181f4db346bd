/*
 * Lets the user sign for a logistics line of an activity and queues that signature as document
 * records for upload. The constructor wires Save and Cancel toolbar commands that share
 * VM.EnableToolbarItems as their enable flag. Save captures the screen and creates one cached
 * document action per grouped activity line. It then uploads the cache, closes the modal page and
 * reports the result. Each appearance rebuilds the list of logistics orders, and size changes
 * switch the layout between side by side and stacked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroRa.ViewModels;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using System.Net.Http;
using CalroRa.Enums;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignaturePage : ContentPage
    {
        private SignatureViewModel VM { get; }
        /// <summary>
        /// The line whose logistics orders OnAppearing lists and whose grouped lines Save turns
        /// into document records.
        /// </summary>
        public SYTATIAActivityLineLogisticsLine SYTATIAActivityLineLogisticsLine { get; set; }

        public SignaturePage(SYTATIAActivity activity, SYTATIAActivityLineLogisticsLine line)
        {
            InitializeComponent();

            BindingContext = VM = new SignatureViewModel();

            SYTATIAActivityLineLogisticsLine = line;

            this.Title = activity.ActivityID;

            VM.SaveCommand = new Command(async () =>
            {
                // Disabling the toolbar makes both commands' CanExecute false, so Save and Cancel
                // cannot run again while this save is in progress. Only a failed save sets it back
                // to true.
                VM.EnableToolbarItems = false;

                // Taken before the loading dialog is shown, so the dialog is not part of the
                // image; this one image is reused for every record below.
                var screenShotImage = await VMHelper.ScreenShot.CaptureAsync();

                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

                // 获取LEXParameter数据
                try
                {
                    // Supplies the signature document type that every record below is given.
                    var param = await App.AXLEService.GetSYTATIAParameter();

                    var returnDbs = new List<GenericObjectCacheDB>();
                    // One record per grouped activity line, each with the same screenshot and note
                    // text, so a line grouping three activity lines queues three records.
                    foreach (var item in line.SYTATIAActivityLineLogisticsLineGrouped)
                    {
                        var actionDto = new ActivityDocumentRefActionDTO
                        {
                            ActivityTableRecId = activity.ActivityRecId,
                            RefTableId = item.ActivityLineTableId,
                            RefRecId = item.ActivityLineRecId,
                            Image = screenShotImage,
                            DocumentType = param.SYTATIADocuTypeSignature,
                            Note = SignatureNoteEntry.Text
                        };

                        // Each record is first stored in the local cache; returnDbs keeps the
                        // results so the last one can be reported after syncing.
                        returnDbs.Add(actionDto.SaveActivityDocumentRefActionDB());
                    }

                    UserDialogs.Instance.HideLoading();

                    await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"), 2);

                    // 插入后立即上传缓存
                    var genericObjectDBs = await App.AXLEService.SyncCache(Enums.Enum.DBType.ActivityDocumentRefActionDB, activity.ActivityRecId, false);

                    await Navigation.PopModalAsync();

                    // The last queued record is handed over together with the sync result, with
                    // the success message to show.
                    await UIHelper.HandleGenericObjectResponse(returnDbs.Last(), genericObjectDBs, AppHelper.getCurLngLbl("SignatureUploadedSuccessMsg"));
                }
                catch (Exception ex)
                {
                    LogHelper.Exception(ex);
                    UserDialogs.Instance.HideLoading();
                    // Re-enabling lets the user try the save again after an error.
                    VM.EnableToolbarItems = true;
                }
            },
            () => VM.EnableToolbarItems);

            var okToolbarItem = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Save"), VM.SaveCommand, ToolBarHelper.ToolbarSide.right, true);
            this.ToolbarItems.Add(okToolbarItem);

            VM.CancelCommand = new Command(async () =>
            {
                // Disabled before closing so neither command can run again while the page is being
                // popped.
                VM.EnableToolbarItems = false;

                await Navigation.PopModalAsync();
            },
            () => VM.EnableToolbarItems);

            var cancelToolbarItem = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Cancel"), VM.CancelCommand, ToolBarHelper.ToolbarSide.left, true);
            this.ToolbarItems.Add(cancelToolbarItem);

            // Enabled only after both commands exist.
            VM.EnableToolbarItems = true;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

            // The nodes of an earlier appearance are cleared, so the orders are listed once.
            var logisticsNodes = await UIHelper.GenerateLogisticOrderNodes(this.SYTATIAActivityLineLogisticsLine);
            this.logisticsOrders.Children.Clear();
            foreach (var node in logisticsNodes)
            {
                this.logisticsOrders.Children.Add(node);
            }

            UserDialogs.Instance.HideLoading();
        }

        private void lvSYTATIALogisticsOrderRef_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with a null item, and
            // this check ends that second call; clearing the selection keeps a tapped row from
            // staying highlighted.
            if (e.SelectedItem == null)
            {
                return;
            }

            (sender as ListView).SelectedItem = null;
        }

        public double ScreenWidth { get; set; }
        public double ScreenHeight { get; set; }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            ScreenWidth = width;
            ScreenHeight = height;

            // Wider than tall counts as landscape; a square size falls to the portrait branch.
            if (width > height)
            {
                OuterStackLayout.Orientation = StackOrientation.Horizontal;
                // Landscape gives the pad view the wider request, 320 against 240 when stacked.
                padView.WidthRequest = 320;
            }
                
            else
            {
                OuterStackLayout.Orientation = StackOrientation.Vertical;
                padView.WidthRequest = 240;
            }
        }
    }
}
