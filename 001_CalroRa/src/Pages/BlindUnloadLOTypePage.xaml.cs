using System;
using CalroRa.Helpers;
using CalroRa.Models.DTOs;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlindUnloadLOTypePage : ContentPage
    {
        private BlindUnloadLOTypeViewModel VM { get; }
        public BlindUnloadLOTypePage(BlindUnloadLOTypeViewModel viewModel)
        {
            InitializeComponent();
            ToolbarItem quickMenu = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"), new Command(async () => await Navigation.PushPopupAsync(new QuickNavigationPopup(null, false))), ToolBarHelper.ToolbarSide.right, true);
            ToolbarItems.Add(quickMenu);
            // The view model is both the binding source and the source of Activity on selection.
            BindingContext = this.VM = viewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including the return from the unloading screen, so the
            // type list is reloaded each time the page is shown.
            await VM.pullLogisticsOrderTypes();
        }

        public async void OnItemSelected(object sender, SelectedItemChangedEventArgs arg)
        {
            // Each pick opens a fresh unloading screen for the current activity. The selection is
            // cleared, so the same type can be picked again; that clearing raises this event with
            // no item, which is ignored.
            if (arg.SelectedItem == null) { return; }
            ((ListView)sender).SelectedItem = null;
            await Navigation.PushAsync(new BlindUnloadPage(new BlindUnloadViewModel { Activity = VM.Activity, ObjectType = arg.SelectedItem as SYTATIAObjectTypeDTO }));
        }
    }
}
