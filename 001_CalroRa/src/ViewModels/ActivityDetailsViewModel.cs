/*
 * Backs an activity details screen. The constructor keeps the given activity, copies its order and
 * handling-unit counts and parses its collection JSON. The load command fetches the activity's
 * logistics lines, parses each grouped line's collection JSON, picks the current line and then
 * fills the bound list. reloadActivity fetches the activity again by its record id.
 * reloadActivityDataAfterAction runs the load with an error toast around it.
 */
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.Models.Wrappers;
using CalroRa.Services;
using CalroRa.Utils;
using MvvmHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Every service call here is keyed by Activity.ActivityRecId, so Activity must be set before
    /// any load or reload runs.
    /// </summary>
    class ActivityDetailsViewModel : BaseViewModel
    {
        SYTATIAActivity activity;
        public SYTATIAActivity Activity { get { return activity; } set { SetProperty(ref activity, value); } }
        public ObservableRangeCollection<SYTATIAActivityAction> ActivityActions { get; }
        Command loadActivityLineLogisticsLineCommand;

        SYTATIAActivityLineLogisticsLine currentActivityLineLogisticsLine;
        public SYTATIAActivityLineLogisticsLine CurrentActivityLineLogisticsLine { get { return currentActivityLineLogisticsLine; } set { SetProperty(ref currentActivityLineLogisticsLine, value); } }
        public ObservableRangeCollection<SYTATIAActivityLineLogisticsLine> ActivityLineLogisticsLineList { get; }


        public List<SYTATIAActivityCollectionDTO> ActivityCollectionList { get; set; }

        /// <summary>
        /// These counts are copied once in the constructor; reloadActivity replaces Activity but
        /// does not refresh them.
        /// </summary>
        public int numLOs { get; set; }
        public int numHUs { get; set; }

        public ActivityDetailsViewModel(SYTATIAActivity activity)
        {
            ActivityLineLogisticsLineList = new ObservableRangeCollection<SYTATIAActivityLineLogisticsLine>();
            ActivityActions = new ObservableRangeCollection<SYTATIAActivityAction>();
            ActivityCollectionList = new List<SYTATIAActivityCollectionDTO>();
            Activity = activity;
            numLOs = activity.NumOfLogisticsOrders;
            numHUs = activity.NumOfHandlingUnits;

            setLabels();

            // When CollectionData is null, parsing is skipped and ActivityCollectionList stays as
            // the empty list created above.
            if (activity.CollectionData != null)
            {
                // The load method builds the same settings, so activity-level and line-level
                // collection JSON are parsed the same way.
                var jsonSerializerSettings = new JsonSerializerSettings
                {
                    ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                };
                var activityCollectionJson = JsonConvert.DeserializeObject<SYTATIAActivityCollectionJson>(activity.CollectionData, jsonSerializerSettings);
                ActivityCollectionList = activityCollectionJson.CollectionData;
            }
        }

        public void setLabels() {
            Title = AppHelper.getCurLngLbl("ActivityDetails");
        }

        public async Task reloadActivityDataAfterAction()
        {
            try
            {
                await ExecuteLoadActivityLineLogisticsLineCommand();
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingActDataErrorMsg") + ": " + LogHelper.GetExceptionMessage(ex.Message));
            }
        }

        public Command LoadActivityLineLogsisticsLineCommand
        {
            get
            {
                // The command is built on first access and then cached, so every binding gets the
                // same instance.
                return loadActivityLineLogisticsLineCommand ?? (loadActivityLineLogisticsLineCommand = new Command(async () => await ExecuteLoadActivityLineLogisticsLineCommand()));
            }
        }

        public async Task reloadActivity()
        {
            // SetProperty raises the change notification, so bindings on Activity see the newly
            // fetched object.
            Activity = await App.AXLEService.GetSYTATIADockModeActivity(Activity.ActivityRecId);
        }

        public async Task ExecuteLoadActivityLineLogisticsLineCommand()
        {
            try
            {
                //Load the ActivityLines
                List<SYTATIAActivityLineLogisticsLine> alLines = await App.AXLEService.GetSYTATIAActivityLineLogisticsLines(Activity.ActivityRecId);

                var jsonSerializerSettings = new JsonSerializerSettings
                {
                    ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                };

                foreach (var alLine in alLines)
                {
                    // Each grouped entry's raw CollectionData JSON is parsed into
                    // CollectionDataList, which is then ready before the list is shown.
                    foreach (var collectionLine in alLine.SYTATIAActivityLineLogisticsLineGrouped)
                    {
                        collectionLine.CollectionDataList = JsonConvert.DeserializeObject<SYTATIAActivityCollectionJson>(collectionLine.CollectionData, jsonSerializerSettings).CollectionData;
                    }
                }
                

                if (alLines.Count > 0)
                {
                    //Get the current line, arrived but not yet departed
                    SYTATIAActivityLineLogisticsLine firstALline = alLines.OrderBy(x => x.Sequence).Where(x => x.ArrivalDateTime != Constants.MinDate && x.DepartDateTime == Constants.MinDate).FirstOrDefault();
                    //If no lines record, get the current line sorted by sequence thats not departed yet
                    if (firstALline == null)
                    {
                        firstALline = alLines.OrderBy(x => x.Sequence).Where(x => x.DepartDateTime == Constants.MinDate).FirstOrDefault();
                    }

                    if (firstALline == null)
                    {
                        // Every line has departed, so fall back to the last line by sequence.
                        firstALline = alLines.OrderBy(x => x.Sequence).Last();
                    }
                    CurrentActivityLineLogisticsLine = firstALline;
                    // The current line is set before the list is replaced, so the list arrives
                    // with the current line already chosen.
                    ActivityLineLogisticsLineList.ReplaceRange(alLines);
                    return;
                }
                // With no lines, only an alert is shown, and both the list and the current line
                // keep their earlier values.
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActivityNoLinesErrorMsg"), AppHelper.getCurLngLbl("Ok"));
            }
            catch (Exception ex)
            {
                // Errors are logged here and not rethrown, so the toast in
                // reloadActivityDataAfterAction is not reached for failures inside this method.
                LogHelper.Exception(ex);
            }
        }
    }
}
