/*
 * Stores activity tasks as SQLite rows keyed by a composite text key. The read helpers run under
 * the shared collision lock on a fresh connection. Completion is derived from
 * SYTATIACompletedActivityId. The label properties are not stored; setLabels fills them from the
 * current-language lookup.
 */
using SQLite;
using CalroRa.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using CalroRa.Models.DTOs;
using Xamarin.Forms;

namespace CalroRa.Models.Tables
{
    public class SYTATIATask
    {
        string _key;

        public string SYTATIAActivityID { get; set; }
        public string SYTATIALogisticsId { get; set; }
        public string SYTATIATaskId { get; set; }
        public string SYTATIATaskDescription { get; set; }
        public string ItemId { get; set; }
        public string SYTATIACompletedActivityId { get; set; }
        public long SYTATIACompletedWorker { get; set; }
        public DateTime SYTATIACompletedDateTime { get; set; }
        public string CompletedWorkerName { get; set; }

        /// <summary>
        /// Built on first read from the activity, logistics and task ids joined by "--", e.g.
        /// "A1--L7--T3", then cached. Later changes to those three ids do not alter it unless Key
        /// is set. A null part becomes empty, giving "A1----T3".
        /// </summary>
        [PrimaryKey]
        public string Key
        {
            get { return this._key ?? (this._key = this.SYTATIAActivityID + "--" + this.SYTATIALogisticsId + "--" + this.SYTATIATaskId); }
            set { this._key = value; }
        }

        /// <summary>
        /// A null, blank or whitespace completed-activity id counts as not complete; CanComplete is
        /// always the reverse.
        /// </summary>
        [Ignore]
        public bool IsComplete
        {
            get { return !String.IsNullOrWhiteSpace(SYTATIACompletedActivityId); }
        }

        [Ignore]
        public bool CanComplete
        {
            get { return String.IsNullOrWhiteSpace(SYTATIACompletedActivityId); }
        }

        //Labels

        [Ignore]
        public string TaskIdLbl { get; set; }
        [Ignore]
        public string DescriptionLbl { get; set; }
        [Ignore]
        public string LogisticsOrderLbl { get; set; }
        [Ignore]
        public string ItemLbl { get; set; }
        [Ignore]
        public string CompletedActivityLbl { get; set; }
        [Ignore]
        public string CompletedWorkerLbl { get; set; }
        [Ignore]
        public string CompletedDateTimeLbl { get; set; }
        [Ignore]
        public string CompleteLbl { get; set; }
        [Ignore]
        public string CancelLbl { get; set; }

        /// <summary>
        /// Returns every row for the activity, or an empty list when none exist.
        /// </summary>
        public static List<SYTATIATask> GetActivityTasks(string activityId)
        {
            lock (App.Database.GetCollisionLock())
            {
                using (var cn = new SQLiteConnection(App.Database.GetDBPath()))
                {
                    return cn.Table<SYTATIATask>().Where(x => x.SYTATIAActivityID == activityId).ToList();
                }
            }
        }

        /// <summary>
        /// Filters on the three id columns rather than on Key; it returns null when nothing matches
        /// and throws when more than one row does.
        /// </summary>
        public static SYTATIATask GetActivityTask(string activityId, string logisticsId, string taskId)
        {
            lock (App.Database.GetCollisionLock())
            {
                using (var cn = new SQLiteConnection(App.Database.GetDBPath()))
                {
                    return cn.Table<SYTATIATask>().Where(x => x.SYTATIAActivityID == activityId && x.SYTATIALogisticsId == logisticsId && x.SYTATIATaskId == taskId).SingleOrDefault();
                }
            }
        }

        /// <summary>
        /// SQLite ignores the labels, so rows read from the database have them null until this
        /// runs.
        /// </summary>
        public void setLabels()
        {
            this.TaskIdLbl = AppHelper.getCurLngLbl("TaskId");
            this.DescriptionLbl = AppHelper.getCurLngLbl("Desc");
            this.LogisticsOrderLbl = AppHelper.getCurLngLbl("LogisticsOrderId");
            this.ItemLbl = AppHelper.getCurLngLbl("ItemId");
            this.CompletedActivityLbl = AppHelper.getCurLngLbl("CompletedActivity");
            this.CompletedWorkerLbl = AppHelper.getCurLngLbl("CompletedWorker");
            this.CompletedDateTimeLbl = AppHelper.getCurLngLbl("CompletedDateTime");
            this.CompleteLbl = AppHelper.getCurLngLbl("Complete");
            this.CancelLbl = AppHelper.getCurLngLbl("Cancel");
        }


    }
}
