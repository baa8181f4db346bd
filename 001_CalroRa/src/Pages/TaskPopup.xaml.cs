using CalroRa.Helpers;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    ///<summary>Pop up showing the details of a task and allowing it to be completed.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaskPopup : Rg.Plugins.Popup.Pages.PopupPage
    {

        #region ATTRIBUTES

        private ViewModels.TaskPopupViewModel VM { get; }
        private ActivityTasksViewModel ActivityTasksVM { get; }

        #endregion

        #region METHODS - CONSTRUCTOR

        /// <summary>Initialises a new instance of the <see cref="TaskPopup"/> class.</summary>
        /// <param name="task">The task.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="activityTasksVM">The activity tasks vm.</param>
        public TaskPopup(SYTATIATask task, SYTATIAActivity activity, ActivityTasksViewModel activityTasksVM)
        {
            InitializeComponent();

            VM = new TaskPopupViewModel(task, activity);
            ActivityTasksVM = activityTasksVM;

            // The XAML binds to the task's own properties, including the labels and the IsComplete
            // and CanComplete flags, so the context is the task rather than the view model.
            BindingContext = VM.SYTATIATask;
        }

        #endregion

        #region METHODS - EVENT

        /// <summary>Handles the Clicked event of the CancelBtn control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        async void CancelBtn_Clicked(object sender, EventArgs e) =>
            await Navigation.RemovePopupPageAsync(this);

        /// <summary>Handles the CompleteBtn control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        async void CompleteBtn_Clicked(object sender, EventArgs e)
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading(AppHelper.getCurLngLbl("LoadingMsg"));

            if (await VM.CompleteTask())
            {
                // Reload the activity's task list before closing, so the page underneath shows the
                // completed task.
                await ActivityTasksVM.ExecuteLoadActivityTask(VM.SYTATIATask);
                await Navigation.RemovePopupPageAsync(this);
                // The loading dialog stays up through the reload and close, and is hidden before
                // the toast.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                await ToastHelper.Success(AppHelper.getCurLngLbl("TaskCompleted"), 2);
            }
            else
            {
                // Hide the loading dialog on failure too, or it stays open over the popup.
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }

        #endregion

    }

}
