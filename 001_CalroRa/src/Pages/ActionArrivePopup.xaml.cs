/*
 * Shows a popup of arrival lines so the user can pick one to mark as arrived. On close, the chosen
 * line is looked up in the parent view model's list and marked arrived in its cache. An Arrive
 * action is then saved locally and synced for the activity. Next it either opens the
 * collection-data page for that line's grouped entries or reloads the parent's activity data.
 * Finally it removes itself and reports the save and sync results.
 */
using Acr.UserDialogs;
using CalroRa.Controls;
using CalroRa.Enums;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CalroRa.Pages
{
    public partial class ActionArrivePopup : PopupPage
    {
        public ActionArrivePopupViewModel VM { get; set; }
        public ActivityExecutionViewModel ParentVM { get; set; }
        public long ActionRecId { get; set; }
        public ActionArrivePopup(ActivityExecutionViewModel vm, long actionRecId, List<SYTATIAActivityLineLogisticsLine> arrivalLines)
        {
            InitializeComponent();
            this.ActionRecId = actionRecId;
            this.ParentVM = vm;
            listview.ItemTemplate = new DataTemplate(() =>
            {
                return new ActivityLineCellView();
            });
            listview.ItemsSource = arrivalLines;
            // The list height grows with the line count: a per-line height of 60 with 3 lines
            // requests 180.
            listview.HeightRequest = (AppHelper.GetActivityLineListStartHeight() * arrivalLines.Count);
            // Preselects the line with the lowest Sequence; an empty list leaves no selection.
            listview.SelectedItem = arrivalLines.OrderBy(l => l.Sequence).FirstOrDefault();
            BindingContext = VM = new ActionArrivePopupViewModel();
        }

        async void OnClose(object sender, EventArgs e)
        {
            // With no selection, no action is recorded and the popup stays open.
            if (listview.SelectedItem == null)
            {
                return;
            }
            try
            {
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("ProcessingMsg"));

                var activityLine = listview.SelectedItem as SYTATIAActivityLineLogisticsLine;
                // The line is resolved through the parent's list, so the cache and later steps
                // work on the parent's entry.
                int index = ParentVM.ActivityLineLogisticsLineList.IndexOf(activityLine);
                var currentLine = ParentVM.ActivityLineLogisticsLineList.ElementAtOrDefault(index);

                ParentVM.ArriveActivityLineCache(currentLine);

                ActivityActionDTO activityActionDB = new ActivityActionDTO()
                {
                    SYTATIAActionType = Enums.Enum.ActionType.Arrive.ToString(),
                    ActivityLineLogisticsLineRecId = activityLine.SYTATIAActivityLineLogisticsLineGrouped[0].ActivityLineRecId,
                    ActivityActionRecId = ActionRecId,
                    ActivityTableRecId = ParentVM.Activity.ActivityRecId
                };

                // The action is stored locally before syncing, which is why the toast reports it
                // as queued.
                var genericObjectDB = activityActionDB.SaveActivityActionDB();

                UserDialogs.Instance.HideLoading();
                await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"), 2);

                var genericObjectDBs = await App.AXLEService.SyncCache(Enums.Enum.DBType.ActivityActionDB, activityActionDB.ActivityTableRecId);

                // Collection data on the first grouped entry decides whether data entry follows or
                // the parent simply reloads.
                if (currentLine.SYTATIAActivityLineLogisticsLineGrouped[0].CollectionDataList.Count > 0)
                {
                    await Navigation.PushAsync(new ActivityCollectionDataPage(currentLine.SYTATIAActivityLineLogisticsLineGrouped.ToList(), ParentVM));
                }
                else
                {
                    await ParentVM.reloadActivityDataAfterAction();
                }

                await Navigation.RemovePopupPageAsync(this);

                await UIHelper.HandleGenericObjectResponse(genericObjectDB, genericObjectDBs, string.Format("{0}: {1}", Enums.Enum.ActionType.Arrive, activityLine.LocationName));
            }
            catch (Exception ex)
            {
                // Hiding the loader here keeps it from blocking the screen after a failure.
                LogHelper.Exception(ex);
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
