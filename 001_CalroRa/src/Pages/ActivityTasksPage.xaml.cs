/*
 * Shows one activity's tasks: the page builds a view model from the activity, reloads its tasks
 * each time it appears, and hands the tapped list item to the view model.
 */
using System;
using CalroRa.Models.Tables;
using CalroRa.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityTasksPage : ContentPage
    {
        ActivityTasksViewModel VM { get; }
        public ActivityTasksPage(SYTATIAActivity activity)
        {
            InitializeComponent();
            // One instance is both the binding source and VM, so the handlers act on what the XAML
            // shows.
            BindingContext = VM = new ActivityTasksViewModel(activity);
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await VM.ExecuteLoadActivityTasks();
        }

        async void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The "as" cast passes null when selection is cleared or the item is not a
            // SYTATIATask.
            await VM.SelectTask(e.SelectedItem as SYTATIATask);
        }
    }
}
