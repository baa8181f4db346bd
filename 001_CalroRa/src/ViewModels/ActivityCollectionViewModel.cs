/*
 * Lets the user edit collection data that belongs either to an activity header or to one logistics
 * line, then validates it and queues only the changed items for upload. Each constructor snapshots
 * every item's original value with SetOrigDataValue, which DataChanged later compares against and
 * ResetDataValue goes back to. DisplayErrors reads the error list that ValidateData builds, so
 * ValidateData must run first; PublishCollectionData is the step taken when validation passes.
 */
using CalroRa.Enums;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace CalroRa.ViewModels
{
    class ActivityCollectionViewModel : BaseViewModel
    {
        private SYTATIAActivity activity;
        public SYTATIAActivity Activity
        {
            get { return activity; }
            set { SetProperty(ref activity, value); }
        }
        /// <summary>
        /// True for the activity-header constructor, false for the line-list one;
        /// PublishCollectionData uses it to pick which reference id to fill.
        /// </summary>
        private bool headerLevel;
        /// <summary>
        /// Set only by the line-list constructor, and only its first element is ever read.
        /// </summary>
        private List<SYTATIAActivityLineLogisticsLine> ActivityLineList;
        public List<SYTATIAActivityCollectionDTO> ActivityCollectionList { get; }

        /// <summary>
        /// Rebuilt from scratch on each ValidateData call, so it holds only the latest run's
        /// messages.
        /// </summary>
        private List<string> errors;

        private string okLbl;
        public string OkLbl
        {
            get { return okLbl; }
            set
            {
                SetProperty(ref okLbl, value);
            }
        }

        private string cancelLbl;
        public string CancelLbl
        {
            get { return cancelLbl; }
            set
            {
                SetProperty(ref cancelLbl, value);
            }
        }

        /// <summary>
        /// Activity must not be null, since Title reads its ActivityID; an ID of A1 gives "A1 "
        /// followed by the collection-data label.
        /// </summary>
        public ActivityCollectionViewModel(SYTATIAActivity activity, List<SYTATIAActivityCollectionDTO> collectionList)
        {
            Activity = activity;
            ActivityCollectionList = collectionList;
            headerLevel = true;

            foreach (SYTATIAActivityCollectionDTO collectionData in ActivityCollectionList)
            {
                collectionData.SetOrigDataValue();
            }
            setLabels();

            Title = Activity.ActivityID + " " + AppHelper.getCurLngLbl("CollectionData");
        }

        /// <summary>
        /// The list needs at least one element, because both the collection items and the stop
        /// number come from element 0; a Sequence of 3 gives the stop label, 3, then the
        /// collection-data label.
        /// </summary>
        public ActivityCollectionViewModel(List<SYTATIAActivityLineLogisticsLine> activityLineList)
        {
            ActivityLineList = activityLineList;
            ActivityCollectionList = activityLineList[0].CollectionDataList;
            headerLevel = false;
            foreach (SYTATIAActivityCollectionDTO collectionData in ActivityCollectionList)
            {
                collectionData.SetOrigDataValue();
            }
            setLabels();
            Title = string.Format("{0} {1} {2}", AppHelper.getCurLngLbl("Stop"), ActivityLineList[0].Sequence, AppHelper.getCurLngLbl("CollectionData"));
        }

        public void setLabels()
        {
            OkLbl = AppHelper.getCurLngLbl("Ok");
            CancelLbl = AppHelper.getCurLngLbl("Cancel");
        }

        /// <summary>
        /// Runs the resets on a thread-pool task; awaiting returns once every item has been reset.
        /// </summary>
        public async Task ResetListData()
        {
            await Task.Run(() =>
            {
                foreach (SYTATIAActivityCollectionDTO collectionData in ActivityCollectionList)
                {
                    collectionData.ResetDataValue();
                }
            });
        }

        /// <summary>
        /// Checks every item instead of stopping at the first failure, so all messages are
        /// gathered; an empty list counts as valid.
        /// </summary>
        public bool ValidateData()
        {
            bool valid = true;
            errors = new List<string>();
            foreach (SYTATIAActivityCollectionDTO collectionData in ActivityCollectionList)
            {
                if (!collectionData.Validate())
                {
                    valid = false;
                    errors.Add(collectionData.ErrorMsg);
                }
            }
            return valid;
        }

        /// <summary>
        /// When no item reports a change, nothing is saved, queued or shown.
        /// </summary>
        public async Task PublishCollectionData()
        {
            List<SYTATIAActivityCollectionDTO> changedCollectionList = new List<SYTATIAActivityCollectionDTO>();

            foreach (SYTATIAActivityCollectionDTO collectionData in ActivityCollectionList)
            {
                if (collectionData.DataChanged())
                {
                    changedCollectionList.Add(collectionData);
                }
            }
            if (changedCollectionList.Count > 0)
            {
                // SubmittedDateTime uses the /Date(ms)/ form with Unix milliseconds, so 1000 ms
                // becomes /Date(1000)/.
                ActivityCollectionDataDTO activityCollectionDB = new ActivityCollectionDataDTO
                {
                    WorkerRefRecId = Settings.ActiveWorkerId,
                    SubmittedDateTime = $"/Date({DateTimeOffset.Now.ToUnixTimeMilliseconds()})/",
                    CollectionData = changedCollectionList
                };
                // Exactly one of the two reference ids is set, matching the constructor that was
                // used.
                if (headerLevel)
                {
                    activityCollectionDB.ActivityTableRefRecId = Activity.ActivityRecId;
                }
                else
                {
                    activityCollectionDB.ActivityLineLogisticsLineRefRecId = ActivityLineList[0].ActivityLineRecId;
                }

                // The record is saved locally before the queued toast and the sync; the saved
                // object and the sync response both go to the response handler.
                var genericObjectDB = activityCollectionDB.SaveActivityCollectionDataDB();

                await ToastHelper.Info(AppHelper.getCurLngLbl("ActionQueuedMsg"));
                var response = await App.AXLEService.SyncCache(CalroRa.Enums.Enum.DBType.ActivityCollectionDataDB, activityCollectionDB.ActivityTableRefRecId);
                await UIHelper.HandleGenericObjectResponse(genericObjectDB, response, AppHelper.getCurLngLbl("CollectionDataUpdSuccessMsg"));
            }
        }

        public async Task DisplayErrors(Page page) 
        {
            // Puts each collected error on its own line under the validation title.
            await page.DisplayAlert(AppHelper.getCurLngLbl("ValidationErrorMsg"), string.Join("\n", errors), AppHelper.getCurLngLbl("Ok"));
        }
    }
}
