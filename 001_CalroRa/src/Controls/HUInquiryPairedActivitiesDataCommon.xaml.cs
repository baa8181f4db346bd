using System.Linq;
using CalroRa.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HUInquiryPairedActivitiesDataCommon : StackLayout
    {
        /// <summary>
        /// Set only through Create before LoadData runs; LoadData reads it without a null check, so
        /// a null view model fails there.
        /// </summary>
        private HUInquiryPairedActivitiesDataCommonViewModel VM { get; set; }
        
        // Factory method for the View.
        public static HUInquiryPairedActivitiesDataCommon Create(HUInquiryPairedActivitiesDataCommonViewModel pairedActivitiesViewModel)
        {
            // Set the view model prior to calling the 'LoadData', so it can
            //  build the 'View' from the VM.

            var pairedActivitiesGrid = new HUInquiryPairedActivitiesDataCommon() { VM = pairedActivitiesViewModel };

            // Load all the view elements we know at this point.
            pairedActivitiesGrid.LoadData();

            // Finally, return the completed view.
            return (pairedActivitiesGrid);
        }

        // Load all the UI elements that we can do because we have all our data.
        private void LoadData()
        {
            // Build the graphic components (screen layout).
            this.InitializeComponent();

            // Bind the View to the VM.
            this.BindingContext = VM;

            // ItemsSource is set directly rather than bound, so replacing VM.PairedActivityList
            // later won't refresh the list; only changes inside that collection can show.
            PairedActivityList.ItemsSource = VM.PairedActivityList;
        }
    }
}
