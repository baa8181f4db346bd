using System;
using System.Threading.Tasks;
using CalroRa.Helpers;
using CalroRa.Models;
using CalroRa.Models.DTOs;
using CalroRa.Models.Tables;
using MvvmHelpers;
using Newtonsoft.Json;
using Xamarin.Essentials;
using static CalroRa.Enums.Enum;

namespace CalroRa.ViewModels
{
    /// <summary>
    /// Completes one task of an activity. The popup binds the task itself, not this view model.
    /// </summary>
    public class TaskPopupViewModel : BaseViewModel
    {
        public SYTATIATask SYTATIATask { get; }
        SYTATIAActivity Activity { get; }

        public TaskPopupViewModel(SYTATIATask task, SYTATIAActivity activity)
        {
            SYTATIATask = task;
            Activity = activity;
        }

        /// <summary>
        /// Queues the completion and syncs it at once, like every other action. Returns true when
        /// the server has taken it; otherwise the reason (error or still queued) is shown.
        /// </summary>
        public async Task<bool> CompleteTask()
        {
            try
            {
                var version = AppInfo.VersionString;
                var versionArr = version.Split('.');
                var completeTask = new TasksDTO
                {
                    SYTATIAActivityID = SYTATIATask.SYTATIAActivityID,
                    SYTATIALogisticsId = SYTATIATask.SYTATIALogisticsId,
                    SYTATIATaskId = SYTATIATask.SYTATIATaskId,
                    HcmWorkerRecId = Settings.ActiveWorkerId,
                    SYTATIAMajorVersion = Convert.ToInt32(versionArr[0]),
                    SYTATIAMinorVersion = Convert.ToInt32(versionArr[1]),
                    SYTATIABuildVersion = Convert.ToInt32(versionArr[2]),
                    SYTATIAVersion = Convert.ToInt32(version.Replace(".", "")),
                };

                var genericObjectDB = GenericObjectCacheDB.SaveGenericObjectDB(JsonConvert.SerializeObject(completeTask), DBType.TaskDB, Activity.ActivityRecId);
                var genericObjectDBs = await App.AXLEService.SyncCache(DBType.TaskDB, Activity.ActivityRecId);

                // The queued record is deleted once the server has processed it without error.
                if (GenericObjectCacheDB.GetGenericObjectDBs(DBType.TaskDB).Find(x => x.Id == genericObjectDB.Id) == null)
                {
                    return true;
                }
                await UIHelper.HandleGenericObjectResponse(genericObjectDB, genericObjectDBs, AppHelper.getCurLngLbl("TaskCompleted"));
            }
            catch (Exception ex)
            {
                LogHelper.Exception(ex);
            }
            return false;
        }
    }
}
