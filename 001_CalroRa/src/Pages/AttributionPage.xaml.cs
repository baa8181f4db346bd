/*
 * Modal page that binds its XAML to a new AttributesViewModel and adds a left-side Close toolbar
 * button that pops itself off the modal stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CalroRa.Helpers;
using CalroRa.Controls;
using CalroRa.ViewModels;

namespace CalroRa.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttributionPage : ContentPage
    {
        /// <summary>
        /// Get-only, so it is set only in the constructor, together with BindingContext.
        /// </summary>
        private AttributesViewModel VM
        {
            get;
        }

        public AttributionPage()
        {
            InitializeComponent();

            //Adding close option to page
            ToolbarItem close = ToolBarHelper.GenerateToolbarButton(AppHelper.getCurLngLbl("Close"), new Command(async () => await Navigation.PopModalAsync()), ToolBarHelper.ToolbarSide.left, true);
            this.ToolbarItems.Add(close);

            // Runs after InitializeComponent, so the XAML bindings resolve against this view
            // model.
            BindingContext = VM = new AttributesViewModel();
        }

        /// <summary>
        /// Pops this page from the modal stack, the same action as the Close button's command.
        /// </summary>
        async void ClosePage()
        {
            await Navigation.PopModalAsync();
        }
    }
}
