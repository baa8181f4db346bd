/*
 * Backs the blind unload page and its results popup with one shared state. The page calls
 * pullHandlingUnitTypes to fill the type picker and ExecuteLoadNextActionsForActivityCommand to
 * decide whether the End button shows. Each scanned licence plate's service result is then passed
 * to addBlindUnloadResult, which puts it in the success or failure list and recomputes the counts
 * the popup shows. OnReturnedFromPopup raises ReturnedFromPopup once the popup closes, and every
 * label is read from the current language through setLabels, which the constructor calls.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Blind unload of licence plates into Activity: the handling unit types to pick from, the End
    /// action of the activity and the tally of unloads. One instance serves the page and its
    /// results popup.
    /// </summary>
    public class BlindUnloadViewModel : BaseViewModel
    {
        SYTATIAActivity activity;
        public SYTATIAActivity Activity { get { return activity; } set { SetProperty(ref activity, value, "Activity"); } }
        /// <summary>
        /// Plain property: unlike the others it raises no change notification, so a binding does
        /// not see later assignments.
        /// </summary>
        public SYTATIAObjectTypeDTO ObjectType { get; set; }
        SYTATIAObjectTypeDTO handlingUnitObjectType;
        /// <summary>
        /// Set by pullHandlingUnitTypes to the kept or first type, and it stays null until a
        /// non-empty list has loaded.
        /// </summary>
        public SYTATIAObjectTypeDTO HandlingUnitObjectType { get { return handlingUnitObjectType; } set { SetProperty(ref handlingUnitObjectType, value, "HandlingUnitObjectType"); } }

        /// <summary>
        /// Created once in the constructor and only refilled afterwards, so bindings to it stay
        /// valid; pullHandlingUnitTypes replaces its contents.
        /// </summary>
        public ObservableRangeCollection<SYTATIAObjectTypeDTO> HandlingUnitTypes { get; }
        /// <summary>
        /// The page reacts only to Add events of this list, so it is always filled with AddRange.
        /// </summary>
        public ObservableRangeCollection<SYTATIAActivityAction> ActivityActions { get; }
        /// <summary>
        /// In this class only addBlindUnloadResult adds to these lists and nothing removes from
        /// them, so they grow for the life of the view model.
        /// </summary>
        public ObservableRangeCollection<BlindUnloadResultDTO> BlindUnloadSuccessList { get; }
        public ObservableRangeCollection<BlindUnloadResultDTO> BlindUnloadFailList { get; }

        /// <summary>
        /// The counts and their Show flags are written only by addBlindUnloadResult, from the list
        /// sizes.
        /// </summary>
        int successCount;
        public int SuccessCount { get { return successCount; } set { SetProperty(ref successCount, value, "SuccessCount"); } }
        int failCount;
        public int FailCount { get { return failCount; } set { SetProperty(ref failCount, value, "FailCount"); } }
        bool showSuccessCount;
        public bool ShowSuccessCount { get { return showSuccessCount; } set { SetProperty(ref showSuccessCount, value, "ShowSuccessCount"); } }
        bool showFailCount;
        public bool ShowFailCount { get { return showFailCount; } set { SetProperty(ref showFailCount, value, "ShowFailCount"); } }
        /// <summary>
        /// Set by ExecuteLoadNextActionsForActivityCommand to whether any End action is available.
        /// </summary>
        bool showEndButton;
        public bool ShowEndButton { get { return showEndButton; } set { SetProperty(ref showEndButton, value, "ShowEndButton"); } }

        string resultsTitleLbl;
        public string ResultsTitleLbl { get { return resultsTitleLbl; } set { SetProperty(ref resultsTitleLbl, value, "ResultsTitleLbl"); } }
        string activityLbl;
        public string ActivityLbl { get { return activityLbl; } set { SetProperty(ref activityLbl, value, "ActivityLbl"); } }
        string loTypeLbl;
        public string LOTypeLbl { get { return loTypeLbl; } set { SetProperty(ref loTypeLbl, value, "LOTypeLbl"); } }
        string scanLPNLbl;
        public string ScanLPNLbl { get { return scanLPNLbl; } set { SetProperty(ref scanLPNLbl, value, "ScanLPNLbl"); } }
        string handlingUnitTypeLbl;
        public string HandlingUnitTypeLbl { get { return handlingUnitTypeLbl; } set { SetProperty(ref handlingUnitTypeLbl, value, "HandlingUnitTypeLbl"); } }
        string selectHUTypeLbl;
        public string SelectHUTypeLbl { get { return selectHUTypeLbl; } set { SetProperty(ref selectHUTypeLbl, value, "SelectHUTypeLbl"); } }
        string successfulCountLbl;
        public string SuccessfulCountLbl { get { return successfulCountLbl; } set { SetProperty(ref successfulCountLbl, value, "SuccessfulCountLbl"); } }
        string failCountLbl;
        public string FailCountLbl { get { return failCountLbl; } set { SetProperty(ref failCountLbl, value, "FailCountLbl"); } }
        string okLbl;
        public string OkLbl { get { return okLbl; } set { SetProperty(ref okLbl, value, "OkLbl"); } }
        string cancelLbl;
        public string CancelLbl { get { return cancelLbl; } set { SetProperty(ref cancelLbl, value, "CancelLbl"); } }

        /// <summary>
        /// Raised when the results popup closes, so the page can resume scanning.
        /// </summary>
        public event EventHandler ReturnedFromPopup;

        /// <summary>
        /// The lists are created before setLabels, so none is null when the page binds.
        /// </summary>
        public BlindUnloadViewModel()
        {
            HandlingUnitTypes = new ObservableRangeCollection<SYTATIAObjectTypeDTO>();
            ActivityActions = new ObservableRangeCollection<SYTATIAActivityAction>();
            BlindUnloadSuccessList = new ObservableRangeCollection<BlindUnloadResultDTO>();
            BlindUnloadFailList = new ObservableRangeCollection<BlindUnloadResultDTO>();
            setLabels();
        }

        public void OnReturnedFromPopup(EventArgs e)
        {
            // The null check lets the popup close without error when nothing has subscribed.
            ReturnedFromPopup?.Invoke(this, e);
        }

        /// <summary>
        /// The service has already set Success and ErrorMsg on the result.
        /// </summary>
        public void addBlindUnloadResult(BlindUnloadResultDTO blindUnloadResult)
        {
            if (blindUnloadResult.Success)
            {
                BlindUnloadSuccessList.Add(blindUnloadResult);
            }
            else
            {
                BlindUnloadFailList.Add(blindUnloadResult);
            }
            // The counts are read back from the lists rather than incremented, so they always
            // equal the list sizes: two successes and one failure give SuccessCount 2 and
            // FailCount 1, and both counts show.
            SuccessCount = BlindUnloadSuccessList.Count;
            FailCount = BlindUnloadFailList.Count;
            ShowSuccessCount = SuccessCount > 0;
            ShowFailCount = FailCount > 0;
        }

        public async Task pullHandlingUnitTypes()
        {
            try
            {
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
                var objectTypes = await App.AXLEService.GetHandlingUnitObjectTypeData();
                // Null means the service call failed. The list keeps its previous entries.
                if (objectTypes == null)
                {
                    UserDialogs.Instance.HideLoading();
                    await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingHUTypesErrorMsg"));
                    return;
                }
                // An empty list changes nothing, so the previous types and selection remain.
                if (objectTypes.Count > 0)
                {
                    // The service needs a handling unit type for every unload, so the user's pick
                    // is kept across reloads and the first type is preselected otherwise. The pick is
                    // read first: replacing the list resets the picker, which clears it.
                    var picked = HandlingUnitObjectType?.LogisticsTypeRecId;
                    HandlingUnitTypes.ReplaceRange(objectTypes);
                    // Example: if type 7 was picked and the new list still holds it, it is picked
                    // again; if not, the first entry is picked.
                    HandlingUnitObjectType = HandlingUnitTypes.FirstOrDefault(x => x.LogisticsTypeRecId == picked) ?? HandlingUnitTypes.First();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the finally block hides the loading dialog on every
                // path, including the early return above.
                LogHelper.Exception(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Loads the End actions that are valid for Activity now. The End button shows only when
        /// one is found.
        /// </summary>
        public async Task ExecuteLoadNextActionsForActivityCommand()
        {
            try
            {
                var actInput = new ValidActionsForActivityDTO
                {
                    SYTATIAActivityTableRefRecId = Activity.ActivityRecId,
                    HcmWorkerRecId = Settings.ActiveWorkerId,
                };

                // The app version is sent in parts and as one number: 1.2.3 gives major 1, minor
                // 2, build 3 and 123. A version with fewer than three parts or a non-numeric part
                // throws here and is logged by the catch below.
                var version = AppInfo.VersionString;
                var versionArr = version.Split('.');

                actInput.SYTATIAMajorVersion = Convert.ToInt32(versionArr[0]);
                actInput.SYTATIAMinorVersion = Convert.ToInt32(versionArr[1]);
                actInput.SYTATIABuildVersion = Convert.ToInt32(versionArr[2]);
                actInput.SYTATIAVersion = Convert.ToInt32(version.Replace(".", ""));

                var data = await App.AXLEService.GetNextActionIdsForActivity(JsonConvert.SerializeObject(actInput));
                // The End actions are narrowed to those whose ids the server listed as available
                // for this activity and worker.
                var actions = (await App.AXLEService.GetSingleAction("End")).Where(x => data.AvailableActionIds.Contains(x.SYTATIAActionRecId)).ToList();

                // Cleared first so a reload never doubles the list; AddRange with the Add action
                // then raises an Add event for the new actions.
                ActivityActions.Clear();
                if (actions.Count > 0)
                {
                    ActivityActions.AddRange(actions, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                }
                ShowEndButton = actions.Count > 0;
            }
            catch (Exception ex)
            {
                // On any exception above, the clearing step is not reached, so ActivityActions and
                // ShowEndButton keep their earlier values.
                LogHelper.Exception(ex, false);
            }
        }

        /// <summary>
        /// Reads each label from the current language, and calling it again refreshes all of them,
        /// Title included.
        /// </summary>
        public void setLabels()
        {
            this.Title = AppHelper.getCurLngLbl("BlindUnload");
            this.ActivityLbl = AppHelper.getCurLngLbl("Activity");
            this.LOTypeLbl = AppHelper.getCurLngLbl("LOType");
            this.ScanLPNLbl = AppHelper.getCurLngLbl("ScanLPN");
            this.HandlingUnitTypeLbl = AppHelper.getCurLngLbl("HandlingUnitType");
            this.SelectHUTypeLbl = AppHelper.getCurLngLbl("SelectHUType");
            this.SuccessfulCountLbl = AppHelper.getCurLngLbl("SuccessfulUnloads");
            this.FailCountLbl = AppHelper.getCurLngLbl("FailedUnloads");
            this.OkLbl = AppHelper.getCurLngLbl("Ok");
            this.CancelLbl = AppHelper.getCurLngLbl("Cancel");
        }
    }
}
