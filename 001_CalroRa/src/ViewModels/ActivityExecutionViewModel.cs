/*
 * Loads and exposes everything needed to carry out one activity: the activity record, its
 * logistics-line stops, the actions the active worker may take next, handling units and tasks, all
 * fetched through App.AXLEService. LoadActivityData starts the three Execute methods and two
 * service fetches together. After all of them finish, it reads handling units from App.Database to
 * fetch logistics tables, and walks the loaded stops to fetch logistics lines.
 * reloadActivityDataAfterAction refreshes only the activity and its stops. ArriveActivityLineCache
 * and DepartCompleteActivityLineCache stamp UTC times into the local database rows for a stop.
 */
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using CalroRa.Models.Wrappers;
using CalroRa.Utils;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    public class ActivityExecutionViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing field for Activity. ExecuteLoadActivityCommand replaces it only when the service
        /// returns a record.
        /// </summary>
        private SYTATIAActivity activity;
        /// <summary>
        /// Cleared by LoadActivityDataCommand once loading ends. LoadActivityData catches its own
        /// errors, so this is cleared even after a failed load.
        /// </summary>
        private bool _refreshLoadActivityData;
        /// <summary>
        /// Holds the stop chosen by ExecuteLoadActivityLineLogisticsLineCommand. It keeps its
        /// previous value when the service returns no lines.
        /// </summary>
        private SYTATIAActivityLineLogisticsLine currentActivityLineLogisticsLine;

        /// <summary>
        /// Replaced in a single ReplaceRange only when the service returns at least one line, so an
        /// empty result leaves the previous stops in place.
        /// </summary>
        public ObservableRangeCollection<SYTATIAActivityLineLogisticsLine> ActivityLineLogisticsLineList { get; }
        public ObservableRangeCollection<SYTATIAActivityAction> ActivityActions { get; }

        /// <summary>
        /// Replaced only when the loaded activity has non-empty CollectionData; otherwise the
        /// earlier list stays.
        /// </summary>
        public List<SYTATIAActivityCollectionDTO> ActivityCollectionList { get; set; }

        /// <summary>
        /// The collections are created before Activity is assigned, so bindings never see them as
        /// null.
        /// </summary>
        public ActivityExecutionViewModel(SYTATIAActivity activity)
        {
            ActivityLineLogisticsLineList = new ObservableRangeCollection<SYTATIAActivityLineLogisticsLine>();
            ActivityActions = new ObservableRangeCollection<SYTATIAActivityAction>();
            ActivityCollectionList = new List<SYTATIAActivityCollectionDTO>();
            Activity = activity;
            // A null activity throws here, because ActivityID is read from it.
            Title = Activity.ActivityID;
        }

        public SYTATIAActivity Activity
        {
            get { return activity; }
            set { SetProperty(ref activity, value); }
        }
        public bool RefreshLoadActivityData
        {
            get
            {
                return _refreshLoadActivityData;
            }
            set { SetProperty(ref _refreshLoadActivityData, value); }
        }
        public SYTATIAActivityLineLogisticsLine CurrentActivityLineLogisticsLine
        {
            get { return currentActivityLineLogisticsLine; }
            set { SetProperty(ref currentActivityLineLogisticsLine, value); }
        }

        #region Load Activity Data

        Command loadActivityDataCommand;
        public Command LoadActivityDataCommand
        {
            get
            {
                // Created lazily on first access, and the same Command instance is returned
                // afterwards.
                return loadActivityDataCommand ?? (loadActivityDataCommand = new Command(async () =>
                {
                    await LoadActivityData();
                    RefreshLoadActivityData = false;
                }
                ));
            }
        }

        /// <summary>
        /// Loading all data need for Acitivity
        /// </summary>
        public async Task LoadActivityData()
        {
            try
            {
                // All five tasks are started before any is awaited, so they run concurrently. The
                // three Execute methods catch and log their own errors, so only the two direct
                // service calls can fault the WhenAll below.
                Task actiCmd = ExecuteLoadActivityCommand();
                Task lineLogiCmd = ExecuteLoadActivityLineLogisticsLineCommand();
                Task nextActiCmd = ExecuteLoadNextActionsForActivityCommand();
                // The result of this task is never read. Handling units are queried from
                // App.Database once the call has completed.
                Task<List<SYTATIAActivityHandlingUnit>> actiHandlingUnits = App.AXLEService.GetSYTATIAActivityHandlingUnits(Activity.ActivityRecId, 0, false);
                Task<List<SYTATIATask>> tasks = App.AXLEService.GetSYTATIAActivityTasks(Activity.ActivityID);

                // If any awaited task faults, the exception reaches the catch below and the
                // logistics table and line fetches are skipped.
                await Task.WhenAll(actiCmd, lineLogiCmd, nextActiCmd, actiHandlingUnits, tasks);

                #region Get the logistics tables

                // Collects distinct, non-blank order ids. For example, handling units with orders
                // A, A, B and a blank one give A and B, so two table requests follow.
                List<string> logisticsOrderIds = (from x in App.Database.GetData<SYTATIAActivityHandlingUnit>()
                                                  where !string.IsNullOrWhiteSpace(x.LogisticsOrderId)
                                                  select x.LogisticsOrderId).Distinct().ToList();

                // The table is emptied before the requests, which then run one after another, not
                // concurrently.
                App.Database.ResetTable<SYTATIALogisticsTable>();

                foreach (string logOrderId in logisticsOrderIds)
                {
                    await App.AXLEService.GetSYTATIALogisticsTable(logOrderId);
                }
                #endregion

                #region Get the logistics Line

                App.Database.ResetTable<SYTATIALogisticsLine>();
                #region Fix for OutputContainer OrderHeader with two lines
                // ActivityLineLogisticsLineList was filled by lineLogiCmd, which finished in the
                // WhenAll above. Only stops whose grouped list has more than one entry trigger
                // logistics line requests here. For example, a stop grouping three lines causes
                // three calls, while a stop grouping one line causes none.
                foreach (SYTATIAActivityLineLogisticsLine e in ActivityLineLogisticsLineList)
                {
                    if (e.SYTATIAActivityLineLogisticsLineGrouped.Count > 1)
                    {
                        foreach (SYTATIAActivityLineLogisticsLine lineGrouped in e.SYTATIAActivityLineLogisticsLineGrouped)
                        {
                            await App.AXLEService.GetSYTATIALogisticsLine(lineGrouped.LogisticsLineRecId);
                        }
                    }
                }

                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingActDataErrorMsg") + ": " + LogHelper.GetExceptionMessage(ex.Message), 2);
            }
        }

        /// <summary>
        /// A lighter refresh that skips next actions, handling units, tasks and the logistics
        /// tables and lines.
        /// </summary>
        public async Task reloadActivityDataAfterAction()
        {
            try
            {
                Task actiCmd = ExecuteLoadActivityCommand();
                Task lineLogiCmd = ExecuteLoadActivityLineLogisticsLineCommand();
                await Task.WhenAll(actiCmd, lineLogiCmd);
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
                await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingActDataErrorMsg") + ": " + LogHelper.GetExceptionMessage(ex.Message), 2);
            }
        }

        #endregion

        #region Load Activity Data
        Command loadActivityCommand;
        public Command LoadActivityCommand
        {
            get
            {
                return loadActivityCommand ??
                    (loadActivityCommand = new Command(async () =>
                    {
                        await ExecuteLoadActivityCommand();
                    }));
            }
        }

        /// <summary>
        /// Execute Load Activity Data
        /// </summary>
        public async Task ExecuteLoadActivityCommand()
        {
            try
            {
                // A null result leaves Activity and ActivityCollectionList unchanged.
                var act = await App.AXLEService.GetSYTATIAActivity(Activity.ActivityRecId, true);
                if (act != null)
                {
                    Activity = act;
                    if (!string.IsNullOrEmpty(act.CollectionData))
                    {
                        JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                        {
                            ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                        };
                        // The collection JSON is parsed with the custom contract resolver, and its
                        // CollectionData list becomes ActivityCollectionList.
                        var collData = JsonConvert.DeserializeObject<SYTATIAActivityCollectionJson>(act.CollectionData, jsonSetting);
                        ActivityCollectionList = collData.CollectionData;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so callers such as LoadActivityData see no exception and
                // show no toast for them.
                LogHelper.Exception(ex);
            }
        }
        #endregion

        #region Load Logistics Line Data

        Command loadActivityLineLogisticsLineCommand;
        public Command LoadActivityLineLogsisticsLineCommand
        {
            get
            {
                return loadActivityLineLogisticsLineCommand ??
                    (loadActivityLineLogisticsLineCommand = new Command(async () =>
                    {
                        await ExecuteLoadActivityLineLogisticsLineCommand();
                    }));
            }
        }

        /// <summary>
        /// Execute Load ActivityLineLogisticsLine Data
        /// </summary>
        public async Task ExecuteLoadActivityLineLogisticsLineCommand()
        {
            try
            {

                // A null result would throw on the foreach below; it is caught and logged, leaving
                // the current stops unchanged.
                var activityLineLogisticsLines = await App.AXLEService.GetSYTATIAActivityLineLogisticsLines(Activity.ActivityRecId);
                foreach (SYTATIAActivityLineLogisticsLine a in activityLineLogisticsLines)
                {
                    // Only the entries of each stop's grouped list get CollectionDataList filled
                    // from their own CollectionData JSON.
                    foreach (SYTATIAActivityLineLogisticsLine e in a.SYTATIAActivityLineLogisticsLineGrouped)
                    {
                        if (!string.IsNullOrEmpty(e.CollectionData))
                        {
                            JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                            {
                                ContractResolver = new SubstituteNullWithWhiteSpaceContractResolver()
                            };
                            var collData = JsonConvert.DeserializeObject<SYTATIAActivityCollectionJson>(e.CollectionData, jsonSetting);
                            e.CollectionDataList = collData.CollectionData;
                        }
                    }
                }

                if (activityLineLogisticsLines.Count > 0)
                {
                    // The current stop is the first stop by Sequence that has an arrival but no
                    // departure. Failing that, it is the first stop not yet departed. If every
                    // stop has departed, it is the last stop by Sequence. For example, with stops
                    // 1 and 2 departed, stop 3 arrived and stop 4 untouched, stop 3 is chosen.
                    var active = activityLineLogisticsLines.OrderBy(x => x.Sequence)
                                                           .Where(x => x.ArrivalDateTime != Constants.MinDate && x.DepartDateTime == Constants.MinDate)
                                                           .FirstOrDefault();
                    if (active == null)
                    {
                        active = activityLineLogisticsLines.OrderBy(x => x.Sequence)
                                                           .Where(x => x.DepartDateTime == Constants.MinDate)
                                                           .FirstOrDefault();
                    }
                    if (active == null)
                    {
                        // Last cannot fail here, because the enclosing branch requires at least
                        // one line.
                        active = activityLineLogisticsLines.OrderBy(x => x.Sequence).Last();
                    }
                    // The current stop is set before the list is replaced, so bindings on the list
                    // already see the new selection.
                    CurrentActivityLineLogisticsLine = active;
                    ActivityLineLogisticsLineList.ReplaceRange(activityLineLogisticsLines);
                }
                else
                {
                    // With no lines, the user gets an alert, and both the list and the current
                    // stop keep their previous values.
                    await Application.Current.MainPage.DisplayAlert(AppHelper.getCurLngLbl("Alert"), AppHelper.getCurLngLbl("ActivityNoLinesErrorMsg"), AppHelper.getCurLngLbl("Ok"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
        }
        #endregion

        #region Load Next Actions for Activity

        Command loadNextActionsForActivityCommand;
        public Command LoadNextActionsForActivityCommand
        {
            get
            {
                return loadNextActionsForActivityCommand ??
                    (loadNextActionsForActivityCommand = new Command(async () =>
                    {
                        await ExecuteLoadNextActionsForActivityCommand();
                    }));
            }
        }

        public async Task ExecuteLoadNextActionsForActivityCommand()
        {
            try
            {
                // Identifies the activity, the active worker and the app version, so the service
                // can decide which actions are allowed next.
                ValidActionsForActivityDTO vlaStates = new ValidActionsForActivityDTO();
                vlaStates.SYTATIAActivityTableRefRecId = Activity.ActivityRecId;
                vlaStates.HcmWorkerRecId = Settings.ActiveWorkerId;
                var version = AppInfo.VersionString;
                var versionArr = version.Split('.');
                // This needs at least three dot-separated numeric parts, or it throws and is
                // logged below, leaving ActivityActions unchanged. For example, "1.4.12" gives 1,
                // 4, 12, and SYTATIAVersion becomes 1412 by dropping the dots.
                vlaStates.SYTATIAMajorVersion = Convert.ToInt32(versionArr[0]);
                vlaStates.SYTATIAMinorVersion = Convert.ToInt32(versionArr[1]);
                vlaStates.SYTATIABuildVersion = Convert.ToInt32(versionArr[2]);
                vlaStates.SYTATIAVersion = Convert.ToInt32(version.Replace(".", ""));
                // The request DTO is sent as a JSON string, and the response's AvailableActionIds
                // lists the permitted action RecIds.
                ValidActionsForActivityDTO validActivityActions = await App.AXLEService.GetNextActionIdsForActivity(JsonConvert.SerializeObject(vlaStates));

                if (validActivityActions.AvailableActionIds.Count > 0)
                {
                    // Fetches every defined action and keeps those whose SYTATIAActionRecId
                    // appears in the permitted ids. For example, permitted ids 5 and 9 keep only
                    // those two actions.
                    var activityActions = (await App.AXLEService.GetActivityActions()).Where(x => validActivityActions.AvailableActionIds.Contains(x.SYTATIAActionRecId)).ToList();
                    // One Reset event replaces the previous actions; the page redraws its buttons
                    // only on Reset.
                    ActivityActions.ReplaceRange(activityActions);
                }
                else
                {

                    // When nothing is permitted, a toast is shown and ActivityActions keeps its
                    // previous contents.
                    await ToastHelper.Error(AppHelper.getCurLngLbl("ActivityNoValidActionsErrorMsg"), 2);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
        }

        #endregion

        #region LocalCacheDatabaseHelper

        /// <summary>
        /// Marks every cached row that GetSYTATIAActivityLineLogisticsLineCache returns for the
        /// stop as departed and complete, using one shared UTC timestamp. Only database rows are
        /// written; the view model's lists and CurrentActivityLineLogisticsLine are not touched
        /// here.
        /// </summary>
        public void DepartCompleteActivityLineCache(SYTATIAActivityLineLogisticsLine currentLine)
        {
            var dblines = SYTATIAActivityLineLogisticsLine.GetSYTATIAActivityLineLogisticsLineCache(currentLine);
            var dateTimeNow = DateTime.UtcNow;

            foreach (SYTATIAActivityLineLogisticsLine e in dblines)
            {
                e.DepartDateTime = dateTimeNow;
                // Completion is stored as the string "Yes", not as a boolean.
                e.Complete = "Yes";
                App.Database.Update(e);
            }
        }

        /// <summary>
        /// Stamps one shared UTC arrival time on each cached row for the stop. DepartDateTime and
        /// Complete are left unchanged, so the stop remains arrived-but-not-departed.
        /// </summary>
        public void ArriveActivityLineCache(SYTATIAActivityLineLogisticsLine currentLine)
        {
            var dblines = SYTATIAActivityLineLogisticsLine.GetSYTATIAActivityLineLogisticsLineCache(currentLine);
            var dateTimeNow = DateTime.UtcNow;
            foreach (SYTATIAActivityLineLogisticsLine e in dblines)
            {
                e.ArrivalDateTime = dateTimeNow;
                App.Database.Update(e);
            }
        }
        #endregion
    }
}
