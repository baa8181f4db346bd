/*
 * Lists the tasks of one activity, refreshes a single task in place and opens a popup for a chosen
 * task. The activity is fixed at construction; it names the title, is used for fetching, and is
 * passed to the popup together with this view model.
 */
using Acr.UserDialogs;
using CalroRa.Helpers;
using CalroRa.Models.Tables;
using CalroRa.Pages;
using MvvmHelpers;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;

namespace CalroRa.ViewModels
{
	public class ActivityTasksViewModel : BaseViewModel
	{
		public ObservableRangeCollection<SYTATIATask> TaskList { get; private set; }

		SYTATIATask selectedTask;
		public SYTATIATask SelectedTask
		{
			get { return selectedTask; }
			set { SetProperty(ref selectedTask, value); }
		}

		SYTATIAActivity Activity { get; }

		string completeLbl;
		public string CompleteLbl
		{
			get { return completeLbl; }
			set { SetProperty(ref completeLbl, value); }
		}

		public ActivityTasksViewModel(SYTATIAActivity activity)
		{
			TaskList = new ObservableRangeCollection<SYTATIATask>();
			Activity = activity;
			Title = activity.ActivityID + " " + AppHelper.getCurLngLbl("Tasks");
			CompleteLbl = AppHelper.getCurLngLbl("Complete");
		}

		public async Task ExecuteLoadActivityTasks()
		{
			try
			{
				UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));
				// Tasks are fetched by ActivityID and replace the whole list; failures are logged
				// and the old list stays.
				var tasks = await App.AXLEService.GetSYTATIAActivityTasks(Activity.ActivityID);
				TaskList.ReplaceRange(tasks);
			}
			catch (Exception ex)
			{
				LogHelper.Exception(ex);
			}
			finally
			{
				UserDialogs.Instance.HideLoading();
			}
		}

		public async Task ExecuteLoadActivityTask(SYTATIATask taskOld)
		{
			try
			{
				// The refreshed copy is fetched using the old task's activity, logistics and task
				// ids.
				var task = await App.AXLEService.GetSYTATIAActivityTask(taskOld.SYTATIAActivityID, taskOld.SYTATIALogisticsId, taskOld.SYTATIATaskId);
				// IndexOf uses SYTATIATask equality. On a match the refreshed task keeps its position;
				// otherwise it is appended.
				var index = TaskList.IndexOf(taskOld);
				if (index > -1)
				{
					TaskList[index] = task;
				}
				else
				{
					TaskList.Add(task);
				}
			}
			catch (Exception ex)
			{
				LogHelper.Exception(ex);
			}
			finally
			{
				UserDialogs.Instance.HideLoading();
			}
		}

		public async Task SelectTask(SYTATIATask task)
		{
			if (task == null)
				return;

			// The bound selection is cleared before the popup opens; null tasks are ignored above.
			SelectedTask = null;
			await PopupNavigation.Instance.PushAsync(new TaskPopup(task, Activity, this));
		}
	}
}
