using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroRa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityLineCellView : ViewCell
    {
        public ActivityLineCellView()
        {
            // One stop of an activity: its sequence, place and address, with the arrival and
            // departure marks coloured by whether they were recorded online.
            InitializeComponent();
        }
    }
}
