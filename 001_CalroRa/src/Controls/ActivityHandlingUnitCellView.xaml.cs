using System;
using CalroRa.Models.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityHandlingUnitCellView : ViewCell
    {
        public ActivityHandlingUnitCellView()
        {
            // One handling unit of a load or unload list; the check box marks it for the next
            // transfer and stays disabled once the unit is complete.
            InitializeComponent();
        }

        /// <summary>
        /// Lets the view model react to a pick, e.g. by closing the search keyboard.
        /// </summary>
        void OnCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            (BindingContext as HandlingUnitDTO)?.SelectedAction?.Invoke();
        }
    }
}
