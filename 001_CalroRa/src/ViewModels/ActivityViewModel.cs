/*
 * Loads the worker's activities from App.AXLEService according to App.Mode ("Driver" or "Dock")
 * and keeps two lists: ActivityListOriginal holds the last full result, and ActivityList is the
 * bound view. LoadActivitiesCommand fetches the data and refills both lists. Setting SearchText
 * runs SearchCommand, which rebuilds ActivityList from the original by matching words against
 * ActivityID. FilterActivites and ShowAllActivites toggle a driver-mode flag, show a loading
 * dialog and reload, and the load's finally block hides that dialog. IsBusy keeps loads from
 * overlapping and also turns search off while a load runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Xamarin.Forms;

namespace CalroRa.ViewModels
{
    public class ActivityViewModel : BaseViewModel
    {
        public ObservableRangeCollection<SYTATIAActivity> ActivityList { get; }
        private List<SYTATIAActivity> ActivityListOriginal { get; }
        /// <summary>
        /// Starts true; it is passed to the query only in Driver mode, along with
        /// ShowAllDriverActivities.
        /// </summary>
        public bool HideUnavailableActivities { get; set; } = true;
        public bool ShowAllDriverActivities { get; set; }
        bool showList;
        public bool ShowList { get { return showList; } set { SetProperty(ref showList, value, "ShowList"); } }

        bool showNoDataLabel;
        public bool ShowNoDataLabel { get { return showNoDataLabel; } set { SetProperty(ref showNoDataLabel, value, "ShowNoDataLabel"); } }

        private string _authenticatedUser;
        public string AuthenticatedUser { get { return _authenticatedUser; } set { SetProperty(ref _authenticatedUser, value, "AuthenticatedUser"); } }

        string filterActivitiesLbl;
        public string FilterActivitiesLbl { get { return filterActivitiesLbl; } set { SetProperty(ref filterActivitiesLbl, value, "FilterActivitiesLbl"); } }

        string noActivitiesLbl;
        public string NoActivitiesLbl { get { return noActivitiesLbl; } set { SetProperty(ref noActivitiesLbl, value, "NoActivitiesLbl"); } }

        string tapToRefreshLbl;
        public string TapToRefreshLbl { get { return tapToRefreshLbl; } set { SetProperty(ref tapToRefreshLbl, value, "TapToRefreshLbl"); } }

        public void FilterActivites()
        {
            // The flag is toggled before the message and the reload, so both use the new value;
            // Execute(null) leaves the list visible while it reloads.
            this.HideUnavailableActivities = !this.HideUnavailableActivities;
            UserDialogs.Instance.ShowLoading(this.HideUnavailableActivities ? AppHelper.getCurLngLbl("FilterUnavblActMsg") : AppHelper.getCurLngLbl("RemoveUnavblActMsg"));
            LoadActivitiesCommand.Execute(null);
        }

        public void ShowAllActivites()
        {
            this.ShowAllDriverActivities = !this.ShowAllDriverActivities;
            UserDialogs.Instance.ShowLoading(this.ShowAllDriverActivities ? AppHelper.getCurLngLbl("ShowAllActMsg") : AppHelper.getCurLngLbl("ShowTodayActMsg"));
            LoadActivitiesCommand.Execute(null);
        }


        /// <summary>
        /// Starts empty, so a search with no text shows the whole list.
        /// </summary>
        private string _searchText = "";
        public string SearchText
        {
            get => _searchText;
            set
            {
                SetProperty(ref _searchText, value, "SearchText");
                // CanExecute is false while busy or while ActivityListOriginal is empty, so text
                // typed then does not change the list.
                if (SearchCommand.CanExecute(null))
                {
                    SearchCommand.Execute(null);
                }

            }
        }

        public ActivityViewModel()
        {
            ActivityList = new ObservableRangeCollection<SYTATIAActivity>();
            ActivityListOriginal = new List<SYTATIAActivity>();
            setLabels();
        }

        public void setLabels()
        {
            // In any other mode Title keeps its previous value.
            if (App.Mode == "Driver")
            {
                this.Title = AppHelper.getCurLngLbl("Driver");
            }
            else if (App.Mode == "Dock")
            {
                this.Title = AppHelper.getCurLngLbl("Dock");
            }
            this.FilterActivitiesLbl = AppHelper.getCurLngLbl("FilterActivities");
            this.NoActivitiesLbl = AppHelper.getCurLngLbl("NoActivitiesWrkMsg");
            this.TapToRefreshLbl = AppHelper.getCurLngLbl("TapToRefresh");
        }

        Command loadActivitiesCommand;
        /// <summary>
        /// The parameter is read as a bool through ToString, so "True" hides the list during the
        /// load; null or unparsable input gives false, because TryParse writes false on failure.
        /// </summary>
        public Command LoadActivitiesCommand => loadActivitiesCommand ??
                                                (loadActivitiesCommand = new Command(async parm =>
                                                {
                                                    bool hideList = false;
                                                    if (parm != null)
                                                    {
                                                        bool.TryParse(parm.ToString(), out hideList);
                                                    }
                                                    await ExecuteLoadActivitesCommand(hideList);
                                                }));

        public async Task ExecuteLoadActivitesCommand(bool hideList)
        {

            // A second call made during a load is dropped, not queued.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                ShowNoDataLabel = false;
                if (hideList)
                {
                    ShowList = false;
                }
                UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

                List<SYTATIAActivity> activities = null;

                // In any other mode activities stays null and is handled like a failed fetch.
                if (App.Mode == "Driver")
                {
                    activities = await App.AXLEService.GetSYTATIAActivities(this.HideUnavailableActivities, this.ShowAllDriverActivities, Settings.ActiveWorkerId);
                }
                else if (App.Mode == "Dock")
                {
                    activities = await App.AXLEService.GetSYTATIADockModeActivities(Settings.ActiveWorkerFacility);
                }


                // Cleared before the null check, so after a failure ActivityList still shows the
                // old items but search stays off until a load succeeds.
                ActivityListOriginal.Clear();

                if (activities == null)
                {
                    // The loading dialog is hidden before the error toast is awaited; finally
                    // calls HideLoading again.
                    UserDialogs.Instance.HideLoading();
                    ShowNoDataLabel = true;
                    await ToastHelper.Error(AppHelper.getCurLngLbl("LoadingActivitiesErrorMsg"));
                    return;
                }

                // SearchText is not reapplied, so after a reload ActivityList shows the full
                // result. With 3 items, ShowNoDataLabel is false and ShowList is true; with 0
                // items it is the reverse.
                ActivityListOriginal.AddRange(activities);
                ActivityList.ReplaceRange(activities);
                ShowNoDataLabel = !ActivityList.Any();
                ShowList = ActivityList.Any();
            }
            catch (Exception ex)
            {
                // After an exception the no-data label stays hidden and the error is only logged.
                ShowNoDataLabel = false;
                LogHelper.Exception(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
                // Reset in finally so that a failed load does not block later loads.
                IsBusy = false;
            }
        }


        Command searchCommand;
        public Command SearchCommand => searchCommand ?? (searchCommand = new Command(DoSearchCommand, () =>
        {
            return IsNotBusy && ActivityListOriginal.Count > 0;
        }));

        void DoSearchCommand()
        {
            List<SYTATIAActivity> filtered = new List<SYTATIAActivity>();

            if (string.IsNullOrWhiteSpace(SearchText))
            {
                filtered.AddRange(ActivityListOriginal);
            }
            else
            {
                // Splits on single spaces, then lowercases and strips apostrophes; "ab 12" gives
                // ["ab","12"]. A double space yields an empty word, which every ActivityID
                // contains.
                var searchStrings = SearchText.Split(' ').Select(x => x.ToLower().Replace("'", "")).ToArray();

                // Each word must appear somewhere in the ActivityID. For "AB-1234", "ab 12"
                // matches and "ab 99" does not.
                var search = ActivityListOriginal.Where(b => searchStrings.All(word => b.ActivityID.ToLower().Replace("'", "").Contains(word)));
                if (search.Any())
                {
                    filtered.AddRange(search);
                }
            }

            // When nothing matches, the list is left empty.
            ActivityList.Clear();
            if (filtered.Count > 0)
            {
                ActivityList.ReplaceRange(filtered);
            }
        }

    }
}
