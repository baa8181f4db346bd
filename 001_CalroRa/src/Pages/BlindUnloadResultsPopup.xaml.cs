/*
 * Shows blind unload results in a popup, listing either the view model's success list or its fail
 * list under a matching localized title. The caller's view model is shared, and closing the popup
 * reports back to it before the page is removed.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using CalroRa.Helpers;
using System;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlindUnloadResultsPopup : PopupPage
    {
        private BlindUnloadViewModel VM { get; }
        public BlindUnloadResultsPopup(BlindUnloadViewModel viewModel, bool success )
        {
            InitializeComponent();

            // The same instance is the binding context, so the title set below reaches the bound
            // label.
            BindingContext = VM = viewModel;
            if (success)
            {
                VM.ResultsTitleLbl = AppHelper.getCurLngLbl("SuccessfulUnloads");
                listview.ItemsSource = VM.BlindUnloadSuccessList;
            }
            else
            {
                VM.ResultsTitleLbl = AppHelper.getCurLngLbl("FailedUnloads");
                listview.ItemsSource = VM.BlindUnloadFailList;
            }

        }

        private async void CancelBtn_Clicked(object sender, EventArgs e)
        {
           
            VM.OnReturnedFromPopup(e);
            await Navigation.RemovePopupPageAsync(this,true);

        }



      
    }
}
