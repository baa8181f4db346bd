/*
 * Page for choosing a dock mode. The constructor loads the XAML, adds a right-side toolbar button
 * that opens a quick navigation popup, and binds a new view model. Each tap handler stores its
 * mode name in the shared App.DockOption before pushing the matching page.
 */
using CalroRa.Helpers;
using CalroRa.ViewModels;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Pages
{
    public partial class DockOptionsPage : ContentPage
    {
        DockOptionsViewModel VM { get; }
        public DockOptionsPage()
        {
            InitializeComponent();

            var tbi = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Options"),
                   new Command(async () =>
                   {
                       await Navigation.PushPopupAsync(new QuickNavigationPopup());
                   }), ToolBarHelper.ToolbarSide.right);

            ToolbarItems.Add(tbi);

            // One instance serves as both the binding source and the VM property.
            BindingContext = VM = new DockOptionsViewModel();
        }

        async void ActivityClicked(object sender, EventArgs e)
        {
            // The option is assigned before the push, so it already holds the new mode when the
            // next page is constructed.
            App.DockOption = "Activity";
            await Navigation.PushAsync(new ActivityDockModePage());
        }

        async void DemandClicked(object sender, EventArgs e)
        {
            App.DockOption = "Demand";
            await Navigation.PushAsync(new DemandEntryPage());
        }
    }
}
